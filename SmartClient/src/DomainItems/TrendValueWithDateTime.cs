namespace SmartClient.DomainItems
{
    /// <summary>
    /// One value of a trend at a time stamp; the same members as the web access type it derives
    /// from.
    /// </summary>
    public class TrendValueWithDateTime : Core.webaccess.TrendValueWithDateTime
    {
    }
}
