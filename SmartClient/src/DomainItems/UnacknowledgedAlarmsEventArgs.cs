/*
 * Event data that hands handlers one count of unacknowledged alarms.
 */
using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Carries the number of unacknowledged alarms.
    /// </summary>
    public class UnacknowledgedAlarmsEventArgs : EventArgs
    {
        #region Public Properties

        /// <summary>
        /// Private setter, so only the constructor sets it.
        /// </summary>
        public int Count { get; private set; }

        #endregion

        #region Public Constructors

        public UnacknowledgedAlarmsEventArgs(int count)
        {
            Count = count;
        }

        #endregion
    }
}
