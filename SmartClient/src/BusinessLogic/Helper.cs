using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SYSAVIA.Shared.Core.BusinessLogic;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// REST access to the plant server, the data of the current login, and the formatting, parsing and kiln rules the
    /// pages and managers share.
    /// </summary>
    public static class Helper
    {
        #region public

        #region Trends

        /// <summary>
        /// Every trend id the app asks the server for: 1 to 61. The server answers attributes only for the ids it
        /// knows; the defaults of SettingsManager take from this list (graphic: all but 24 to 56, table: 1 and 7).
        /// </summary>
        public static List<int> GetAllTrendIds()
        {
            return Enumerable.Range(FIRST_TREND_ID, LAST_TREND_ID - FIRST_TREND_ID + 1).ToList();
        }

        /// <summary>
        /// Reads caption, colour and value divisor of a trend from its attributes. A trend without attributes gets its
        /// id as caption, an automatic colour and the divisor 1.
        /// </summary>
        /// <param name="trendAttributes">Attributes of the trends, as the trend manager returned them.</param>
        /// <param name="trendId">Id of the trend.</param>
        /// <param name="caption">Receives the caption (name with unit).</param>
        /// <param name="color">Receives the line colour.</param>
        /// <param name="valueDivisor">Receives the divisor of the raw trend values.</param>
        public static void GetTrendAttributes(IEnumerable<TrendAttribute> trendAttributes, int trendId, out string caption, out OxyPlot.OxyColor color, out int valueDivisor)
        {
            var attribute = trendAttributes?.FirstOrDefault(att => att.Id == trendId);
            if (attribute == null)
            {
                caption = trendId.ToString(CultureInfo.InvariantCulture);
                color = OxyPlot.OxyColors.Automatic;
                valueDivisor = 1;
                return;
            }

            caption = VarToStr(attribute.Name);
            getArgb(attribute.TrendColor, out var a, out var r, out var g, out var b);
            color = OxyPlot.OxyColor.FromArgb(a, r, g, b);
            valueDivisor = attribute.ValueDivisor;
        }

        /// <summary>
        /// Colour of a trend. The server sends it as an ARGB integer; a value without alpha is an opaque RGB colour.
        /// </summary>
        /// <param name="trendColor">Colour as the server sends it.</param>
        public static Xamarin.Forms.Color GetTrendColor(int trendColor)
        {
            getArgb(trendColor, out var a, out var r, out var g, out var b);
            return Xamarin.Forms.Color.FromRgba(r, g, b, a);
        }

        #endregion

        #region Login data

        /// <summary>
        /// Password of the .p12 client certificate that CertManager imports.
        /// </summary>
        public const string CertPass = "SmartClient";

        /// <summary>
        /// Device of the app, from Xamarin.Forms' runtime platform.
        /// </summary>
        public static CurrentDevice CurrentDevice
        {
            get
            {
                switch (Xamarin.Forms.Device.RuntimePlatform)
                {
                    case Xamarin.Forms.Device.Android:
                        return CurrentDevice.Android;
                    case Xamarin.Forms.Device.iOS:
                        return CurrentDevice.iOS;
                    default:
                        return CurrentDevice.Other;
                }
            }
        }

        /// <summary>
        /// Device id of the current login.
        /// </summary>
        public static string DeviceId { get; private set; }

        /// <summary>
        /// Password of the current login.
        /// </summary>
        public static string Password { get; private set; }

        /// <summary>
        /// Push service the platform is set up for; None until the platform sets it.
        /// </summary>
        public static PushService PushService { get; set; }

        /// <summary>
        /// Plant server of the current login, as the user typed it.
        /// </summary>
        public static string Server { get; private set; }

        /// <summary>
        /// Key of server and user of the current login (empty before the first login); the managers' caches are valid
        /// only while it stays the same.
        /// </summary>
        public static string ServerKey { get; private set; } = string.Empty;

        /// <summary>
        /// User name of the current login.
        /// </summary>
        public static string UserName { get; private set; }

        /// <summary>
        /// Logs in: opens a session with the given data, which checks them and loads the customer's texts, and keeps
        /// them as the current login. The session opened here is returned at once; SessionManager.SessionId opens the
        /// working session with the kept data when it is first needed.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="server">Plant server, as the user typed it.</param>
        /// <param name="deviceId">Unique device id.</param>
        /// <exception cref="Exception">The server refused the login.</exception>
        public static void Login(string userName, string password, string server, string deviceId)
        {
            var sessionManager = ManagerFactory.Instance.SessionManager;
            var sessionId = sessionManager.OpenSession(userName, password, server, deviceId);
            if (string.IsNullOrEmpty(sessionId))
                throw new Exception($"The server '{server}' refused the login of user '{userName}'.");

            UserName = userName;
            Password = password;
            Server = server;
            DeviceId = deviceId;
            ServerKey = getBaseAddress(server).ToLowerInvariant() + "|" + userName;

            sessionManager.CloseSession(sessionId, server);
        }

        #endregion

        #region REST

        /// <summary>
        /// Sends a DELETE request to the plant server.
        /// </summary>
        /// <param name="route">Route below the server's address, or an absolute http(s) URL.</param>
        /// <param name="body">JSON body or null.</param>
        /// <param name="server">Server to use instead of the current one, or null.</param>
        /// <param name="timeout">Timeout in seconds, or null for SettingsManager's connection timeout.</param>
        /// <param name="retryIfNeccessary">Whether a failed request is sent once more.</param>
        /// <param name="ignoreErrors">Whether a failure gives null instead of an exception.</param>
        /// <returns>The server's answer; null when the server has nothing under the route (404).</returns>
        public static string FireRESTWebAccessDELETE(string route, string body, string server = null, int? timeout = null, bool retryIfNeccessary = false, bool ignoreErrors = false)
        {
            return fireRESTWebAccess("DELETE", route, body, server, timeout, retryIfNeccessary, ignoreErrors);
        }

        /// <summary>
        /// Sends a GET request to the plant server.
        /// </summary>
        /// <param name="route">Route below the server's address, or an absolute http(s) URL.</param>
        /// <param name="server">Server to use instead of the current one, or null.</param>
        /// <param name="timeout">Timeout in seconds, or null for SettingsManager's connection timeout.</param>
        /// <param name="retryIfNeccessary">Whether a failed request is sent once more.</param>
        /// <returns>The server's answer (JSON); null when the server has nothing under the route (404).</returns>
        /// <exception cref="WebException">No connection, a timeout, or an error status (with the server's message).</exception>
        public static string FireRESTWebAccessGET(string route, string server = null, int? timeout = null, bool retryIfNeccessary = false)
        {
            return fireRESTWebAccess("GET", route, null, server, timeout, retryIfNeccessary, false);
        }

        /// <summary>
        /// Sends a PUT request with a JSON body to the plant server.
        /// </summary>
        /// <param name="route">Route below the server's address, or an absolute http(s) URL.</param>
        /// <param name="body">JSON body.</param>
        /// <param name="server">Server to use instead of the current one, or null.</param>
        /// <param name="timeout">Timeout in seconds, or null for SettingsManager's connection timeout.</param>
        /// <param name="retryIfNeccessary">Whether a failed request is sent once more.</param>
        /// <returns>The server's answer (JSON); null when the server has nothing under the route (404).</returns>
        /// <exception cref="WebException">No connection, a timeout, or an error status (with the server's message).</exception>
        public static string FireRESTWebAccessPUT(string route, string body, string server = null, int? timeout = null, bool retryIfNeccessary = false)
        {
            return fireRESTWebAccess("PUT", route, body, server, timeout, retryIfNeccessary, false);
        }

        #endregion

        #region Formatting and parsing

        /// <summary>
        /// Runs an action for each element.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>
        /// Formats a date with time (current culture), with or without seconds.
        /// </summary>
        public static string FormatDateTime(DateTime dateTime, bool withSeconds = false)
        {
            return withSeconds ? MBConversion.FormatDateTimeWithSeconds(dateTime) : MBConversion.FormatDateTimeMB(dateTime);
        }

        /// <summary>
        /// Formats a duration as days, hours and minutes, e.g. "6d 1h 12min" (rounded to the minute).
        /// </summary>
        public static string FormatDryingTime(TimeSpan dryingTime)
        {
            var minutes = (long)Math.Round(Math.Abs(dryingTime.TotalMinutes), MidpointRounding.AwayFromZero);
            var text = string.Format(CultureInfo.CurrentCulture, "{0}d {1}h {2}min", minutes / (24 * 60), minutes / 60 % 24, minutes % 60);
            return dryingTime < TimeSpan.Zero ? "-" + text : text;
        }

        /// <summary>
        /// Formats a number with one decimal place.
        /// </summary>
        public static string FormatNumber(double value)
        {
            return FormatNumber(value, 1);
        }

        /// <summary>
        /// Formats a number with group separators and exactly <paramref name="decimalPlaces"/> decimal places (current
        /// culture).
        /// </summary>
        public static string FormatNumber(double value, int decimalPlaces)
        {
            return MBConversion.FormatNumber(value, decimalPlaces);
        }

        /// <summary>
        /// Formats a number as <see cref="FormatNumber(double, int)"/>; null gives an empty string.
        /// </summary>
        public static string FormatNumber(this double? value, int decimalPlaces)
        {
            return MBConversion.FormatNumber(value, decimalPlaces);
        }

        /// <summary>
        /// Formats a number of hours with one decimal place and the unit, e.g. "145.2 h".
        /// </summary>
        public static string FormatProcessHours(double hours)
        {
            return FormatNumber(hours, 1) + " h";
        }

        /// <summary>
        /// Text of a language item in the current language; <see cref="ModifyColonType.Colon"/> makes it end with a
        /// colon.
        /// </summary>
        public static string GetLangText(this LanguageItem item, ModifyColonType colonType = ModifyColonType.NoChange)
        {
            var text = VarToStr(LanguageProvider.Instance.GetText(item));
            if (colonType == ModifyColonType.Colon)
            {
                text = text.TrimEnd();
                if (!text.EndsWith(":", StringComparison.Ordinal))
                    text += ":";
            }
            return text;
        }

        /// <summary>
        /// MD5 hash of the UTF-8 bytes of a text, as 32 lower-case hex digits.
        /// </summary>
        public static string GetMD5Hash(this string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// A number as text for editing: exactly <paramref name="decimalPlaces"/> decimal places, no group separators
        /// (current culture).
        /// </summary>
        public static string GetNumericText(double value, int decimalPlaces)
        {
            return value.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads a number typed by the user (current culture, else invariant), rounded to
        /// <paramref name="decimalPlaces"/> decimal places.
        /// </summary>
        /// <returns>The number, or null when the text is blank or no finite number.</returns>
        public static double? GetNumericValueFromText(string text, int decimalPlaces)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value) &&
                !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return null;

            if (double.IsNaN(value) || double.IsInfinity(value))
                return null;

            return Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// C# source text of a value, for the generators of demo code: a literal, or the expression that builds it.
        /// </summary>
        /// <exception cref="NotSupportedException">Values of other types.</exception>
        public static string GetSourceCode(this object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string s:
                    // A JSON string is a valid C# string literal.
                    return JsonConvert.ToString(s);
                case bool b:
                    return b ? "true" : "false";
                case double d:
                    return d.ToString("R", CultureInfo.InvariantCulture);
                case DateTime dt:
                    return string.Format(CultureInfo.InvariantCulture, "new DateTime({0}, {1}, {2}, {3}, {4}, {5}, {6}, DateTimeKind.{7})",
                                         dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond, dt.Kind);
                case int _:
                case ushort _:
                    return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
                default:
                    throw new NotSupportedException("No source code for values of type " + value.GetType().Name + ".");
            }
        }

        /// <summary>
        /// Whether the device's language is German.
        /// </summary>
        public static bool SystemLanguageIsDE()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads a whole number typed by the user (current culture) and checks its range.
        /// </summary>
        /// <returns>Whether the text is a whole number from <paramref name="min"/> to <paramref name="max"/>.</returns>
        public static bool TryVarToInt(string text, out int value, int min, int max)
        {
            return int.TryParse(VarToStr(text).Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value) && value >= min && value <= max;
        }

        /// <summary>
        /// Converts a value to int; null and what is no number give 0 (see MBConversion.VarToInt).
        /// </summary>
        public static int VarToInt(object value)
        {
            return MBConversion.VarToInt(value);
        }

        /// <summary>
        /// Converts a value to string; null gives an empty string (see MBConversion.VarToStr).
        /// </summary>
        public static string VarToStr(this object value)
        {
            return MBConversion.VarToStr(value);
        }

        #endregion

        #region Kiln states

        /// <summary>
        /// The state changes a kiln in the given status may make (none for null).
        /// </summary>
        public static List<KilnStatusChange> GetPossibleStatusChanges(KilnStatusInfo kilnStatusInfo)
        {
            var nextStates = new List<KilnStateChangeRequest>();
            switch (kilnStatusInfo?.StatusMainNetPC)
            {
                // Running: stop it, or move to another phase.
                case clsEnumsDryingStatusMainNetPC.StartedNew:
                case clsEnumsDryingStatusMainNetPC.StartedContinue:
                case clsEnumsDryingStatusMainNetPC.Waiting:
                case clsEnumsDryingStatusMainNetPC.DeAcidification:
                case clsEnumsDryingStatusMainNetPC.Steaming:
                    nextStates.AddRange(new[] { KilnStateChangeRequest.StopBreak, KilnStateChangeRequest.StopFinish, KilnStateChangeRequest.StartContinueAt });
                    break;

                // Interrupted: go on, start anew, finish, or test.
                case clsEnumsDryingStatusMainNetPC.StoppedBreak:
                case clsEnumsDryingStatusMainNetPC.StoppedSoftware:
                case clsEnumsDryingStatusMainNetPC.StoppedDigInput:
                case clsEnumsDryingStatusMainNetPC.StoppedWithFailure:
                    nextStates.AddRange(new[] { KilnStateChangeRequest.StartContinue, KilnStateChangeRequest.StartContinueAt, KilnStateChangeRequest.StartNew, KilnStateChangeRequest.StopFinish, KilnStateChangeRequest.FunctionTestStart });
                    break;

                // Finished: start anew, test, or unload.
                case clsEnumsDryingStatusMainNetPC.None:
                case clsEnumsDryingStatusMainNetPC.StoppedFinish:
                    nextStates.AddRange(new[] { KilnStateChangeRequest.StartNew, KilnStateChangeRequest.FunctionTestStart, KilnStateChangeRequest.LogisticKilnDoingEmpty, KilnStateChangeRequest.LogisticKilnEmpty });
                    break;

                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty:
                    nextStates.Add(KilnStateChangeRequest.LogisticKilnEmpty);
                    break;

                case clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty:
                    nextStates.AddRange(new[] { KilnStateChangeRequest.LogisticKilnDoingFill, KilnStateChangeRequest.LogisticKilnFill, KilnStateChangeRequest.FunctionTestStart });
                    break;

                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill:
                    nextStates.Add(KilnStateChangeRequest.LogisticKilnFill);
                    break;

                case clsEnumsDryingStatusMainNetPC.LogisticKilnFill:
                    nextStates.AddRange(new[] { KilnStateChangeRequest.StartNew, KilnStateChangeRequest.FunctionTestStart });
                    break;

                case clsEnumsDryingStatusMainNetPC.FunctionTest:
                    nextStates.Add(KilnStateChangeRequest.FunctionTestStop);
                    break;
            }

            return nextStates.Select(nextState => new KilnStatusChange(nextState)).ToList();
        }

        /// <summary>
        /// Text of a kiln status.
        /// </summary>
        public static string GetTextToDryingStatusMainNetPC(clsEnumsDryingStatusMainNetPC status)
        {
            switch (status)
            {
                case clsEnumsDryingStatusMainNetPC.None:
                    return GetLangText(LanguageItems.Global.KilnStates.NoStatus);
                case clsEnumsDryingStatusMainNetPC.StartedNew:
                    return GetLangText(LanguageItems.Global.KilnStates.StartedNew);
                case clsEnumsDryingStatusMainNetPC.StartedContinue:
                    return GetLangText(LanguageItems.Global.KilnStates.StartedContinue);
                case clsEnumsDryingStatusMainNetPC.Waiting:
                    return GetLangText(LanguageItems.Global.KilnStates.Waiting);
                case clsEnumsDryingStatusMainNetPC.DeAcidification:
                    return GetLangText(LanguageItems.Global.KilnStates.DeAcidification);
                case clsEnumsDryingStatusMainNetPC.Steaming:
                    return GetLangText(LanguageItems.Global.KilnStates.Steaming);
                case clsEnumsDryingStatusMainNetPC.StoppedBreak:
                    return GetLangText(LanguageItems.Global.KilnStates.StoppedBreak);
                case clsEnumsDryingStatusMainNetPC.StoppedSoftware:
                    return GetLangText(LanguageItems.Global.KilnStates.StoppedSoftware);
                case clsEnumsDryingStatusMainNetPC.StoppedDigInput:
                    return GetLangText(LanguageItems.Global.KilnStates.StoppedDigInput);
                case clsEnumsDryingStatusMainNetPC.StoppedWithFailure:
                    return GetLangText(LanguageItems.Global.KilnStates.StoppedWithFailure);
                case clsEnumsDryingStatusMainNetPC.StoppedFinish:
                    return GetLangText(LanguageItems.Global.KilnStates.StoppedFinish);
                case clsEnumsDryingStatusMainNetPC.FunctionTest:
                    return GetLangText(LanguageItems.KilnStatusScreen.Functiontest);
                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty:
                    return GetLangText(LanguageItems.Global.KilnStates.LogisticKilnDoingEmpty);
                case clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty:
                    return GetLangText(LanguageItems.Global.KilnStates.LogisticKilnEmpty);
                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill:
                    return GetLangText(LanguageItems.Global.KilnStates.LogisticKilnDoingFill);
                case clsEnumsDryingStatusMainNetPC.LogisticKilnFill:
                    return GetLangText(LanguageItems.Global.KilnStates.LogisticKilnFill);
                default:
                    return status.ToString();
            }
        }

        /// <summary>
        /// Text of a state change, as the list of next states shows it.
        /// </summary>
        public static string GetTextToStateChange(KilnStateChangeRequest stateChange)
        {
            switch (stateChange)
            {
                case KilnStateChangeRequest.StartNew:
                    return GetLangText(LanguageItems.Global.NextKilnStates.StartNew);
                case KilnStateChangeRequest.StartContinue:
                    return GetLangText(LanguageItems.Global.NextKilnStates.StartContinue);
                case KilnStateChangeRequest.StartContinueAt:
                    return GetLangText(LanguageItems.Global.NextKilnStates.ContinueAtPhase).Replace("&", "");
                case KilnStateChangeRequest.StopBreak:
                    return GetLangText(LanguageItems.Global.NextKilnStates.StopBreak);
                case KilnStateChangeRequest.StopFinish:
                    return GetLangText(LanguageItems.Global.NextKilnStates.StopFinish);
                case KilnStateChangeRequest.FunctionTestStart:
                    return GetLangText(LanguageItems.Global.NextKilnStates.FunctionTestStart);
                case KilnStateChangeRequest.FunctionTestStop:
                    return GetLangText(LanguageItems.Global.NextKilnStates.FunctionTestStop);
                case KilnStateChangeRequest.LogisticKilnDoingEmpty:
                    return GetLangText(LanguageItems.Global.NextKilnStates.LogisticKilnDoingEmpty);
                case KilnStateChangeRequest.LogisticKilnEmpty:
                    return GetLangText(LanguageItems.Global.NextKilnStates.LogisticKilnEmpty);
                case KilnStateChangeRequest.LogisticKilnDoingFill:
                    return GetLangText(LanguageItems.Global.NextKilnStates.LogisticKilnDoingFill);
                case KilnStateChangeRequest.LogisticKilnFill:
                    return GetLangText(LanguageItems.Global.NextKilnStates.LogisticKilnFill);
                default:
                    return stateChange.ToString();
            }
        }

        #endregion

        #region App

        /// <summary>
        /// Time the app's assembly was built (its file time), or null where the file cannot be read.
        /// </summary>
        public static DateTime? GetAppBuildTime()
        {
            var location = typeof(Helper).Assembly.Location;
            if (string.IsNullOrEmpty(location) || !File.Exists(location))
                return null;
            return File.GetLastWriteTime(location);
        }

        /// <summary>
        /// Copyright of the app's assembly (empty when it has none).
        /// </summary>
        public static string GetAppCopyright()
        {
            return VarToStr(typeof(Helper).Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright);
        }

        /// <summary>
        /// Title of the app.
        /// </summary>
        public static string GetAppTitle()
        {
            return APP_TITLE;
        }

        /// <summary>
        /// Version of the app.
        /// </summary>
        public static string GetAppVersion()
        {
            return AssemblyInfoGlobal.VERSION;
        }

        /// <summary>
        /// Path of a database file in the app's personal folder.
        /// </summary>
        public static string GetPersonalFolderFile(Database database)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), database + ".db3");
        }

        /// <summary>
        /// Writes a debug entry to the app log.
        /// </summary>
        public static void LogDebug(string text)
        {
            SettingsManager.Instance.LogNow(LogEntryType.Debug, text);
        }

        /// <summary>
        /// Blocks the calling thread for the given time.
        /// </summary>
        public static void Sleep(TimeSpan timeSpan)
        {
            Thread.Sleep(timeSpan);
        }

        #endregion

        #endregion

        #region private

        private const string APP_TITLE = "SmartClient";

        private const int FIRST_TREND_ID = 1;

        private const int LAST_TREND_ID = 61;

        /// <summary>
        /// The server's address with scheme (https:// when the user typed none) and without trailing slash.
        /// </summary>
        private static string getBaseAddress(string server)
        {
            var address = VarToStr(server).Trim();
            if (address.IndexOf("://", StringComparison.Ordinal) < 0)
                address = "https://" + address;
            return address.TrimEnd('/');
        }

        /// <summary>
        /// Splits an ARGB integer; no alpha means opaque.
        /// </summary>
        private static void getArgb(int argb, out byte a, out byte r, out byte g, out byte b)
        {
            a = (byte)(argb >> 24);
            if (a == 0)
                a = 255;
            r = (byte)(argb >> 16);
            g = (byte)(argb >> 8);
            b = (byte)argb;
        }

        /// <summary>
        /// The text of an error answer: a JSON string is unwrapped, anything else taken as it is.
        /// </summary>
        private static string getServerMessage(string responseText)
        {
            var message = VarToStr(responseText).Trim();
            if (message.StartsWith("\"", StringComparison.Ordinal))
            {
                try
                {
                    message = VarToStr(JsonConvert.DeserializeObject<string>(message)).Trim();
                }
                catch (JsonException)
                {
                }
            }
            return message;
        }

        private static string getUrl(string route, string server)
        {
            if (route.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || route.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return route;
            return getBaseAddress(string.IsNullOrWhiteSpace(server) ? Server : server) + "/" + route;
        }

        private static string fireRESTWebAccess(string method, string route, string body, string server, int? timeout, bool retryIfNeccessary, bool ignoreErrors)
        {
            var url = getUrl(route, server);
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return sendRequest(method, url, body, timeout ?? SettingsManager.Instance.ConnectionTimeout);
                }
                catch (WebException) when (retryIfNeccessary && attempt == 1)
                {
                    // Sent once more.
                }
                catch (Exception) when (ignoreErrors)
                {
                    return null;
                }
            }
        }

        private static string readText(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Sends one request with the client certificate (if there is one) and reads the answer. 404 gives null; any
        /// other error status a WebException with the server's message.
        /// </summary>
        private static string sendRequest(string method, string url, string body, int timeoutSeconds)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            if (timeoutSeconds > 0)
            {
                request.Timeout = timeoutSeconds * 1000;
                request.ReadWriteTimeout = timeoutSeconds * 1000;
            }

            var clientCertificate = CertManager.Instance.ClientCertificate;
            if (clientCertificate != null)
                request.ClientCertificates.Add(clientCertificate);

            if (body != null)
            {
                var content = new UTF8Encoding(false).GetBytes(body);
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = content.Length;
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }
            }

            try
            {
                using (var response = request.GetResponse())
                {
                    return readText(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                using (errorResponse)
                {
                    if (errorResponse.StatusCode == HttpStatusCode.NotFound)
                        return null;

                    var message = getServerMessage(readText(errorResponse));
                    throw new WebException(string.IsNullOrEmpty(message) ? ex.Message : message, ex, WebExceptionStatus.ProtocolError, null);
                }
            }
        }

        #endregion
    }
}
