using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYSAVIA.Shared.Core.BusinessLogic;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary> Klasse zur Generierung bzw. zum Decodieren des ActivationKeys </summary>
    /// sogenannte Aktivierungsschlüssel, welche Aufschluß über Funktionalität und Begrenzung des Servers geben
    public class ActivationKey
    {
        #region Felder

        private readonly ILogger logger;
        private List<Module> module;
        private int anzahlSPS;
        private int anzahlTk;
        private int anzahlVisuClients;
        private DateTime? expiringDate;

        #endregion

        #region Konstanten und statische Felder

        /// <summary>Statisches Feld mit dem Notfall-Schlüssel </summary>
        public static readonly string EmergencyKey = string.Concat("SYSAVIA-K5", "SYSAVIA-K5", "SYSAVIA-K5");

        #endregion

        #region Konstruktoren

        /// <summary>Konstruktor mit Übergabe des Logger-Objekts</summary>
        /// <param name="logger">ILogger-Instanz für Logger-Operationen</param>
        public ActivationKey(ILogger logger)
        {
            module = new List<Module>();
            IsBaseKey = true;
            this.logger = logger;
        }

        /// <summary>Konstruktor mit Übergabe des Logger-Objekts und des Verschlüsselungsobjekts</summary>
        /// <param name="crypto">Crypt-Instanz für Ver-/Entschlüsselung</param>
        /// <param name="logger">ILogger-Instanz für Logger-Operationen</param>
        public ActivationKey(CryptBase crypto, ILogger logger) : this(logger)
        {
            SetCrypto(crypto);
        }

        #endregion

        #region Properties

        /// <summary>Anzahl der SPS im Aktivierungsschlüssel</summary>
        public int AnzahlSPS
        {
            get { return anzahlSPS; }
            set
            {
                if (value >= 0 && value < 64)
                {
                    anzahlSPS = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Wert " + value.ToString() + " (AnzahlSPS) liegt nicht im gültigen Bereich!");
                }
            }
        }

        /// <summary>Anzahl der TK im Aktivierungsschlüssel</summary>
        public int AnzahlTk
        {
            get { return anzahlTk; }
            set
            {
                if (value >= 0 && value < 256)
                {
                    anzahlTk = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Wert " + value.ToString() + " (AnzahlTk) liegt nicht im gültigen Bereich!");
                }
            }
        }

        /// <summary>Anzahl der VisuClients im Aktivierungsschlüssel </summary>
        public int AnzahlVisuClients
        {
            get { return anzahlVisuClients; }
            set
            {
                if (value >= 0 && value < 8)
                {
                    anzahlVisuClients = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Wert " + value.ToString() + " (AnzahlVisuClients) liegt nicht im gültigen Bereich!");
                }
            }
        }

        /// <summary> ActivationCode, woraus sich der ActivationKey generiert </summary>
        public ActivationCode BaseActivationCode
        {
            get
            {
                return new ActivationCode(logger)
                {
                    HardwareId = hardwareId,
                    UnlockGuid = FreischaltGuid
                };
            }
            set
            {
                if (value != null)
                {
                    hardwareId = value.HardwareId;
                    FreischaltGuid = value.UnlockGuid;
                }
            }
        }

        /// <summary> Verschlüsselungsobjekt für die Ver- und Entschlüsselung des Aktivierungsschlüssels </summary>
        public CryptBase CryptoClass { get; private set; }

        /// <summary>Ablaufdatum für einen Notfallaktivierungsschlüssel</summary>
        public DateTime? ExpiringDate
        {
            get { return expiringDate; }
            set { expiringDate = value; }
        }

        /// <summary> Liefert die in der ModulStruktur definierte FreischaltGuid </summary>
        public string FreischaltGuid { get; private set; } = string.Empty;

        /// <summary> Hardware-ID </summary>
        private string hardwareId = string.Empty;

        /// <summary>
        /// Gibt an, ob dieser Schlüssel ablaufen kann.
        /// </summary>
        public bool HasExpiration
        {
            get { return IsEmergencyKey; }
        }

        /// <summary> gibt an ob ein AC als Base dient </summary>
        /// Andernfalls handelt es sich um einen abgeänderten Notfallaktivierungsschlüssel
        public bool IsBaseKey { get; set; }

        /// <summary> Bestimmt den Schlüssel als Notfallaktivierungsschlüssel</summary>
        public bool IsEmergencyKey { get; set; }

        /// <summary>Modulliste mit Modulen, welche im Activationkey freigeschalten werden sollen</summary>
        public IList<Module> Module
        {
            get { return module; }
            internal set { module = (List<Module>) value; }
        }

        #endregion

        #region Funktionen

        /// <summary>
        /// Prüft, ob der Schlüssel ein Notfallaktivierungsschlüssel ist.
        /// </summary>
        /// <param name="key">AcKey</param>
        /// <param name="crypto">Crypset auf dem der Schlüssel getestet werden soll.</param>
        /// <returns>true, falls der Schlüssel ein Notfallaktivierungsschlüssel ist, sonst false</returns>
        public static bool KeyIsEmergencyKey(string key, CryptBase crypto)
        {
            try
            {
                var keyAsByteArray = Toolkit.StringToByte(key);
                var emergencyKeyAsByte = (new UTF8Encoding()).GetBytes(EmergencyKey);
                var result = crypto.Decrypt(keyAsByteArray, emergencyKeyAsByte);

                return result != null;

            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary> Fügt ein neues Modul dem Aktivierungsschlüssel hinzu</summary>
        /// <param name="modules"> Liste der Module, welche zum ActivationKey hinzugefügt werden sollen </param>
        /// <returns> Anzahl der hinzugefügten Module, Einsprechend nicht hinzugefügt </returns>
        public int AddModules(params Module[] modules)
        {
            int added = 0;
            if ((modules == null) || (modules.Length < 1))
            {
                return added;
            }
            foreach (var m in modules)
            {
                var m1 = m;
                if (module.Where(items => items.ModuleId == m1.ModuleId).Any())
                {
                    continue;
                }
                module.Add(m);
                added++;
            }
            module = module.OrderBy(items => items.ModuleId).ToList();
            return added;
        }

        /// <summary> Encodierung des kompletten Aktivierungscodes</summary>
        /// <returns>verschlüsselter Aktivierungscode</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public string Encode()
        {
            if (string.IsNullOrEmpty(FreischaltGuid))
            {
                logger?.Error("Can't encode ActivationKey because of missing activationcode");
                throw new InvalidOperationException("Ein unbegrenzt laufender Aktivierungsschlüssel kann nur mit gesetztem Aktivierunscode erzeugt werden!");
            }
            try
            {
                var wholeDataAsBitArray = new bool[60 + (27 * module.Count)];

                Buffer.BlockCopy(Toolkit.GetBitsForActivationKey(Toolkit.StringToByte(hardwareId), 43), 0, wholeDataAsBitArray, 0, 43);
                Buffer.BlockCopy(Toolkit.GetBitsForActivationKey(anzahlSPS, 6), 0, wholeDataAsBitArray, 43, 6);
                Buffer.BlockCopy(Toolkit.GetBitsForActivationKey(anzahlTk, 8), 0, wholeDataAsBitArray, 49, 8);
                Buffer.BlockCopy(Toolkit.GetBitsForActivationKey(anzahlVisuClients, 3), 0, wholeDataAsBitArray, 57, 3);
                for (var i = 0; i < module.Count; i++)
                {
                    Buffer.BlockCopy(module[i].ToBitArray(), 0, wholeDataAsBitArray, 60 + (27 * i), 27);
                }
                var flaggedData = Toolkit.Flag(new BitArray(wholeDataAsBitArray));
                var byteCountNeeded = flaggedData.Count / 8;
                if ((flaggedData.Count % 8) != 0)
                {
                    byteCountNeeded++;
                }
                var wholeDataAsByte = new byte[byteCountNeeded];
                flaggedData.CopyTo(wholeDataAsByte, 0);
                // Generierung des Schlüssels für die Verschlüsselung
                var key = Encoding.GetEncoding(Encoding.UTF8.CodePage).GetBytes(FreischaltGuid);
                if (!IsBaseKey)
                {
                    // Notfallaktivierungsschlüssel
                    // Für die Ver- und Entschlüsselung immer die invertierten Bits verwenden, damit die Schlüssel nicht verwechselt werden können
                    var keyAsBitArray = new BitArray(key);
                    keyAsBitArray.Not();
                    key = new byte[key.Length];
                    keyAsBitArray.CopyTo(key, 0);
                }
                var result = CryptoClass.Encrypt(wholeDataAsByte, key);
                if (result != null)
                {
                    return Toolkit.ByteToString(result);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                logger?.Error("Can't create ActivationKey", ex);
                throw;
            }
        }

        /// <summary>Umwandeln des ActivationKeys in einen Emergency-Schlüssel</summary>
        /// <param name="custId">Customer-Id</param>
        /// <param name="expiringDateOfKey">Ablaufdatum des Schlüssels</param>
        /// <returns></returns>
        public string EncodeToEmergencyKey(int custId, DateTime expiringDateOfKey)
        {
            var oldHardwareId = hardwareId;
            var oldFreischaltGuid = FreischaltGuid;
            var result = string.Empty;
            try
            {
                hardwareId = mergeEmergencyData(custId, expiringDateOfKey);
                FreischaltGuid = EmergencyKey;
                module.ForEach(yx => yx.IsEmergencyModule = true);
                result = Encode();
            }
            finally
            {
                module.ForEach(yx => yx.IsEmergencyModule = false);
                hardwareId = oldHardwareId;
                FreischaltGuid = oldFreischaltGuid;
            }
            return Toolkit.ToSeparatedString(result, '-');
        }

        /// <summary>Gleichheitsprüfung mit einem Activationkey</summary>
        /// <param name="obj">Die zu prüfende ActivationKey-Klasse</param>
        /// <returns>True, wenn ActivationKey gleich ist</returns>
        public override bool Equals(object obj)
        {
            if (obj is ActivationKey)
            {
                var other = (ActivationKey) obj;
                if ((other.AnzahlSPS != AnzahlSPS) || (other.AnzahlTk != AnzahlTk) || (other.AnzahlVisuClients != AnzahlVisuClients))
                {
                    return false;
                }
                if ((other.Module == null) && (Module == null))
                {
                    return true;
                }
                if ((other.Module.Count == Module.Count) && (other.Module.Count == 0))
                {
                    return true;
                }
                return other.Module.SequenceEqual(Module);
            }
            return false;
        }

        /// <summary> Entfernt Module vom AC</summary>
        /// <param name="modulesToRemove">zu entfernende Module</param>
        /// <returns>True, wenn alle entfernt</returns>
        public bool RemoveModules(params Module[] modulesToRemove)
        {
            if ((modulesToRemove != null) && (modulesToRemove.Length != 0))
            {
                foreach (var m in modulesToRemove)
                {
                    module.Remove(m);
                }
                return true;
            }
            return false;
        }

        /// <summary> Entfernt Module vom AC </summary>
        /// <param name="moduleIds">IDs der zu entfernenden Module</param>
        /// <returns>True, wenn alle entfernt</returns>
        public bool RemoveModules(params int[] moduleIds)
        {
            if ((moduleIds != null) && (moduleIds.Length != 0))
            {
                module.Where(items => moduleIds.ToList().Contains(Convert.ToInt32(items.ModuleId))).ToList().ForEach(yx => module.Remove(yx));
                return true;
            }
            return false;
        }

        /// <summary>Verschlüsselungsklasse mit dem Aktivierungsschlüssel setzen</summary>
        /// <param name="crypto">Verschlüsselungsklasse</param>
        public void SetCrypto(CryptBase crypto)
        {
            if (crypto != null)
            {
                CryptoClass = crypto;
            }
        }

        /// <summary>Besondere Ausgabe eines AC mit den Modulen</summary>
        /// <returns>Info mit ActivationKEy und Modulen</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("{0}ktivierungsschlüssel: AnzSPS: {1}, AnzTK: {2}, AnzVisuClients: {3}", IsEmergencyKey ? "Notfalla" : "A", anzahlSPS, anzahlTk, anzahlVisuClients));
            foreach (var m in module)
            {
                sb.AppendLine(string.Format("Modul: {0}", m));
            }
            if (expiringDate.HasValue && IsEmergencyKey)
            {
                sb.AppendLine(string.Format("Schlüssel läuft am {0} ab!", expiringDate.Value.ToShortDateString()));
            }
            else
            {
                sb.AppendLine("Schlüssel hat einen unbegrenzten Verwendungszeitraum!");
            }
            return (sb.ToString());
        }

        /// <summary>Fügt die Serialnummer-Daten im Notfallaktivierungsschlüssel ein</summary>
        /// <param name="custId">CustomerId des Aktivierungsschlüssels</param>
        /// <param name="expiringDate">Gültigkeit des Aktivierungsschlüssels</param>
        /// <returns></returns>
        static string mergeEmergencyData(int custId, DateTime expiringDate)
        {
            if (!SerialNo.ValidCustomerId(custId))
            {
                throw new ArgumentOutOfRangeException(nameof(custId), custId, "Die Kundennummer liegt nicht im gültigen Bereich!");
            }
            var refDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var difference = expiringDate.Subtract(refDate);
            var custIdAsBitArray = Toolkit.GetBitsForActivationKey(custId, 20);
            var expirationAsBitArray = Toolkit.GetBitsForActivationKey((int)difference.TotalDays, 23);
            var wholeDataAsBitArray = new bool[custIdAsBitArray.Length + expirationAsBitArray.Length];
            Buffer.BlockCopy(custIdAsBitArray, 0, wholeDataAsBitArray, 0, custIdAsBitArray.Length);
            Buffer.BlockCopy(expirationAsBitArray, 0, wholeDataAsBitArray, custIdAsBitArray.Length, expirationAsBitArray.Length);
            return Toolkit.ByteToString(Toolkit.GetBytesForActivationKey(wholeDataAsBitArray, 0, wholeDataAsBitArray.Length));
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
