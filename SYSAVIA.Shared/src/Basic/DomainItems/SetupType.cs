/*
 * Setup kinds: Unknown is 0 and the default, and the others count up from SuperSetup = 1.
 */
namespace SYSAVIA.Shared.Basic.DomainItems {
    public enum SetupType {
        Unknown = 0,
        SuperSetup = 1,
        System1003,
        ProgressiveKiln,
        AnalogIn,
        AnalogOut,
        Digital,
        IPSetup,
        StdSetup,
        ProgressiveKilnFlow
    }
}
