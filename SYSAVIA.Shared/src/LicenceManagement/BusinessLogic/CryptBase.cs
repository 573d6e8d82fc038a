namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary> Abstrakte Basisklasse zur Verschlüsselung eines Textes
    /// 1. Ver- und Entschlüsselung von Inhalten im Bitweisen Verfahren
    /// 2. mathematische Verschlüsselung (das was über die Bitweisen Verfahren hinausgeht)
    /// </summary>
    public abstract class CryptBase
    {
        /// <summary> Initialisierungsvektor, um nach einem Neustart... </summary>
        /// Um nach einem Neustart des Programms gleiche Cryptovariablen zu erhalten, sind generell die gleichen
        /// Cryptovariablen beim CryptBase vorhanden. So kann nach einem Restart der BelveRel der gleiche Schlüssel auf
        /// set generiert werden. Immer die gleichen Parameter ergeben immer den gleichen Ausgang
        protected readonly byte[] IV = { 232, 44, 66, 77, 44, 97, 32, 123, 234, 76, 57, 255, 234, 234, 86, 57 };

        /// <summary> Erstellung eines 16 Byte langen Schlüssels (hardwarecrypt)</summary>
        /// <returns> erzeugter Schlüssel </returns>
        public abstract byte[] CreateRandomKey();

        /// <summary> Entschlüsselt das übergebene Byte-Array</summary>
        /// <param name="cipherText"> verschlüsseltes Byte-Array, zu entschlüsselnde</param>
        /// <param name="key">noch aktueller - richtiger Schlüssel mit dem entschlüsselt werden soll</param>
        /// <returns> entschlüsseltes Byte-Array</returns>
        public abstract byte[] Decrypt(byte[] cipherText, byte[] key);

        /// <summary> Verschlüsselt das übergebene Byte-Array </summary>
        /// <param name="plainText"> unverschlüsseltes Byte-Array</param>
        /// <param name="key">aktueller - richtiger Schlüssel</param>
        /// <returns>verschlüsseltes Byte-Array</returns>
        public abstract byte[] Encrypt(byte[] plainText, byte[] key);
    }
}
