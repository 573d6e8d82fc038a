using System;
using System.Collections;
using SYSAVIA.Shared.LicenceManagement.DomainItems;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary> Klasse stellt ein Modul dar.
    /// Jedes Modul beinhaltet folgende Informationen siehe StrukturAktivierungscode
    /// 1.  Modulkennung
    /// 2.  mom. Version
    /// 3.  min. Version
    /// 4.  Anzahl TKs
    /// 5.  Time-Limit
    /// </summary>
    public class Module
    {
        #region Konstanten und statische Felder

        private const int MAX_VAL_ANZAHL_TK = 255;
        private const int MAX_VAL_MAJOR_VERSION = 31;
        private const int MAX_VAL_MINOR_VERSION = 31;
        private const int MAX_VAL_MODULE_ID = 63;

        #endregion

        #region Felder

        private uint anzahlTk;
        private uint majorVersion;
        private uint minorVersion;
        private uint moduleId;
        private TimeLimits timeLimit;

        #endregion

        #region Konstruktoren

        /// <summary> parameterloser Konstruktor für die Initialisierung </summary>
        public Module() { }

        /// <summary> Konstruktor zur Initialisierung eines Moduls </summary>
        /// <param name="moduleId">Modulkennung</param>
        /// <param name="mayVersion">Major Version</param>
        /// <param name="minVersion">Minor Version</param>
        /// <param name="anzahlTk">Anzahl TKs</param>
        /// <param name="timeLimit">Time-Limit</param>
        public Module(uint moduleId, uint mayVersion, uint minVersion, uint anzahlTk, TimeLimits timeLimit)
        {
            ModuleId = moduleId;
            MajorVersion = mayVersion;
            MinorVersion = minVersion;
            AnzahlTk = anzahlTk;
            TimeLimit = timeLimit;
        }
        /// <summary> Konstruktor zur intialisierung eines Moduls </summary>
        /// <param name="moduleId">Modulkennung</param>
        /// <param name="version">Komplette Version(-nummer) zB 2.2 (Major, Minor-Version Reihenfolge beachten...)</param>
        /// <param name="anzahlTk">Anzahl TKs</param>
        /// <param name="timeLimit">Time-Limit</param>
        public Module(uint moduleId, string version, uint anzahlTk, TimeLimits timeLimit)
        {
            ModuleId = moduleId;
            var splitVersion = version.Split(new[] { '.' });
            if (splitVersion.Length != 2)
            {
                throw new ArgumentException("Version muss im Format hVers.nVers angegeben sein!");
            }
            try
            {
                MajorVersion = Convert.ToUInt32(splitVersion[0]);
                MinorVersion = Convert.ToUInt32(splitVersion[1]);
            }
            catch (Exception)
            {
                throw new ArgumentException("Es sind nur positive Zahlen als Versionsnummern erlaubt!");
            }
            AnzahlTk = anzahlTk;
            TimeLimit = timeLimit;
        }

        #endregion

        #region Properties

        /// <summary> Anzahl der TKs für dieses Modul </summary>
        public uint AnzahlTk
        {
            get { return anzahlTk; }
            set { if (value >= 0 && value <= MAX_VAL_ANZAHL_TK) { anzahlTk = value; } }
        }

        /// <summary> Merker um im Notfallaktivierungsschlüssel längere Laufzeitmodule ... </summary>
        public bool IsEmergencyModule { get; set; }

        /// <summary> Hauptversion des Moduls </summary>
        public uint MajorVersion
        {
            get { return majorVersion; }
            set { if (value >= 0 && value <= MAX_VAL_MAJOR_VERSION) { majorVersion = value; } }
        }

        /// <summary> Nebenversion des Moduls </summary>
        public uint MinorVersion
        {
            get { return minorVersion; }
            set { if (value >= 0 && value <= MAX_VAL_MINOR_VERSION) { minorVersion = value; } }
        }

        /// <summary> ModulId (Kennung) </summary>
        public uint ModuleId
        {
            get { return moduleId; }
            set { if (value >= 0 && value <= MAX_VAL_MODULE_ID) { moduleId = value; } }
        }

        /// <summary> Time-Limit des Moduls </summary>
        public TimeLimits TimeLimit
        {
            get
            {
                if (IsEmergencyModule && (int)timeLimit > 30)
                {
                    return TimeLimits.ThirtyDays;
                }
                return this.timeLimit;
            }
            set { this.timeLimit = value; }
        }

        /// <summary> gibt die Version des Moduls zurück zB 2.0 - 2 Major, 0 Minor </summary>
        public string Version
        {
            get { return $"{MajorVersion}.{MinorVersion}"; }
        }

        /// <summary> Modul-Informationen als <see cref="ModuleInfo"/> zurückgeben </summary>
        /// <returns>Modul-Info-Instanz mit Modul-Daten</returns>
        public ModuleInfo GetInfo()
        {
            var modInfo = new ModuleInfo()
            {
                ModuleId = Convert.ToInt32(ModuleId),
                Version = Version,
                AnzTk = Convert.ToInt32(AnzahlTk),
                TimeLimit = Enum.GetName(typeof(TimeLimits), timeLimit)
            };
            return modInfo;
        }

        #endregion

        #region Funktionen

        /// <summary> Gleichheitsprüfung </summary>
        /// <param name="obj">Modul, mit welchem das aktuelle verglichen wird</param>
        /// <returns> True, wenn Module den gleichen Inhalt haben  </returns>
        public override bool Equals(object obj)
        {
            if (obj is Module)
            {
                var other = (Module)obj;
                if (string.Equals(Version, other.Version) && moduleId == other.ModuleId && timeLimit == other.TimeLimit)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> füllt das Modul mit Werten aus dem BitArray </summary>
        /// <param name="bo">gefülltes BitArray mit initialen Werten </param>
        /// <returns> erfolgreich gefüllt </returns>
        public bool FromBitArray(bool[] bo)
        {
            if (bo == null || bo.Length != 27)
            {
                return false;
            }
            var toTranslate = new int[1];
            var smallBitArray = new bool[5];
            Buffer.BlockCopy(bo, 0, smallBitArray, 0, smallBitArray.Length);
            var golfArray = new BitArray(smallBitArray);
            golfArray.CopyTo(toTranslate, 0);
            MajorVersion = Convert.ToUInt32(toTranslate[0]);

            toTranslate = new int[1];
            smallBitArray = new bool[5];
            Buffer.BlockCopy(bo, 5, smallBitArray, 0, smallBitArray.Length);
            golfArray = new BitArray(smallBitArray);
            golfArray.CopyTo(toTranslate, 0);
            MinorVersion = Convert.ToUInt32(toTranslate[0]);

            toTranslate = new int[1];
            smallBitArray = new bool[6];
            Buffer.BlockCopy(bo,
                10, smallBitArray, 0, smallBitArray.Length);
            golfArray = new BitArray(smallBitArray);
            golfArray.CopyTo(toTranslate, 0);
            ModuleId = Convert.ToUInt32(toTranslate[0]);

            toTranslate = new int[1];
            smallBitArray = new bool[3];
            Buffer.BlockCopy(bo,
                16, smallBitArray, 0, smallBitArray.Length);
            golfArray = new BitArray(smallBitArray);
            golfArray.CopyTo(toTranslate, 0);
            TimeLimit = TimeLimitsManagement.GetInstance().FromPosition(toTranslate[0]);

            toTranslate = new int[1];
            smallBitArray = new bool[8];
            Buffer.BlockCopy(bo,
                19, smallBitArray, 0, smallBitArray.Length);
            golfArray = new BitArray(smallBitArray);
            golfArray.CopyTo(toTranslate, 0);
            AnzahlTk = Convert.ToUInt32(toTranslate[0]);
            return true;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary> gibt die Modul-Informationen als BitArray zurück   </summary>
        /// <returns>  Modul als BitArray</returns>
        public bool[] ToBitArray()
        {
            var moduleInfoBitArray = new bool[27];
            var toConvert = new bool[32];
            var golfArray = new BitArray(new[] { Convert.ToInt32(majorVersion) });
            golfArray.CopyTo(toConvert, 0);
            Buffer.BlockCopy(toConvert, 0, moduleInfoBitArray, 0, 5);

            toConvert = new bool[32];
            golfArray = new BitArray(new[] { Convert.ToInt32(minorVersion) });
            golfArray.CopyTo(toConvert, 0);
            Buffer.BlockCopy(toConvert, 0, moduleInfoBitArray, 5, 5);

            toConvert = new bool[32];
            golfArray = new BitArray(new[] { Convert.ToInt32(moduleId) });
            golfArray.CopyTo(toConvert, 0);
            Buffer.BlockCopy(toConvert, 0, moduleInfoBitArray, 10, 6);

            toConvert = new bool[32];
            golfArray = new BitArray(new[] { TimeLimitsManagement.GetInstance().GetPosition(TimeLimit) });
            golfArray.CopyTo(toConvert, 0);
            Buffer.BlockCopy(toConvert, 0, moduleInfoBitArray,
                16, 3);

            toConvert = new bool[32];
            golfArray = new BitArray(new[] { Convert.ToInt32(anzahlTk) });
            golfArray.CopyTo(toConvert, 0);
            Buffer.BlockCopy(toConvert, 0, moduleInfoBitArray,
                19, 8);
            return moduleInfoBitArray;
        }

        /// <summary> Detailausgabe des Moduls </summary>
        /// <returns> detaillierte Darstellung des Moduls </returns>
        public override string ToString()
        {
            return $"Modul ID: {moduleId}  Version: {majorVersion}.{minorVersion}" + 
                   $"  Anzahl TK: {anzahlTk}  Zeitlimit: {Enum.GetName(typeof(TimeLimits), timeLimit)}";
        }

        #endregion
    }
}
