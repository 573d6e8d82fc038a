namespace SmartClient.DomainItems
{
    /// <summary>
    /// How the kiln status shows the drying duration; stored by number in the options.
    /// </summary>
    public enum ProcessDurationShowType
    {
        TotalHours,
        DaysHoursMinutes
    }
}
