namespace SmartClient.DomainItems
{
    /// <summary>
    /// Service modules a plant server can offer (ServerInfo.ServiceModules).
    /// </summary>
    public enum ModuleIds
    {
        LogBook,
        DocumentManagement,
        PlannedDryings
    }
}
