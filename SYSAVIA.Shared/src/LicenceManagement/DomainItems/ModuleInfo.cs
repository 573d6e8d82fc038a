using System;
using System.Runtime.Serialization;

namespace SYSAVIA.Shared.LicenceManagement.DomainItems
{
    /// <summary> Informationen zu einem Modul </summary>
    [DataContract]
    public sealed class ModuleInfo
    {
        /// <summary> ID des Moduls </summary>
        [DataMember]
        public int ModuleId;

        /// <summary> Versionsnummer des Moduls </summary>
        [DataMember]
        public string Version;

        /// <summary> Anzahl der TKs welche maximal verwendet werden dürfen </summary>
        [DataMember]
        public int AnzTk;

        /// <summary> Mögliche Zeitlimits </summary>
        [DataMember]
        public string TimeLimit; 

        /// <summary> Parameterloser Konstruktor </summary>
        public ModuleInfo()
        {
        }

        /// <summary> Konstruktor für dieses Modul </summary>
        /// <param name="modId">Modul ID des Moduls </param>
        /// <param name="version">Versionsnummer des Moduls </param>
        /// <param name="anzTk">Anzahl der TKs, welche maximal verwendet werden dürfen</param>
        /// <param name="timelimit">Mögliche Zeitlimits </param>
        public ModuleInfo(int modId, string version, int anzTk, string timelimit)
        {
            ModuleId = modId;
            Version = version;
            AnzTk = anzTk;
            TimeLimit = timelimit;
        }

        /// <summary> Gibt eine Ausgabe des aktuellen Moduls zurück. </summary>
        /// <returns> Ausgabe des aktuellen Moduls </returns>
        public override string ToString()
        {
            return $"Modul {ModuleId} - Version {Version}";
        }
    }
}
