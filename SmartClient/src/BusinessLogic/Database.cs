namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// The app's SQLite databases (Helper.GetPersonalFolderFile gives the file of each).
    /// </summary>
    public enum Database
    {
        Settings,
        Logs
    }
}
