using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    /// <summary>
    /// An alarm taken from the alarm lists. KilnAlarmsIn and SystemAlarmsIn match alarms by AlarmId
    /// and compare AlarmText and Category.
    /// </summary>
    public class Alarm
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the alarm identifier.
        /// </summary>
        public Guid AlarmId { get; set; }

        /// <summary>
        /// Gets or sets the alarm text.
        /// </summary>
        public string AlarmText { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category { get; set; }

        #endregion
    }
}
