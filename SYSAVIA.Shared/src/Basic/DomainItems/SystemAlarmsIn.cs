/*
 * Holds a list of system alarms, and equality depends only on the contents of that list.
 */
using System.Collections.Generic;
using System.Linq;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class SystemAlarmsIn
    {
        #region Public properties

        /// <summary>
        /// Die System-Alarme
        /// </summary>
        public List<Alarm> Alarms { get; set; }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Überschriebene equals methode
        /// </summary>
        public override bool Equals(object obj)
        {
            var systemAlarmsIn = obj as SystemAlarmsIn;

            // A null argument or one of another type is never equal. Otherwise only the two Alarms
            // lists decide.
            return (systemAlarmsIn != null && equals(systemAlarmsIn.Alarms, this.Alarms));
        }

        /// <summary>
        /// Equals methode
        /// </summary>
        private bool equals(List<Alarm> alarmsInAlarms, List<Alarm> alarms)
        {
            // Both lists must be non-null and the same length. Each alarm here must have a partner
            // with the same AlarmId, text and category, whatever its position.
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

            // Two null lists compare equal. A null list never equals a non-null one, and neither
            // do lists of different length.
            if (alarms == null)
            {
                return alarmsInAlarms == null;
            }

            return false;
        }

        #endregion
    }
}
