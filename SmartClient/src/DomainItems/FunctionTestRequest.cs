/*
 * Requests changes to function test outputs. Every property is nullable, so a request sets only
 * the outputs it gives and leaves the others null.
 */
namespace SmartClient.DomainItems
{
	public class FunctionTestRequest
	{
		#region Public Properties

		public bool? AlarmLamp { get; set; }
		public int? DehumValue { get; set; }
		public int? FanAirDirection { get; set; }
		public int? FanValue { get; set; }
		public bool? HeatPump { get; set; }
		public int? HeatPumpValue { get; set; }
		public int? Hum1Value { get; set; }
		public int? Hum2Value { get; set; }
		public int? HumAValue { get; set; }
		public bool? SpecificAlarm { get; set; }
		public bool? StartLamp { get; set; }
		public bool? SteamBasin { get; set; }

		#endregion
	}
}
