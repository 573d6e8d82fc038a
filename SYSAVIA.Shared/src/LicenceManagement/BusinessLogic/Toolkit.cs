using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary>
    /// Diese Klasse enthält statische Methoden, welche in verschiedenen
    /// Klassen zum Einsatz kommen können!
    /// </summary>
    public static class Toolkit
    {
        public const string STATIC_KEY_STRING = "STATIC-KEY-PLACEHOLDER";

        /// <summary>
        /// Liefert den statisch hinterlegten Schlüssel als ein byte-Array
        /// </summary>
        public static byte[] StaticKeyBytes => Encoding.GetEncoding(Encoding.UTF8.CodePage).GetBytes(STATIC_KEY_STRING);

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
        /// Nimmt einen Key (Seriennummer), welcher aus dem Code <see cref="ToSeparatedString(string)"/> resultiert und gibt
        /// ihn wieder ohne Separierungszeichen zurück (Wird als '-' falls nicht anders angegeben.) Die Funktion ist also nur für den einfachen
        /// Separator '-' (Normaler Modus) gedacht!
        /// </summary>
        /// <param name="strWithSplitChar">Der String mit trennenden Zeichen, welcher von der
        /// Funktion <see cref="ToSeparatedString(string)"/> stammt</param>
        /// <returns>Der String ohne unterteilende Zeichen!</returns>
        public static string FromSeparatedString(string strWithSplitChar)
        {
            return FromSeparatedString(strWithSplitChar, '-');
        }
        /// <summary>
        /// Nimmt einen Key (Seriennummer), welcher aus dem Code <see cref="ToSeparatedString(string)"/> oder <see cref="ToSeparatedString(string, char)"/> resultiert und gibt
        /// ihn wieder ohne Separierungszeichen zurück!
        /// </summary>
        /// <param name="strWithSplitChar">Der String mit trennenden Zeichen, welcher von der
        /// Funktion <see cref="ToSeparatedString(string)"/> stammt</param>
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
        /// Liefert ein Array mit dem angeforderten anzahl an Bits (ergänzt nötige Bits im ungültigen Bereich mit false)
        /// </summary>
        /// <param name="b">Die zu konvertierenden Bytes</param>
        /// <param name="cntOfBits">Anzahl der zurückzuliefernden Bits</param>
        /// <returns>ein array mit dem angeforderten anzahl an Bits (ergänzt nötige Bits im ungültigen Bereich mit false)</returns>
        /// <exception cref="ArgumentNullException">Wenn der übergebene Parameter null ist</exception>
        public static bool[] GetBitsForActivationKey(byte[] b, int cntOfBits)
        {
            if (b == null || b.Length == 0)
            {
                throw new ArgumentNullException("b", "Das byte-Array für GetBits muss befüllt sein!");
            }

            //userErg = neues array erstellen, welches mit false gefüllt ist!!!

            bool[] userErg = new bool[cntOfBits];

            BitArray ba = new BitArray(b);

            for (int i = 0; i < cntOfBits; i++)
            {
                if (i < ba.Count)
                {
                    //die Byte-Anzahl kopieren!
                    userErg[i] = ba.Get(i);
                } else
                {
                    userErg[i] = false;
                }
            }

            return userErg;
        }

        /// <summary>
        /// Gibt die als bool[] umgewandelten Bits des ints x zurück...
        /// </summary>
        /// <param name="x">Das umzuwandelnde int</param>
        /// <param name="cntOfBits">Anzahl der gewünschten Bits. Diese dürfen max. 32 sein, weil der Parameter x nur in einem int vorliegt,
        /// welches aber auch nur 32 Bits hat!</param>
        public static bool[] GetBitsForActivationKey(int x, int cntOfBits)
        {
            if (cntOfBits > 32 || cntOfBits < 1)
            {
                throw new ArgumentOutOfRangeException("cntOfBits", cntOfBits, "GetBits - Wert darf nur zwischen 1 und 32 liegen, da aus einem int-Wert gelesen wird!");
            }

            bool[] precise = new bool[32];
            BitArray ba = new BitArray(new int[] { x });
            ba.CopyTo(precise, 0);

            bool[] userRet = new bool[cntOfBits];

            System.Buffer.BlockCopy(precise, 0, userRet, 0, userRet.Length);

            return userRet;
        }

        /// <summary>
        /// Liefert ein Array mit den angeforderten 
        /// Bits aus dem übergebenen Array src.
        /// </summary>
        /// <param name="src">Die zu befüllenden Bits - dürfen nicht null sein!</param>
        /// <param name="offsetBits">Offset in die Source-Bits!</param>
        /// <param name="lengthBits">Länge der Bits, die kopiert werden sollen - muss > 0 sein!</param>
        /// <returns>Liefert ein Array mit den angeforderten 
        ///Bits aus dem übergebenen Array src.</returns>
        public static bool[] GetBitsForActivationKey(bool[] src, int offsetBits, int lengthBits)
        {
            if (src == null || src.Length < offsetBits + lengthBits || offsetBits < 0 || lengthBits < 1)
            {
                return new bool[0];
            }

            bool[] toRet = new bool[lengthBits];

            System.Buffer.BlockCopy(src, offsetBits, toRet, 0, lengthBits);

            return toRet;
        }
        /// <summary>
        /// Liefert ein Array mit den angeforderten  
        /// Bits aus dem übergebenen Array src.
        /// </summary>
        /// <param name="src">Die zu befüllenden Bits - dürfen nicht null sein. Muss ein Array sein, was aus
        /// den Ergebnissen von <see cref="GetBitsForActivationKey(byte[], int)"/> stammt,
        /// da bei einem existierenden Offset-Wert das extrahieren der Bits schief geht!</param>
        /// <param name="offsetBits">Offset in die Source-Bits!</param>
        /// <param name="lengthBits">Länge der Bits, die kopiert werden sollen - muss > 0 sein!</param>
        /// <returns>Liefert ein Array mit den angeforderten 
        ///Bits aus dem übergebenen Array src.</returns>
        public static byte[] GetBytesForActivationKey(bool[] src, int offsetBits, int lengthBits)
        {
            if (src == null || src.Length == 0)
            {
                throw new ArgumentNullException("src", "Das auszulesende Array darf nicht null sein!");
            }
            if (src.Length < offsetBits + lengthBits || offsetBits < 0 || lengthBits < 1)
            {
                throw new ArgumentOutOfRangeException("Offset und Länge passen nicht zur Länge des gegebenen bool[]!", new Exception());
            }

            bool[] temp = new bool[lengthBits];

            System.Buffer.BlockCopy(src, offsetBits, temp, 0, lengthBits);

            //gerundete Anzahl an Bytes - nur notwendige Bytes sollten zurückgeliefert werden!
            int bl = lengthBits / 8;
            if (lengthBits % 8 != 0)
            {
                bl++;
            }

            byte[] toRet = new byte[bl];

            BitArray ba = new BitArray(temp);

            ba.CopyTo(toRet, 0);

            return toRet;
        }
        /// <summary>
        /// Gibt die Standard-Hashkodierung zurück
        /// </summary>
        /// <returns>Die Standard-Hashkodierung zurück!</returns>
        public static HashAlgorithm GetHashAlgorithm()
        {
            return new MD5CryptoServiceProvider();
        }

        /// <summary>
        /// Liefert einen int-Wert aus den Bits des übergebenen Bit-Arrays.
        /// </summary>
        /// <param name="src">Das auszulesende Bit-Array.</param>
        /// <param name="offset">Der Offset, von welchem aus die Bits aus src ausgelesen werden sollen!</param>
        /// <param name="length">Die Anzahl von Bits, welche ausgelesen werden sollen.</param>
        /// <returns>Liefert int ohne Vorzeichen aus den übergebenen Bytes!</returns>
        /// <exception cref="ArgumentNullException">Wenn das src-Array null ist</exception>
        /// <exception cref="ArgumentOutOfRangeException">Wenn die Offset- und Längenangaben so unzulässig sind, dass Bits außerhalb des übergebenen Arrays angefordert werden.</exception>
        public static int GetIntForActivationKey(bool[] src, int offset, int length)
        {
            if (src == null || src.Length == 0)
            {
                throw new ArgumentNullException("src", "src muss befüllt sein!");
            }

            if (src.Length < offset + length || offset < 0 || length < 1)
            {
                throw new ArgumentOutOfRangeException("Die Offset- und Längenwerte liegen in einem unzulässigen Bereich!", new Exception());
            }

            bool[] temp = new bool[length];

            System.Buffer.BlockCopy(src, offset, temp, 0, length);

            int[] toRet = new int[1];

            BitArray ba = new BitArray(temp);

            ba.CopyTo(toRet, 0);

            return toRet[0];
        }

        /// <summary>
        /// Konvertiert einen Ascii-String in ein byte-Array.
        /// </summary>
        /// <param name="s">Erlaubte Zeichen: Alle Buchstaben von <code>A</code> bis <code>V</code> sowie 
        /// die Zeichen <code>0</code> bis <code>9</code>.</param>
        /// <returns>Ein byte-Array mit den ausgelesen bits</returns>
        /// <exception cref="ArgumentNullException">Wenn der übergebene String <code>null</code> oder leer ist.</exception>
        public static byte[] StringToByte(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                throw new ArgumentNullException("s", "Der Parameter s für Toolkit.StringToByte darf nicht leer sein!");
            }

            BitArray temp = new BitArray(s.Length * 5);

            int cnt = 0;
            foreach (char curChar in s.ToUpper())
            {
                if (curChar > 'V' && curChar <= 'Z')
                {
                    throw new ArgumentOutOfRangeException("s", s, "Der übergebene Parameter enthält ein oder mehrere ungültige Zeichen!");
                }

                int cIdx;

                if (curChar >= 'A' && curChar <= 'V')
                {
                    cIdx = curChar - 55;
                }
                else
                {
                    cIdx = Convert.ToInt32(curChar) - 48;
                }

                BitArray ba = new BitArray(new int[] { cIdx });

                temp[cnt + 0] = ba[0];
                temp[cnt + 1] = ba[1];
                temp[cnt + 2] = ba[2];
                temp[cnt + 3] = ba[3];
                temp[cnt + 4] = ba[4];

                cnt = cnt + 5;
            }

            //ByteArray erstellen!
            BitArray ba2 = new BitArray((temp.Count / 8) * 8);
            for (int i = 0; i < ba2.Length; i++)
            {
                ba2[i] = temp[i];
            }

            byte[] ret = new byte[ba2.Count / 8];
            ba2.CopyTo(ret, 0);



            return ret;
        }
        /// <summary>
        /// Setzt nach jeden fünf Zeichen des übergebenen Strings das
        /// Separierungszeichen '-'. In der formatierten Ausgabe ist der
        /// Separator also direkt vor jedem fünften Zeichen!
        ///<para>
        /// Wenn als Parameter ein schon separierter String übergeben wird
        /// (der String enthält bereits das Trennzeichen), so wird er
        /// unverändert zurückgeliefert.
        /// </para>
        /// </summary>
        /// <param name="strWithoutSplitChar">Der unsepatierte String</param>
        /// <returns>Der unterteilte String, welcher mit '-' separiert ist (Info: Jedes fünfte Zeichen wird mit '-' startend beim ersten 
        /// Zeichen <paramref name="strWithoutSplitChar"/> beschrieben!</returns>
        public static string ToSeparatedString(string strWithoutSplitChar)
        {
            return ToSeparatedString(strWithoutSplitChar, '-');
        }
        /// <summary>
        /// Setzt nach jeden fünf Zeichen des übergebenen Strings das
        /// übergebene Trennzeichen splitChar. In der formatierten Ausgabe ist der
        /// Separator also direkt vor jedem fünften Zeichen!
        /// <para>
        /// Wenn als Parameter ein schon separierter String übergeben wird
        /// (der String enthält bereits das Trennzeichen), so wird er
        /// unverändert zurückgeliefert.
        /// </para>
        /// </summary>
        /// <param name="strWithoutSplitChar">Der unseparierte String</param>
        /// <param name="splitChar">Das zu verwendende Trennzeichen nach jedem vollen Fünfer-Block!</param>
        /// <returns>Der unterteilte String, welcher mit splitChar separiert ist (Info: Jedes fünfte Zeichen wird mit splitChar startend beim ersten 
        /// Zeichen <paramref name="strWithoutSplitChar"/> beschrieben!!</returns>
        public static string ToSeparatedString(string strWithoutSplitChar, char splitChar)
        {
            if (String.IsNullOrEmpty(strWithoutSplitChar) || Char.IsWhiteSpace(splitChar))
            {
                return string.Empty;
            }
            if (strWithoutSplitChar.Contains(splitChar))
            {
                return strWithoutSplitChar;
            }

            List<string> li = new List<string>(strWithoutSplitChar.Length / 5 + 1);

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < strWithoutSplitChar.Length; i = i + 5)
            {
                int count = 5;//default-Wert
                if (i + 5 > strWithoutSplitChar.Length)
                {
                    count = strWithoutSplitChar.Length - i;
                }

                li.Add(strWithoutSplitChar.Substring(i, count));
            }

            foreach (string cur5String in li)
            {
                //neuer Wert
                builder.Append(cur5String);
                builder.Append(splitChar);
            }


            string ret = builder.ToString().Trim();

            return ret.Remove(ret.Length - 1);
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
    }
}
