namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// Kind of a log entry; SettingsManager.LogNow stores Error and Information entries only.
    /// </summary>
    public enum LogEntryType
    {
        Error,
        Information,
        Debug,

        /// <summary>
        /// Same as Information, so entries logged as Info are stored too.
        /// </summary>
        Info = Information
    }
}
