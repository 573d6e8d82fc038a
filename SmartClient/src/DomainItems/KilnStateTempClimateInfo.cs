/*
 * Holds the temperature and climate readings of a kiln: nominal and two actual values for
 * temperature and EMC, the entry side and a caption. Each reading has a Specified flag set apart
 * from its value, and the actual temperatures also have a text form. Clone returns a shallow copy.
 */
namespace SmartClient.DomainItems
{
	public class KilnStateTempClimateInfo
	{
		#region Public Properties

		public string Caption { get; set; }

		public double? EmcAct1Zone { get; set; }

		public bool EmcAct1ZoneSpecified { get; set; }

		public double? EmcAct2Zone { get; set; }

		public bool EmcAct2ZoneSpecified { get; set; }

		public double? EmcNomZone { get; set; }

		public bool EmcNomZoneSpecified { get; set; }

		/// <summary>
		/// Unlike the readings beside it, EntrySide is not nullable, so only EntrySideSpecified
		/// tells whether it was given.
		/// </summary>
		public SollDirection EntrySide { get; set; }

		public bool EntrySideSpecified { get; set; }

        public double? TempAct1Zone { get; set; }

		public bool TempAct1ZoneSpecified { get; set; }

		public string TempAct1ZoneText { get; set; }

		public double? TempAct2Zone { get; set; }

		public bool TempAct2ZoneSpecified { get; set; }

		public string TempAct2ZoneText { get; set; }

		public double? TempNomZone { get; set; }

		public bool TempNomZoneSpecified { get; set; }

		#endregion

		#region Public Methods

		public KilnStateTempClimateInfo Clone()
		{
			return (KilnStateTempClimateInfo)MemberwiseClone();
		}
		#endregion
	}
}
