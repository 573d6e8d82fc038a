/*
 * Monitoring event kinds: Unknown is 0, Information 1, ErrorActive 2, ErrorInactive 3 and Error 4.
 */
namespace SYSAVIA.Shared.Monitoring.DomainItems {
    public enum MonitoringEventType {
        Unknown = 0,
        Information = 1,
        ErrorActive,
        ErrorInactive,
        Error
    }
}
