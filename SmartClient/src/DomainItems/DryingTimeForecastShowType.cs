namespace SmartClient.DomainItems
{
    /// <summary>
    /// How the kiln status shows the end of the drying; stored by number in the options.
    /// </summary>
    public enum DryingTimeForecastShowType
    {
        FinishedDate,
        RemainingTime
    }
}
