namespace SmartClient.DomainItems
{
    /// <summary>
    /// Wood moisture of a kiln, one value per measuring point; the members of the web access type it
    /// derives from, with the values as domain items.
    /// </summary>
    public class WoodMoistureInfo : Core.webaccess.WoodMoistureInfo
    {
        #region Public Properties

        public new WoodMoistureValueInfo[] ValueInfos { get; set; }

        #endregion
    }

    /// <summary>
    /// Value and usage marker of one measuring point; the same members as the web access type it
    /// derives from.
    /// </summary>
    public class WoodMoistureValueInfo : Core.webaccess.WoodMoistureValueInfo
    {
    }
}
