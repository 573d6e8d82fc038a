namespace SmartClient.DomainItems
{
    /// <summary>
    /// Caption, colour, value divisor and hysteresis of one trend; the same members as the web
    /// access type it derives from.
    /// </summary>
    public class TrendAttribute : Core.webaccess.TrendAttribute
    {
    }
}
