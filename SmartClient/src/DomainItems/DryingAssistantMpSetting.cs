namespace SmartClient.DomainItems
{
    /// <summary>
    /// Which measuring points the drying assistant uses. It is cast by number to and from the web access
    /// enum of the same name, so every member but All takes its number from there.
    /// </summary>
    public enum DryingAssistantMpSetting
    {
        None = (int)Core.webaccess.DryingAssistantMpSetting.None,
        TheMoistestMp = (int)Core.webaccess.DryingAssistantMpSetting.TheMoistestMp,
        The2MoistestMps = (int)Core.webaccess.DryingAssistantMpSetting.The2MoistestMps,
        The3MoistestMps = (int)Core.webaccess.DryingAssistantMpSetting.The3MoistestMps,
        The4MoistestMps = (int)Core.webaccess.DryingAssistantMpSetting.The4MoistestMps,
        AllMpsWithoutMaxMin = (int)Core.webaccess.DryingAssistantMpSetting.AllMpsWithoutMaxMin,
        AllMpsWithoutMax2Min = (int)Core.webaccess.DryingAssistantMpSetting.AllMpsWithoutMax2Min,
        AllMpsWithout2Max2Min = (int)Core.webaccess.DryingAssistantMpSetting.AllMpsWithout2Max2Min,
        AllMpsWithout2Min = (int)Core.webaccess.DryingAssistantMpSetting.AllMpsWithout2Min,
        Median2 = (int)Core.webaccess.DryingAssistantMpSetting.Median2,
        Custom = (int)Core.webaccess.DryingAssistantMpSetting.Custom,
        TRFQuality = (int)Core.webaccess.DryingAssistantMpSetting.TRFQuality,
        Default = (int)Core.webaccess.DryingAssistantMpSetting.Default,

        /// <summary>
        /// All measuring points; used when the server sends no setting. It has no web access counterpart.
        /// </summary>
        All
    }
}
