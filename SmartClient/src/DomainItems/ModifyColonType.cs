namespace SmartClient.DomainItems
{
    /// <summary>
    /// Whether a language text is shown as it is or ends with a colon (Helper.GetLangText).
    /// </summary>
    public enum ModifyColonType
    {
        NoChange,
        Colon
    }
}
