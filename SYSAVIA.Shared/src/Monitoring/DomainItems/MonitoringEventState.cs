/*
 * Monitoring event states: Unknown is 0, and Upcoming through ClearedAcknowledged are 1 to 4.
 */
namespace SYSAVIA.Shared.Monitoring.DomainItems {
    public enum MonitoringEventState {
        Unknown = 0,
        Upcoming,
        WorkedOn,
        Cleared,
        ClearedAcknowledged
    }
}
