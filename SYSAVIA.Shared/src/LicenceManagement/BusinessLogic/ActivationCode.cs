using System;
using System.Linq;
using SYSAVIA.Shared.Core.BusinessLogic;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary> Gibt an wie ein Activationcode abzulaufen hat 
    /// für Freischaltungen innerhalb von RenleFen wird der AC benötigt  </summary>
    public class ActivationCode
    {
        #region Konstruktoren

        /// <summary>Konstruktor mit Übergabe des Logger-Objektes </summary>
        /// <param name="logger">Logger-Objekt für Loggingoperationen </param>
        public ActivationCode(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>Konstruktor mit Übergabe des Logger-Objetkes und des Encrypt-/Decrypt-Objektes</summary>
        /// <param name="crypto">Encrypt-/Decrypt-Objekt zum Ver-/Entschlüsseln</param>
        /// <param name="logger">Logger-Objekt für Loggingoperationen</param>
        public ActivationCode(CryptBase crypto, ILogger logger) : this(logger)
        {
            cryptoClass = crypto;
        }

        #endregion

        #region Felder

        private readonly ILogger logger;
        private CryptBase cryptoClass;
        private byte[] hardwareId;
        private string serialNo;
        private byte[] unlockGuid;
        bool encodingAllowed = true;
        #endregion

        #region Properties

        /// <summary>Property für die HardwareId </summary>
        public string HardwareId
        {
            get { return Toolkit.ByteToString(hardwareId); }
            set
            {
                encodingAllowed = false;
                hardwareId = Toolkit.StringToByte(value);
            }
        }

        /// <summary>Property für die Seriennummer </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = Toolkit.FromSeparatedString(value, '-'); }
        }

        /// <summary>Property für die UnlockGuid </summary>
        public string UnlockGuid
        {
            get { return Toolkit.ByteToString(unlockGuid); }
            set
            {
                encodingAllowed = false;
                unlockGuid = Toolkit.StringToByte(value);
            }
        }

        #endregion

        #region Funktionen

        /// <summary>Verschlüsselt die eigentlichen Daten mithilfe der Seriennummer </summary>
        /// <returns>verschlüsselter Aktivierungscode</returns>
        public string Encode()
        {
            // Generell erlauben, denn wenn der CryptCode ein zweites mal verwendet wird,
            // entsteht ein genau gleicher Encodierter-Aktivierungscode
            encodingAllowed = true;

            if (!checkValuesForEncoding())
            {
                return string.Empty;
            }

            // Byte-Array der Gesamt-Datenmenge (Unverschlüsselt)
            var totalDataAsBytes = new byte[hardwareId.Length + unlockGuid.Length];

            // Kopieren der Hardware-Id an den Beginn des Byte-Arrays
            Buffer.BlockCopy(hardwareId, 0, totalDataAsBytes, 0, hardwareId.Length);

            // Kopieren der Unlock-Guid an das Ende der Hardware-Id
            Buffer.BlockCopy(unlockGuid, 0, totalDataAsBytes, hardwareId.Length, unlockGuid.Length);

            var seriennummer = Toolkit.StringToByte(serialNo);
            var preparedData = Toolkit.Flag(totalDataAsBytes);
            return (Toolkit.ByteToString(cryptoClass.Encrypt(preparedData, seriennummer)));
        }

        /// <summary>Prüft, ob die Verschlüsselung mit den übergebenen Einstellungen stattfinden kann </summary>
        /// <returns></returns>
        bool checkValuesForEncoding()
        {
            return encodingAllowed && cryptoClass != null &&
                   hardwareId != null &&
                   hardwareId.Length > 0 &&
                   !string.IsNullOrEmpty(serialNo) &&                  
                   unlockGuid != null && unlockGuid.Length > 0;
        }

        /// <summary>Prüft, ob der AC mit den aktuellen Einstellungen entschlüsselt werden kann</summary>
        /// <returns></returns>
        bool checkValuesForDecoding()
        {
            return cryptoClass != null && !string.IsNullOrEmpty(serialNo);
        }

        /// <summary>Entschlüsselt den Aktivierungcode </summary>
        /// Entschlüsselung des Aktivierungscodes mithilfe der übergebenen Seriennummer
        /// Entschlüsselung wird folgendermaßen abgewickelt:
        /// 1. Check, ob die Seriennummer gesetzt wurde
        /// 2. Aufruf der Entschlüsselung des AktivierungsCodes
        /// 3. Aufruf des Entfernen des Flagbit um die Entschlüsselten Daten
        /// 4. Zuweisung an die Hardware-Id und Freischaltguid
        ///
        /// <param name="cipherText">verschlüsselter Aktivierungscode</param>
        /// <returns>True, wenn Entschlüsselung erfolgreich</returns>
        public bool Decode(string cipherText)
        {
            if (serialNo == null)
            {
                logger?.ErrorFormat("Cannot decode ActivationCode {0} because of missing SerialNo", cipherText);
                throw new ArgumentNullException(nameof(cipherText), "Es muss eine entschlüsselte Seriennummer mitgegeben werden!");
            }

            if (string.IsNullOrEmpty(cipherText))
            {
                logger?.Error("Cannot decode ActivationCodebecause of missing Ciphertext");
                throw new ArgumentNullException(nameof(cipherText), "Der verschlüsselte Text darf nicht null oder leer sein!");
            }

            if (cryptoClass == null)
            {
                logger?.ErrorFormat("Cannot decode ActivationCode {0} because of missing CryptBase-Class", cipherText);
                throw new InvalidOperationException("Es muss eine CryptBase-Klasse angegeben werden!");
            }

            if (!checkValuesForDecoding())
            {
                return false;
            }
            var cipherTextAsByte = Toolkit.StringToByte(Toolkit.FromSeparatedString(cipherText, '-'));
            var serialNoAsByte = Toolkit.StringToByte(Toolkit.FromSeparatedString(serialNo, '-'));
            var decrypedData = cryptoClass.Decrypt(cipherTextAsByte, serialNoAsByte);
            // Bei falscher Entschlüsselung wird null zurückgegeben
            if (decrypedData == null)
            {
                return false;
            }
            //  Flag-Bit entfernen
            var restoredData = Toolkit.UnFlag(decrypedData);
            if (restoredData.Length == 12)
            {
                hardwareId = new byte[6];
                unlockGuid = new byte[6];
                //Hardware-Id kommt an den Anfang der entschlüsselten Daten
                Buffer.BlockCopy(restoredData, 0, hardwareId, 0, hardwareId.Length);
                //Unlock-Guid kommt an das Ende der Hardware-Id
                Buffer.BlockCopy(restoredData, hardwareId.Length, unlockGuid, 0, unlockGuid.Length);
                return true;
            }
            return false;
        }

        /// <summary>Ausgabe des AC mit HardwareId und UnlockGuid</summary>
        /// Ausgabe des Aktivierungscodes
        /// Ausgabe folgendermaßen aufgebaut:
        /// HardwareId: 6 Byte - 12 Zeichen
        /// UnlockGuid: 6 Byte - 12 Zeichen
        /// <returns>Ausgabetext mit HardwareId und UnlockGuid</returns>
        public override string ToString()
        {
            return $"SerialNo: {serialNo} \t Hardware ID: {Toolkit.ByteToString(hardwareId)} \t Unlock Guid: {Toolkit.ByteToString(unlockGuid)}";
        }

        /// <summary>Gleichheitsvergleich mit einem übergebenen ActivationCode-Objekt</summary>
        /// <param name="obj">Objekt, welches mit dem Aktuellen verglichen werden soll</param>
        /// <returns>True, wenn Objekte gleich sind</returns>
        public override bool Equals(object obj)
        {
            if (obj is ActivationCode)
            {
                var other = (ActivationCode) obj;
                return other.HardwareId == HardwareId && other.UnlockGuid == UnlockGuid;
            }
            return false;
        }

        /// <summary>Prüfung der Hardware-ID </summary>
        /// Prüft, ob die übergebene Hardware-ID mit der Hardware-ID des AC übereinstimmt
        /// <param name="hid">zu vergleichende Hardware-ID</param>
        /// <returns>True, wenn Hardware-IDs übereinstimmen</returns>
        public bool HardwareIdIsEqual(byte[] hid)
        {
            if (hid != null)
            {
                // Vergleich der ersten 5 Byte der Hardware-Ids, das letzte Byte wird nicht berücksichtigt.
                return hardwareId.Take(5).ToArray().SequenceEqual(hid.Take(5).ToArray());
            }
            return false;
        }

        /// <summary>Setzt die Parameter für die Encodierung/Decodierung neu</summary>
        /// <param name="crypto">neue CryptBase-Klasse</param>
        public void SetCrypto(CryptBase crypto)
        {
            cryptoClass = crypto;
        }

        /// <summary>Setzt die Hardware-ID und die Freischalt-GUID neu</summary>
        /// <param name="newHardwareId">neue Hardware-Id</param>
        /// <param name="newUnlockGuid">neue Freischalt-Guid</param>
        public void SetIds(byte[] newHardwareId, byte[] newUnlockGuid)
        {
            hardwareId = newHardwareId;
            unlockGuid = newUnlockGuid;
        }
    
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
