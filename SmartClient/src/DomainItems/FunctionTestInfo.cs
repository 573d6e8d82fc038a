/*
 * Holds the current outputs of a function test as switches and integer values, plus whether the
 * test can be used and stopped and the error text when it cannot.
 */
namespace SmartClient.DomainItems
{
	public class FunctionTestInfo
	{
		#region Public Properties

		public bool AlarmLamp { get; set; }

		public string CanStopFunctionTestErrorText { get; set; }

		public bool CanUseAndStopFunctionTest { get; set; }

		public int DehumValue { get; set; }

		public int FanAirDirection { get; set; }

		public int FanValue { get; set; }

		public bool HeatPump { get; set; }

		public int HeatPumpValue { get; set; }

		public int Hum1Value { get; set; }

		public int Hum2Value { get; set; }

		public int HumAValue { get; set; }

		public bool SpecificAlarm { get; set; }

		public bool StartLamp { get; set; }

		public bool SteamBasin { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// MemberwiseClone gives a shallow copy, but all fields are value types or immutable
		/// strings, so changing the copy never changes the original.
		/// </summary>
		public FunctionTestInfo Clone()
		{
			return (FunctionTestInfo)MemberwiseClone();
		}
		#endregion
	}
}
