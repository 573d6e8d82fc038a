using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    public class SerialNo
    {
        private const int LENGTH_CUST_ID = 20;

        private CryptBase cryptoClass;

        /// <summary>
        /// Verwendet die Funktion "ValidCustomerId" vor der Zuweisung, um sicherzustellen,
        /// dass nur zulässige Werte übergeben werden!
        /// </summary>
        private int customerId;
        public int CustomerId
        {
            get { return customerId; }
            set
            {
                if (ValidCustomerId(value))
                {
                    customerId = value;
                }
            }
        }

        public SerialNo()
        {
            //defaultkonstruktor
        }
        //alternativer Konstruktor
        public SerialNo(CryptBase crypto) : this()
        {
            this.cryptoClass = crypto;
        }

        /// <summary>
        /// Liest das byte-Array in 5er-Blöcken ein, wandelt sie in Ganzzahlen um, welche dann wiederrum als Buchstabe (lat. Gro0buchstabe 
        /// oder arab. Symbol) an den entsprechenden Stellen im String abgelegt werden!
        /// </summary>
        /// <param name="b">Das Byte-Array, aus welchem der String (Bitset) extrahiert werden soll</param>
        /// <returns>Der String, welcher aus den von rechts übergebenen Bytes entstanden ist!</returns>
        /// <exception cref="ArgumentNullException">Wenn das übergebene Array null ist!</exception>
        /// <exception cref="ArgumentException">Wenn das übergebene Array eine Länge von 0 hat.</exception>
        public static string ByteToString(byte[] b)
        {
            if (b == null)
            {
                throw new ArgumentNullException("b", "Toolkit.ByteToString hat einen Null-Wert übergeben bekommen");
            }
            if (b.Length == 0)
            {
                throw new ArgumentException("Das übergebene Array hat eine Länge von 0!", "b");
            }
            string ret = "";
            List<int> li = new List<int>();

            //BitArray aus dem byte-Array erzeugen!
            BitArray ba = new BitArray(b);

            //wenn die Anzahl der Bits im neuen Array nicht glatt durch 5 teilbar ist,
            //muss ein neues Array erzeugt werden, welches zusätzliche False-Bits hat 
            //(da durch BitArray(byte[]) Bits mit dem Wert null _hinten_ angefügt werden!!!)
            if (ba.Count % 5 != 0)
            {
                int anzNullBits = (5 - (ba.Count % 5));
                BitArray nba = new BitArray(ba.Count + anzNullBits);
                for (int i = 0; i < ba.Count; i++)
                {
                    nba[i] = ba[i];
                }
                ba = nba;
            }

            for (int i = 0; (i < ba.Count); i = i + 5)
            {
                //das array zur Aufnahme des Ergebnisses muss IMMER dieselbe Anzahl an Bits haben, 
                //wie das übergebene array! Darum ist die Variable hier drin!
                int[] idx = new int[1];
                //das Bitset, welches aktuell umgewandelt werden soll!
                BitArray curBits = new BitArray(new bool[] { ba[i], ba[i + 1], ba[i + 2], ba[i + 3], ba[i + 4] });
                curBits.CopyTo(idx, 0);
                li.Add(idx[0]);
            }

            foreach (int curNr in li)
            {
                if (curNr < 10)
                {
                    ret += curNr.ToString();
                }
                else
                {
                    ret += Convert.ToChar(55 + curNr).ToString();
                }
            }

            return ret;
        }
        /// <summary>
        /// Setzt das Flag-Bit an das übergebene Byte-Array zum Kennzeichnen dessen Enden! (Wird im Prinzip wenig benötigt, 
        /// da Bits am Ende immer mit dem Wert False hinzugefügt werden, aber war trotzdem aus didaktischen Gründen enthalten...)
        /// <para>
        /// Da durch das Anfügen eines Flag-Bits neue Bytes nötig sein können, welche am Ende dann neu gefüllt sind,
        /// geht dann die Ablage! Die Funktion ist also eigentlich nicht zu verwenden!
        /// </para>
        /// </summary>
        /// <param name="toFlag">Das zu markierende Byte-Array</param>
        /// <returns>Das neue Array, an dessen unvollständigem Byte am Ende das Flagbit gesetzt ist!</returns>
        public static byte[] Flag(byte[] toFlag)
        {
            BitArray ba = new BitArray(toFlag);

            ba = Flag(ba);

            //berechnen, ob der Full-Flag gesetzt wurde!
            //da das FlagBit an das byte-Array gehängt wird, muss erst das size-Attribut geprüft werden!
            int len;

            if (ba.Count % 8 == 0)
            {
                len = ba.Count / 8;
            }
            else
            {
                int rest = ba.Count % 8;
                len = ba.Count + (8 - rest);
            }

            byte[] toRet = new byte[len / 8];

            ba.CopyTo(toRet, 0);

            return toRet;
        }
        /// <summary>
        /// Setzt das Flag-Bit an das übergebene BitArray zum Kennzeichnen dessen Enden!
        /// </summary>
        /// <param name="toFlag">Das zu markierende BitArray</param>
        /// <returns>Das neue BitArray, an dessen Ende das Flagbit gesetzt ist!</returns>
        public static BitArray Flag(BitArray toFlag)
        {
            if (toFlag == null)
            {
                throw new ArgumentNullException("toFlag", "Der übergebene Parameter in der Methode Flag(BitArray) darf nicht null sein!");
            }

            if (toFlag.Length == 0)
            {
                throw new ArgumentException("Das übergebene BitArray muss mindestens eine Länge von eins haben!", "toFlag");
            }

            BitArray toRet = new BitArray(toFlag.Count + 1);

            for (int i = 0; i < toFlag.Count; i++)
            {
                toRet[i] = toFlag[i];
            }

            toRet[toRet.Count - 1] = true;


            return toRet;
        }
        /// <summary>
        /// Nimmt einen Key (Seriennummer), welcher aus dem Code <see cref="Toolkit.ToSeparatedString(string)"/> resultiert und gibt
        /// ihn wieder ohne Separierungszeichen zurück (Wird als '-' falls nicht anders angegeben.) Die Funktion ist also nur für den einfachen
        /// Separator '-' (Normaler Modus) gedacht!
        /// </summary>
        /// <param name="strWithSplitChar">Der String mit trennenden Zeichen, welcher von der
        /// Funktion <see cref="Toolkit.ToSeparatedString(string)"/> stammt</param>
        /// <returns>Der String ohne unterteilende Zeichen!</returns>
        public static string FromSeparatedString(string strWithSplitChar)
        {
            return FromSeparatedString(strWithSplitChar, '-');
        }
        /// <summary>
        /// Nimmt einen Key (Seriennummer), welcher aus dem Code <see cref="Toolkit.ToSeparatedString(string)"/> oder <see cref="Toolkit.ToSeparatedString(string, char)"/> resultiert und gibt
        /// ihn wieder ohne Separierungszeichen zurück!
        /// </summary>
        /// <param name="strWithSplitChar">Der String mit trennenden Zeichen, welcher von der
        /// Funktion <see cref="Toolkit.ToSeparatedString(string)"/> stammt</param>
        /// <param name="splitChar">Das Trennzeichen, welches von der funktion ToSeparatedString verwendet wurde!</param>
        /// <returns>Der String ohne unterteilende Zeichen!</returns>
        public static string FromSeparatedString(string strWithSplitChar, char splitChar)
        {
            if (String.IsNullOrEmpty(strWithSplitChar) || Char.IsWhiteSpace(splitChar))
            {
                return strWithSplitChar;
            }

            StringBuilder ret = new StringBuilder();

            foreach (char curChar in strWithSplitChar)
            {
                //Trennzeichen soll nicht aufgenommen werden!
                if (curChar != splitChar)
                {
                    ret.Append(curChar);
                }
            }

            return ret.ToString();
        }
        /// <summary>
        /// Löscht das gesetzte Flag-Bit im übergebenen Array
        /// </summary>
        /// <param name="toUnflag">Das nach dem Flag-Bit zu durchsuchende Array</param>
        /// <returns>Das neue Array ohne FlagBit</returns>
        public static byte[] UnFlag(byte[] toUnflag)
        {
            BitArray ba = new BitArray(toUnflag);

            ba = UnFlag(ba);

            if (ba.Count % 8 == 0)
            {
                byte[] ret = new byte[ba.Count / 8];
                ba.CopyTo(ret, 0);
                return ret;
            }
            else
            {
                byte[] ret = new byte[(ba.Count / 8) + 1];
                ba.CopyTo(ret, 0);
                return ret;
            }
        }
        /// <summary>
        /// Löscht das gesetzte Flag-Bit im übergebenen BitArray
        /// </summary>
        /// <param name="toUnflag">Das nach dem Flag-Bit zu durchsuchende BitArray</param>
        /// <returns>Das neue BitArray ohne FlagBit</returns>
        /// <exception cref="ArgumentNullException">Wenn das übergebene BitArray null ist!</exception>
        /// <exception cref="ArgumentException">Wenn das übergebene BitArray keine zulässigen Werte enthält!</exception>
        public static BitArray UnFlag(BitArray toUnflag)
        {
            if (toUnflag == null)
            {
                throw new ArgumentNullException("toUnflag", "Der übergebene Parameter in der Methode UnFlag(BitArray) darf nicht null sein!");
            }

            int foundFlagBit = 0;//auf false initialisiert...

            for (int i = 0; i < toUnflag.Count; i++)
            {
                if (toUnflag[i])
                {
                    foundFlagBit = i;
                }
            }

            if (foundFlagBit == 0)
            {
                throw new ArgumentException("Das übergebene BitArray hat ungültige Werte!", "toUnflag");
            }

            BitArray toRet = new BitArray(foundFlagBit);

            for (int i = 0; i < toRet.Length; i++)
            {
                toRet[i] = toUnflag[i];
            }

            return toRet;
        }
        /// <summary>
        /// prüft, ob die übergebene id einen zulässigen Wert hat!
        /// </summary>
        /// <param name="customerId">Die zu prüfende ID!</param>
        /// <returns>true, wenn die id gültig ist!</returns>
        public static bool ValidCustomerId(int customerId)
        {
            if (customerId > 0 && customerId < Math.Pow(2, LENGTH_CUST_ID))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// dekodiert eine verschlüsselte Nachricht und setzt die enthaltenen Daten im entsprechenden Objekt!
        /// </summary>
        /// <param name="cipherText">Die zu entschlüsselnde Nachricht</param>
        /// <param name="key">Der Schlüssel zum dekodieren</param>
        /// <returns>Erfolg: true, Misserfolg: false</returns>
        public bool Decode(string cipherText, byte[] key)
        {
            if (this.cryptoClass == null)
            {
                throw new InvalidOperationException("Das Kryptografie-Modul wurde nicht gesetzt!");
            }

            if (String.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("cipherText", "Der verschlüsselte Text darf nicht null sein!");
            }

            if (key == null)
            {
                throw new ArgumentNullException("key", "Es muss ein Schlüssel übergeben werden!");
            }

            try
            {
                //string in byte-Array wandeln
                byte[] startArr = Toolkit.StringToByte(Toolkit.FromSeparatedString(cipherText));

                //entschlüsseln
                byte[] clearText = this.cryptoClass.Decrypt(startArr, key);

                if (clearText == null)
                {
                    return false;
                }

                //flag-Bit entfernen

                BitArray ba = new BitArray(Toolkit.UnFlag(clearText));

                //in int umwandeln
                int[] idx = new int[1];
                ba.CopyTo(idx, 0);
                this.CustomerId = idx[0];

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// kodiert den String des enthaltenen Datensatzes.
        /// </summary>
        public string Encode(byte[] key)
        {
            int intCustomerId = this.CustomerId;

            if (this.cryptoClass == null)
            {
                throw new InvalidOperationException("Das Kryptografie-Modul wurde nicht gesetzt!");
            }


            if (!ValidCustomerId(intCustomerId))
            {
                //an dieser Stelle einen leeren String zurückliefern!
                return String.Empty;
            }

            //ID in ein byte-Array verwandeln
            byte[] wholeArr = BitConverter.GetBytes(intCustomerId);

            //nur die ersten 3 Bytes verwenden!!! Dann befindet sich die relevante Zahl (Bits 0 bis 19) in den ersten 20 Bits!!!
            byte[] smallerArr = new byte[3];//per default hat jedes byte erstmal den Wert null

            //inhalt kopieren
            System.Buffer.BlockCopy(wholeArr, 0, smallerArr, 0, smallerArr.Length);

            //flag-Bit hinzufügen
            //BitArray mit Customer-Id anlegen!
            BitArray ba = new BitArray(smallerArr);

            //20-tes bit auf true setzen (Flag für das Ende!!!)
            ba.Set(LENGTH_CUST_ID, true);

            //BitArray in das byte-Array zurückschreiben
            ba.CopyTo(smallerArr, 0);//schreibt in das byte-Array

            byte[] encArr = this.cryptoClass.Encrypt(smallerArr, key);

            if (encArr == null || encArr.Length == 0)
            {
                throw new System.Security.Cryptography.CryptographicException("Konnte das Objekt nicht verschüsseln!");
            }

            //Schlüssel in String umwandeln und zurückgeben.
            return Toolkit.ByteToString(encArr);
        }

        /// <summary>
        /// Stellt das übergebene Modul für die weiteren Methodenaufrufe ein! Bei einem übergebenen null-Wert 
        /// wird die Zuweisung abgelehnt und das vorher eingestellte Modul wird weiter verwendet!
        /// </summary>
        /// <param name="crypto">Das zu verwendene Krypto-Modul</param>
        public void SetCrypto(CryptBase crypto)
        {
            if (crypto != null)
            {
                this.cryptoClass = crypto;
            }
        }

        public override string ToString()
        {
            return String.Format("Kundennummer: {0}", this.CustomerId);
        }
    }
}
