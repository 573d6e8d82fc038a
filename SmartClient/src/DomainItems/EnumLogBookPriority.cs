namespace SmartClient.DomainItems
{
    /// <summary>
    /// Priority of a log book entry, with the numbers of the library's web access enum of the same name.
    /// </summary>
    public enum EnumLogBookPriority
    {
        Low = (int)SYSAVIA.Shared.WebAccess.DomainItems.EnumLogBookPriority.Low,
        Normal = (int)SYSAVIA.Shared.WebAccess.DomainItems.EnumLogBookPriority.Normal,
        High = (int)SYSAVIA.Shared.WebAccess.DomainItems.EnumLogBookPriority.High
    }
}
