/*
 * Holds one alarm of a kiln: optional activation, acknowledgement and deactivation dates, who
 * acknowledged it, its kind and state, and category, group and text, each with its own language
 * id.
 */
using System;

namespace SmartClient.DomainItems
{
    public class KilnAlarmInfo
    {
        #region Public Properties

        public DateTime? AcknowledgeDate { get; set; }

        public string AcknowledgedBy { get; set; }

        public DateTime? ActivationDate { get; set; }

		/// <summary>
		/// Nullable, so a missing colour can be told apart from any int value.
		/// </summary>
		public int? BackgroundColor { get; set; }

		public string Category { get; set; }

		public Guid CategoryLanguageId { get; set; }

		public DateTime? DeactivationDate { get; set; }

		public string Group { get; set; }

		public Guid GroupLanguageId { get; set; }

		public System.Guid Id { get; set; }

		public int Kind { get; set; }

        public AlarmState State { get; set; }

        public string Text { get; set; }

        public Guid TextLanguageId { get; set; }

		#endregion
	}
}
