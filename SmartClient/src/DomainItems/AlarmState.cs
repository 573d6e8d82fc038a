namespace SmartClient.DomainItems
{
    /// <summary>
    /// State of an alarm. It is cast by number from the web access enum of the same name, so every
    /// member but All takes its number from there.
    /// </summary>
    public enum AlarmState
    {
        Inactive = (int)Core.webaccess.AlarmState.Inactive,
        AcknowledgedCleared = (int)Core.webaccess.AlarmState.AcknowledgedCleared,
        Cleared = (int)Core.webaccess.AlarmState.Cleared,
        UpcomingAcknowledged = (int)Core.webaccess.AlarmState.UpcomingAcknowledged,
        Upcoming = (int)Core.webaccess.AlarmState.Upcoming,
        Reactivated = (int)Core.webaccess.AlarmState.Reactivated,

        /// <summary>
        /// Any state; given when the server sends no state. It has no web access counterpart.
        /// </summary>
        All
    }
}
