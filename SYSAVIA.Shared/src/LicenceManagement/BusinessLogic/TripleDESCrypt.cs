/*
 * Implements CryptBase's encrypt and decrypt pair with Triple DES in CBC mode. Neither direction
 * uses the caller's key as is: both hash it with Toolkit.GetHashAlgorithm, whose 16-byte MD5
 * digest is a valid Triple DES key size. Both also use the IV from CryptBase, so a ciphertext can
 * be reversed only with a matching key and IV. Cryptographic failures come back as null.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    public sealed class TripleDESCrypt : CryptBase
    {
        public override byte[] CreateRandomKey()
        {
            using (TripleDESCryptoServiceProvider prov = new TripleDESCryptoServiceProvider())
            {
                prov.Mode = CipherMode.CBC;
                // The provider creates a random key when Key is first read, and the mode does not
                // affect it.
                return prov.Key;
            }
        }

        public override byte[] Decrypt(byte[] cipherText, byte[] key)
        {

            try
            {
                using (MemoryStream rs = new MemoryStream(cipherText))
                {

                    using (TripleDESCryptoServiceProvider tdCsp = new TripleDESCryptoServiceProvider())
                    {
                        tdCsp.Mode = CipherMode.CBC;

                        using (HashAlgorithm algo = Toolkit.GetHashAlgorithm())
                        {
                            using (ICryptoTransform decryptor = tdCsp.CreateDecryptor(algo.ComputeHash(key), IV))
                            {
                                using (CryptoStream cs = new CryptoStream(rs, decryptor, CryptoStreamMode.Read))
                                {
                                    // The buffer is sized to the ciphertext, which is never
                                    // shorter than the unpadded plaintext. For the 3 bytes
                                    // SerialNo.Encode sends, the ciphertext is one 8-byte block.
                                    // Bytes that Read leaves unfilled stay zero, and UnFlag drops
                                    // them because it cuts at the last set bit.
                                    byte[] ret = new byte[cipherText.Length];

                                    cs.Read(ret, 0, ret.Length);

                                    return ret;
                                }
                            }
                        }
                    }
                }
            }
            catch (CryptographicException)
            {
                // A wrong key or IV usually fails the padding check and ends up here, and
                // SerialNo.Decode turns the null into false.
                return null;
            }

        }

        public override byte[] Encrypt(byte[] plainText, byte[] key)
        {

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (TripleDESCryptoServiceProvider tdCsp = new TripleDESCryptoServiceProvider())
                    {
                        tdCsp.Mode = CipherMode.CBC;
                        using (HashAlgorithm algo = Toolkit.GetHashAlgorithm())
                        {
                            using (ICryptoTransform encryptor = tdCsp.CreateEncryptor(algo.ComputeHash(key), IV))
                            {

                                using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                                {
                                    byte[] temp = plainText;

                                    cs.Write(temp, 0, temp.Length);
                                    // Writes the padded final block, so 3 plaintext bytes become 8
                                    // and 8 bytes become 16.
                                    cs.FlushFinalBlock();
                                }

                                // ToArray still returns the data even though disposing the
                                // CryptoStream has closed ms.
                                return ms.ToArray();
                            }
                        }
                    }
                }
            }
            catch (CryptographicException)
            {
                return null;
            }

        }
    }
}
