namespace SmartClient.DomainItems
{
    /// <summary>
    /// Wood temperatures of a kiln with minimum, average and maximum; the members of the web access
    /// type it derives from, with the values as domain items.
    /// </summary>
    public class WoodTemperatureInfo : Core.webaccess.WoodTemperatureInfo
    {
        #region Public Properties

        public new WoodTemperatureValueInfo[] ValueInfos { get; set; }

        #endregion
    }

    /// <summary>
    /// Value of one wood temperature sensor and whether it is used; the same members as the web
    /// access type it derives from.
    /// </summary>
    public class WoodTemperatureValueInfo : Core.webaccess.WoodTemperatureValueInfo
    {
    }
}
