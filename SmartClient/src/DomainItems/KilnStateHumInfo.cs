/*
 * Holds humidifier readings for three units plus steam water consumption and summed hours and
 * percent. Each nullable value carries its own Specified flag, set apart from the value. Clone
 * makes a shallow copy that shares no mutable state, as all members are value types.
 */
namespace SmartClient.DomainItems
{
	public class KilnStateHumInfo
	{
		#region Public Properties

		public int? Hum1Act { get; set; }
		public bool Hum1ActSpecified { get; set; }
		public int? Hum2Act { get; set; }
		public bool Hum2ActSpecified { get; set; }
		public int? HumAAct { get; set; }
		public bool HumAActSpecified { get; set; }

		public double? SteamWaterCons { get; set; }

		public bool SteamWaterConsSpecified { get; set; }

		public double? SumHours { get; set; }

		public bool SumHoursSpecified { get; set; }

		public int? SumPercent { get; set; }

		public bool SumPercentSpecified { get; set; }

		#endregion

		#region Public Methods

		public KilnStateHumInfo Clone()
		{
			return (KilnStateHumInfo)MemberwiseClone();
		}
		#endregion
	}
}
