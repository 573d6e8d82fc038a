/*
 * Groups the alarms raised for one kiln under the kiln's alias and identifier. Equality compares
 * alias, identifier and alarm contents. KilnAlarms and SystemAlarms build on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class KilnAlarmsIn
    {
        #region Public properties

        /// <summary>
        /// Die Alarme.
        /// </summary>
        public List<Alarm> Alarms { get; set; }

        /// <summary>
        /// Gets or sets the kiln alias.
        /// </summary>
        public string KilnAlias { get; set; }

        /// <summary>
        /// Gets or sets the kiln identifier.
        /// </summary>
        public Guid KilnId { get; set; }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Überschriebene equals methode  
        /// </summary>
        public override bool Equals(object obj)
        {
            var kilnAlarmsIn = obj as KilnAlarmsIn;
            // The static object.Equals handles a null alias on either side and compares the
            // strings ordinally, so two null aliases count as equal.
            if (kilnAlarmsIn != null && Equals(kilnAlarmsIn.KilnAlias, this.KilnAlias))
            {
                if (kilnAlarmsIn.KilnId.Equals(this.KilnId))
                {
                    return equals(kilnAlarmsIn.Alarms, this.Alarms);
                }
            }

            return false;
        }

        /// <summary>
        /// Equals methode
        /// </summary>
        private bool equals(List<Alarm> alarmsInAlarms, List<Alarm> alarms)
        {
            // Alarms are matched by AlarmId, so order does not matter. For example, [A, B] equals
            // [B, A] when each pair agrees on text and category. Lists of different length are
            // never equal.
            if (alarmsInAlarms != null && alarms != null && alarmsInAlarms.Count == alarms.Count)
            {
                foreach (var alarmsInAlarm in alarmsInAlarms)
                {
                    var alarm = alarms.FirstOrDefault(a => a.AlarmId.Equals(alarmsInAlarm.AlarmId));

                    if (alarm == null || !Equals(alarm.AlarmText, alarmsInAlarm.AlarmText) || !Equals(alarm.Category, alarmsInAlarm.Category))
                    {
                        return false;
                    }
                }

                return true;
            }

            // Reached when a list is null or the counts differ. Two null lists are equal, while a
            // null list and a non-null one are not.
            if (alarms == null)
            {
                return alarmsInAlarms == null;
            }

            return false;
        }

        #endregion
    }
}
