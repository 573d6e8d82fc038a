/*
 * Adds a record Id to the alarm set inherited from KilnAlarmsIn and counts it in equality.
 */
using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class SystemAlarms : KilnAlarmsIn
    {
        #region Public properties

        public Guid Id { get; set; }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Überschriebene equals methode
        /// </summary>
        public override bool Equals(object obj)
        {
            // base.Equals compares kiln alias, kiln identifier and alarms as KilnAlarmsIn defines
            // them. The cast then requires obj to be a SystemAlarms with the same Id.
            return (base.Equals(obj) && equals(obj as SystemAlarms));
        }

        /// <summary>
        /// Equals methode
        /// </summary>
        private bool equals(SystemAlarms o)
        {
            if (o != null)
            {
                return o.Id.Equals(this.Id);
            }

            return false;
        }

        #endregion
    }
}
