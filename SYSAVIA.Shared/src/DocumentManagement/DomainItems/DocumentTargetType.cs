/*
 * Document target kinds have explicit values 0 to 4, and Unknown (0) is the default.
 */
namespace SYSAVIA.Shared.DocumentManagement.DomainItems {
    public enum DocumentTargetType {
        Unknown = 0,
        General = 1,
        Drying = 2,
        Kiln = 3,
        LogBook = 4,
    }
}
