/*
 * Adds a record Id to kiln alarms, and equality also requires that Id to match.
 */
using System;

namespace SYSAVIA.Shared.Basic.DomainItems
{
    public class KilnAlarms : KilnAlarmsIn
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
            // Both checks must pass. A plain KilnAlarmsIn never equals a KilnAlarms from this
            // side, because the cast below yields null.
            return (base.Equals(obj) && equals(obj as KilnAlarms));
        }

        /// <summary>
        /// Equals methode
        /// </summary>
        private bool equals(KilnAlarms o)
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
