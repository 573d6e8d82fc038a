using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace SYSAVIA.Shared.Core.BusinessLogic
{
    /// <summary>
    /// MB_Conversion is a library that supports type-safe casting from System.Object to all standard
    /// .NET types.
    /// </summary>
    public static class MBConversion

    {
        #region Public Methods 

        /// <summary>
        /// Convert boolean? to object to convert nulls to DBNull.Value and booleans to their corresponding value
        /// </summary>
        /// <param name="b">Bool value</param>
        /// <returns>Object value for ADO.NET</returns>
        public static object BoolToDBBool(bool? b)
        {
            // A null bool becomes DBNull.Value, so ADO.NET stores it as SQL NULL.
            if (b != null)
            {
                return (bool)b;
            }

            return DBNull.Value;
        }

        /// <summary>
        /// Konvertiert byte[] in XDocument
        /// </summary>
        /// <param name="content">byte array</param>
        /// <returns></returns>
        public static XDocument ByteArrayToXDocument(byte[] content)
        {
            // StreamReader detects a byte order mark and otherwise reads the bytes as UTF-8.
            using (var contentStream = new MemoryStream(content))
            using (TextReader textReader = new StreamReader(contentStream))
            {
                return XDocument.Load(textReader);
            }
        }

        /// <summary>
        /// Converts DateTime? to DBValue.
        /// </summary>
        /// <param name="value">DateTime value.</param>
        /// <returns></returns>
        public static object DateToDBDate(DateTime? value)
        {
            // DateTime.MinValue is treated like null, so it is never written to the database as a
            // real date.
            if (value == null || value.Value == DateTime.MinValue)
            {
                return DBNull.Value;
            }

            return value;
        }

        /// <summary>
        /// Converts DateTime to DBValue if value is no minimum date value.
        /// </summary>
        /// <param name="value">DateTime value.</param>
        /// <returns></returns>
        public static object DateToDBDate(DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return DBNull.Value;
            }

            return value;
        }

        /// <summary>
        /// Convert object to bool? to convert nulls and format errors as null
        /// </summary>
        /// <param name="value">Object value.</param>
        /// <returns>Bool value</returns>
        public static bool? DBBoolToBool(object value)
        {
            // A value that is not null but cannot be read as a bool gives false from VarToBool,
            // not null.
            if (value == null || value.Equals(DBNull.Value))
            {
                return null;
            }

            return VarToBool(value);
        }

        /// <summary>
        /// Convert object to DateTime? to convert null-values and format errors.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>DateTime value</returns>
        public static DateTime? DBDateToDate(object value)
        {
            if (value == null || value.Equals(DBNull.Value))
            {
                return null;
            }

            // A direct conversion is tried first. Only an InvalidCastException leads to a second
            // try through the string form. Any other failure gives null.
            try
            {
                return Convert.ToDateTime(value);
            }
            catch (InvalidCastException)
            {
                try
                {
                    return Convert.ToDateTime(value.ToString());
                }
                catch
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Convert object to Int? to convert DBNulls and format errors
        /// </summary>
        /// <param name="dbValue">La valeur de la base de données.</param>
        /// <returns>Int value</returns>
        public static int? DBIntToInt(object dbValue)
        {
            if (dbValue == null || dbValue.Equals(DBNull.Value))
            {
                return null;
            }

            // Unparseable values come back as 0, not null. Only null and DBNull give null.
            return VarToInt(dbValue);
        }

        /// <summary>
        /// Converts a value to a string.
        /// </summary>
        ///
        /// <param name="value"></param>
        ///
        /// <returns>Value as string</returns>
        public static string DBStrToStr(object value)
        {
            if (value == null || value.Equals(DBNull.Value))
            {
                return null;
            }

            return VarToStr(value);
        }

        /// <summary>
        /// Convert float? to object to convert nulls to DBNull.Value and floats to their corresponding value
        /// </summary>
        /// <param name="value">Float value</param>
        /// <returns>Object value for ADO.NET</returns>
        public static object FloatToDBFloat(float? value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }

            return value.Value;
        }

        /// <summary>
        /// Formats a nullable DateTime value to date and time.
        /// </summary>
        ///
        /// <param name="dateToFormat">The date to format. Can be null.</param>
        ///
        /// <returns>Date as string (date and time) or string.Empty when <paramref name="dateToFormat"/> is null.</returns>
        public static string FormatDateTimeMB(DateTime? dateToFormat)
        {
            if (dateToFormat != null)
            {
                // Uses the short date and time patterns of the current culture, so the text varies
                // by machine.
                return dateToFormat.Value.ToShortDateString() + " " + dateToFormat.Value.ToShortTimeString();
            }

            return string.Empty;
        }

        public static string FormatDateTimeWithSeconds(DateTime? dateToFormat)
        {
            if (dateToFormat != null)
            {
                // The time part is always 24-hour with seconds, while the date still follows the
                // current culture.
                return dateToFormat.Value.ToShortDateString() + " " + dateToFormat.Value.ToString("HH:mm:ss");
            }

            return string.Empty;
        }

        /// <summary>
        /// Formats a double value (number) according input parameters.
        /// </summary>
        ///
        /// <param name="value">Value for formatting. Can be null.</param>
        /// <param name="decimalPlaces">Gives exact decimalPlaces. Must be greater than 0.</param>
        /// <param name="withRound">Determines whether values should be rounded.</param>
        ///
        /// <returns>Formatted double value or string.Empty parameter <paramref name="value"/> is null.</returns>
        public static string FormatNumber(double? value, int decimalPlaces, bool withRound = false)
        {
            // Builds a format with group separators and exactly decimalPlaces digits after the
            // point. For example, 1234.5 with 2 places gives "1,234.50" in an English culture.
            // When decimalPlaces is 0 or less, no point is added and the value is shown as a whole
            // number.
            if (value == null)
            {
                return string.Empty;
            }

            string format;

            const string sPointSymbol = ".";
            const string sPointChar = "0";
            const string defaultFormatString = "###,###,###,###,##0";

            format = defaultFormatString;

            for (var i = 0; i < decimalPlaces; i++)
            {
                if (i == 0)
                {
                    format = format + sPointSymbol;
                }

                format = format + sPointChar;
            }

            // Without withRound, ToString still rounds for display, but it uses its own midpoint
            // rule. With withRound, halves are rounded away from zero first, so 2.345 with 2
            // places gives 2.35.
            if (withRound)
            {
                value = Math.Round(value.Value, decimalPlaces, MidpointRounding.AwayFromZero);
            }

            return (value.Value.ToString(format));
        }

        /// <summary>
        /// Permet de recuperer le numero de semaine d'une date
        /// </summary>
        /// <param name="forDate">La date pour laquelle on veut avoir le numero de semaine.</param>
        /// <returns>Le numero de semaine.</returns>
        public static int GetCalendarWeek(DateTime forDate)
        {
            // Mit Rule FirstFourDayWeek vorgesehen
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(forDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Ermittelt die vollständige Versionsnummer.
        /// (z.B. 2.5 => 2.5.0.0)
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static Version GetFullVersion(Version version)
        {
            var numbers = version.ToString().Split('.').ToList();
            var missingCount = 4 - numbers.Count;
            for (var i = 0; i < missingCount; i++)
            {
                numbers.Add("0");
            }

            var fullVersionString = string.Join(".", numbers);

            return new Version(fullVersionString);
        }

        /// <summary>
        /// Convert int? to object to convert nulls to DBNull.Value and integers to their corresponding value
        /// </summary>
        /// <param name="i">int value</param>
        /// <returns>Object value for ADO.NET</returns>
        public static object IntToDBInt(int? i)
        {
            if (i != null)
            {
                return (int)i;
            }

            return DBNull.Value;
        }

        /// <summary>
        /// Convert long? to object to convert nulls to DBNull.Value and long to their corresponding value
        /// </summary>
        /// <param name="value">Long value</param>
        /// <returns>Object value for ADO.NET</returns>
        public static object LongToDBLong(long? value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }

            return value.Value;
        }

        /// <summary>
        /// Konvertiert setup byte[] in zip byte[]
        /// </summary>
        /// <param name="setupContent"></param>
        /// <returns></returns>
        public static byte[] SetupToZip(byte[] setupContent)
        {
            // The setup bytes are stored in a new archive as a single entry named "Setup.xml".
            // zipToSetup looks for exactly this name.
            using (var ms = new System.IO.MemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip directory into ms
                // without closing it. The bytes can only be read after the archive is disposed.
                using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    var entry = archive.CreateEntry("Setup.xml");

                    using (var entryStream = entry.Open())
                    using (var writer = new BinaryWriter(entryStream))
                    {
                        writer.Write(setupContent);
                    }
                }

                ms.Seek(0, SeekOrigin.Begin);

                using (var reader = new BinaryReader(ms))
                {
                    return reader.ReadBytes((int)ms.Length);
                }
            }
        }

        /// <summary>
        /// Konvertiert das Datum in einen SqlServer-konformen Datumsstring, berücksichtigt dabei aber auch Millisekunden, Sekunden und
        /// Minuten.
        /// </summary>
        /// <param name="datetimeValue">Das zu konvertierende Datum</param>
        /// <returns>Den SQL-Script-Teil.</returns>
        public static string SQLDateTimeStringSQLSVR(DateTime datetimeValue)
        {
            // Only the milliseconds are zero-padded, to three digits, as style 121 reads them. For example,
            // 5 March 2024 09:07:03.004 becomes "2024-3-5 9:7:3.004". The value is inlined into SQL text,
            // not passed as a parameter.
            return $"CONVERT (DATETIME, '{datetimeValue.Year}-{datetimeValue.Month}-{datetimeValue.Day} {datetimeValue.Hour}:{datetimeValue.Minute}:{datetimeValue.Second}.{datetimeValue.Millisecond:000}', 121)";
        }

        /// <summary>
        /// Convert string to object to convert empty strings to DBNull.Value and strings to their corresponding value
        /// </summary>
        /// <param name="s">String value</param>
        /// <returns>Object value for ADO.NET</returns>
        public static object StrToDBStr(string s)
        {
            // An empty string is stored as NULL, the same as a null string.
            if (string.IsNullOrEmpty(s))
            {
                return DBNull.Value;
            }

            return s;
        }

        /// <summary>
        /// Konvertiert zip byte[] in setup byte[] (oder den ursprünglichen Inhalt, falls kein Setup enthalten ist).
        /// </summary>
        /// <param name="zipContent"></param>
        /// <returns></returns>
        public static byte[] ZipToSetup(byte[] zipContent)
        {
            // Any content that is not a zip, or a zip without a "Setup.xml" entry, is returned
            // unchanged. This lets stored setups be either zipped or raw.
            try
            {
                var setupContent = zipToSetup(zipContent);
                return setupContent != null ? setupContent : zipContent;
            }
            catch
            {
                return zipContent;
            }
        }

        /// <summary>
        /// Konvertiert zip byte[] in setup byte[] (oder null).
        /// Gibt true bei erfolgreicher Konvertion zurück
        /// </summary>
        /// <param name="zipContent"></param>
        /// <returns></returns>
        public static bool TryZipToSetup(byte[] zipContent, out byte[] setupContent)
        {
            // setupContent is null whenever the method returns false.
            setupContent = null;
            try
            {
                setupContent = zipToSetup(zipContent);
                return (setupContent != null);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Convert object to boolean to convert nulls and format errors to false
        /// </summary>
        /// <param name="value">Bool value as object</param>
        /// <param name="defaultIfNull">defines the default value if value is null or DBNull.
        ///                            <para>(optional, standard value = false)</para></param>
        /// <returns>Boolean value</returns>
        public static bool VarToBool(object value, bool? defaultIfNull = default(bool?))
        {
            // Without a default, null and DBNull give false.
            if (value == null || DBNull.Value.Equals(value))
            {
                return defaultIfNull != null && (bool)defaultIfNull;
            }

            if (value is bool)
            {
                return (bool)value;
            }

            if (value is int)
            {
                // Only positive numbers count as true, so 0 and negative values are false. The
                // same rule applies to numeric strings further down.
                return (int)value > 0;
            }

            // Strings are tried first as "true"/"false" without regard to case, then as integers.
            // Anything else is false.
            var valString = Convert.ToString(value);
            if (bool.TryParse(valString, out var val))
            {
                return val;
            }

            if (int.TryParse(valString, out var intVal))
            {
                if (intVal > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Wandelt einen DbType in Datum um.
        /// </summary>
        /// <param name="value">Der zu wandelnde Wert.</param>
        /// <returns>Datumswert oder DateTime.MinValue bei Fehler/null</returns>
        public static DateTime VarToDate(object value)
        {
            var date = DBDateToDate(value);

            // DateTime.MinValue stands for both null and a failed conversion.
            return (date ?? DateTime.MinValue);
        }

        /// <summary>
        /// Wandelt einen DbType in Datum um.
        /// </summary>
        /// <param name="value">Der zu wandelnde Wert.</param>
        /// <returns>Datumswert, null bei null oder DateTime.MinValue bei Fehler</returns>
        public static DateTime? VarToNullableDateTime(object value)
        {
            if (value == null || DBNull.Value.Equals(value))
            {
                return null;
            }

            // Null and DBNull give null, but a value that cannot be converted gives
            // DateTime.MinValue, not null.
            return VarToDate(value);
        }

        /// <summary>
        /// Converts a value to Guid?.
        /// </summary>
        /// <param name="oValue">Value to convert.</param>
        /// <returns>Null or Guid</returns>
        public static Guid? VarToNullableGuid(object oValue)
        {
            if (oValue == null || DBNull.Value.Equals(oValue))
            {
                return null;
            }

            var sValue = Convert.ToString(oValue);

            if (Guid.TryParse(sValue, out Guid gResult))
            {
                return gResult;
            }

            // A value that is present but not parseable gives Guid.Empty rather than null.
            return Guid.Empty;
        }

        /// <summary>
        /// Converts a number from Datebase in Guid
        /// </summary>
        /// <param name="oValue">Number from Database</param>
        /// <param name="defaultIfNull">defines the value if value is null or DBNull.
        ///                            <para>(optional, standard value = Guid.Empty)</para></param>
        /// <returns>Guid value from database</returns>
        public static Guid VarToGuid(object oValue, Guid? defaultIfNull = default(Guid?))
        {
            if (oValue == null || DBNull.Value.Equals(oValue))
            {
                return defaultIfNull ?? Guid.Empty;
            }

            if (oValue is Guid)
            {
                return (Guid)oValue;
            }

            var sValue = Convert.ToString(oValue);

            if (Guid.TryParse(sValue, out Guid guidValue))
            {
                return guidValue;
            }

            // An unparseable value gives Guid.Empty, even when a different defaultIfNull was
            // supplied.
            return Guid.Empty;
        }

        /// <summary>
        /// Convert database value int to int
        /// </summary>
        /// <param name="oVal">Value to convert.</param>
        /// <returns>Int value</returns>
        public static int VarToInt(object oVal)
        {
            if (oVal == null || DBNull.Value.Equals(oVal))
            {
                return 0;
            }

            if (oVal is int)
            {
                return (int)oVal;
            }

            var valString = Convert.ToString(oVal);

            if (int.TryParse(valString, out var val))
            {
                return val;
            }

            // This is the fallback for values such as doubles or decimals, which Convert.ToInt32
            // rounds to the nearest even number (2.5 becomes 2). Overflow or a failed conversion
            // gives 0.
            try
            {
                return Convert.ToInt32(oVal);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a value to a string.
        /// </summary>
        ///
        /// <param name="value"></param>
        ///
        /// <returns>Value as string</returns>
        public static string VarToStr(object value)
        {
            if (value == null || DBNull.Value.Equals(value))
            {
                return string.Empty;
            }

            if (value is Guid)
            {
                return ((Guid)value).ToString();
            }

            if (value is string)
            {
                return (string)value;
            }

            return Convert.ToString(value);
        }

        /// <summary>
        /// Konvertiert XDocument in byte[]
        /// </summary>
        /// <param name="doc">XDocument</param>
        /// <returns></returns>
        public static byte[] XDocumentToByteArray(XDocument doc)
        {
            using (var contentStream = new MemoryStream())
            using (TextWriter textWriter = new StreamWriter(contentStream))
            {
                // StreamWriter writes UTF-8 without a byte order mark, so the array starts with the
                // XML declaration.
                doc.Save(textWriter);
                textWriter.Flush();
                // ToArray copies the whole buffer no matter where the stream position is.
                contentStream.Seek(0, SeekOrigin.Begin);
                return contentStream.ToArray();
            }
        }

        #endregion

        #region Private Helper

        /// <summary>
        /// Konvertiert zip byte[] in setup byte[] (oder null)
        /// </summary>
        /// <param name="zipContent"></param>
        /// <returns></returns>
        private static byte[] zipToSetup(byte[] zipContent)
        {
            // Throws if zipContent is not a valid archive. The public wrappers catch this.
            using (Stream mem = new MemoryStream(zipContent))
            {
                mem.Seek(0, SeekOrigin.Begin);
                using (var archive = new ZipArchive(mem, ZipArchiveMode.Read))
                {
                    var entry = archive.GetEntry("Setup.xml");
                    if (entry != null)
                    {
                        using (var entryStream = entry.Open())
                        using (var ms = new MemoryStream())
                        {
                            entryStream.CopyTo(ms);
                            return ms.ToArray();
                        }
                    }
                }
            }

            // Reached when the archive has no "Setup.xml" entry.
            return null;
        }

        #endregion
    }
}
