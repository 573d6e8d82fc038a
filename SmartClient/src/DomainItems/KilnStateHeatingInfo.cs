/*
 * Holds heating readings for three circuits and a booster: a nullable flow temperature, a nullable
 * heating value and a suffix string each. Every nullable value has its own Specified flag, and
 * nothing here ties the flag to whether the value is null, so callers set both. Clone makes a
 * shallow copy; since all members are value types or strings, the copy shares no mutable state
 * with the original.
 */
namespace SmartClient.DomainItems
{
	public class KilnStateHeatingInfo
	{
		#region Public Properties

		public double? FlowTemperature1 { get; set; }

		public bool FlowTemperature1Specified { get; set; }

		public double? FlowTemperature2 { get; set; }

		public bool FlowTemperature2Specified { get; set; }

		public double? FlowTemperature3 { get; set; }

		public bool FlowTemperature3Specified { get; set; }

		public double? FlowTemperatureBooster { get; set; }

		public bool FlowTemperatureBoosterSpecified { get; set; }

		public int? Heating1 { get; set; }

		public bool Heating1Specified { get; set; }

		public int? Heating2 { get; set; }

		public bool Heating2Specified { get; set; }

		public int? Heating3 { get; set; }

		public bool Heating3Specified { get; set; }

		public int? HeatingBooster { get; set; }

		public bool HeatingBoosterSpecified { get; set; }

		/// <summary>
		/// Suffix strings have no Specified flag, so null is their only sign of a missing value.
		/// </summary>
		public string Suffix1 { get; set; }

		public string Suffix2 { get; set; }

		public string Suffix3 { get; set; }

		public string SuffixBooster { get; set; }

		#endregion

		#region Public Methods

		public KilnStateHeatingInfo Clone()
		{
			return (KilnStateHeatingInfo)MemberwiseClone();
		}
		#endregion
	}
}
