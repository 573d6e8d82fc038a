/*
 * Licence durations, each value a number of days: TwoMonth is 60 and OneYear is 365.
 */
namespace SYSAVIA.Shared.LicenceManagement.DomainItems {
    public enum TimeLimits {
        TenDays = 10,
        ThirtyDays = 30,
        FiftyDays = 50,
        TwoMonth = 60,
        SixMonth = 180,
        OneYear = 365,
        TwoYears = 730,
        /// <summary>
        /// int.MaxValue, so adding this many days to a date exceeds DateTime's range.
        /// </summary>
        Inifinite = int.MaxValue
    }
}
