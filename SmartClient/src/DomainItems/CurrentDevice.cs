namespace SmartClient.DomainItems
{
    /// <summary>
    /// Platform the app runs on (Helper.CurrentDevice).
    /// </summary>
    public enum CurrentDevice
    {
        Android,
        iOS,
        Other
    }
}
