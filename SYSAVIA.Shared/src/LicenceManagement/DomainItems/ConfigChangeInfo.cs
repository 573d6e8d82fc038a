using System;

namespace SYSAVIA.Shared.LicenceManagement.DomainItems
{
    /// <summary> Klasse, welche Informationen über den geänderten Schlüsselstatus übergibt </summary>
    public class ConfigChangeInfo
    {
        #region Konstruktoren

        /// <summary> Leerer Konstruktor nötig, da eine parameterlose objektinitialisierung verwendet wird </summary>
        public ConfigChangeInfo()
        {
        }

        /// <summary> Konstruktor zum Erstellen der ConfigChangeInfo - Klasse </summary>
        /// <param name="configId"> Die ConfigId, für welche eine Änderung gesendet wird </param>
        /// <param name="configName"> Name der Konfiguration, für welche eine Änderung gesendet wird </param>
        /// <param name="userName"> Name des Nutzers, welcher für eine Konfiguration verantwortlich ist. </param>
        /// <param name="activated"> True, wenn konfiguration aktiviert, False, wenn deaktiviert wurde </param>
        public ConfigChangeInfo(Guid configId, string configName, string userName, bool activated)
        {
            ConfigId = configId;
            ConfigName = configName;
            UserName = userName;
            Activated = activated;
        }
        #endregion

        #region "Properties"
        /// <summary> Die ConfigId, für welche eine Änderung gesendet wird </summary>
        public Guid ConfigId { get; set; }

        /// <summary> Der Konfigurationsnamen, für welchen eine Änderung gesendet wird </summary>
        public string ConfigName { get; set; }

        /// <summary> Der Username, welcher für diese Konfiguration verantwortlich ist </summary>
        public string UserName { get; set; }

        /// <summary> activated ist true, wenn eine Konfiguration aktiviert wurde, ansonsten false </summary>
        public bool Activated { get; set; }

        #endregion

    }
}
