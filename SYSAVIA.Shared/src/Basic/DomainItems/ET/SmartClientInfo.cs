/*
 * Carries a client's serial number, version and OS version, all set through the constructor. Only
 * SerialNumber can change afterwards, because the other two have only getters.
 */
namespace SYSAVIA.Shared.Basic.DomainItems.ET
{
    public class SmartClientInfo
    {
        #region Constructors and Destructors

        public SmartClientInfo(string serialNumber, string version, string osVersion)
        {
            SerialNumber = serialNumber;
            Version = version;
            OSVersion = osVersion;
        }

        #endregion

        #region Public properties

        public string OSVersion { get; }

        public string SerialNumber { get; set; }

        public string Version { get; }

        #endregion
    }
}
