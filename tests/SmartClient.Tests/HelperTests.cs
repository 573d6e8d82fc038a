using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Helper's rules: formatting and parsing, the kiln state transitions, the trend attributes, and the REST calls
    /// against a listener on 127.0.0.1.
    /// </summary>
    public class HelperTests
    {
        #region Formatting and parsing

        [Fact]
        public void NumbersFollowTheCultureAndNullIsEmpty()
        {
            withCulture("de-DE", () =>
            {
                // 1234.56 rounded to one decimal is 1234.6, written with de-DE's '.' thousands
                // separator and ',' decimal mark.
                Assert.Equal("1.234,6", Helper.FormatNumber(1234.56, 1));
                // Without a decimals argument, a whole 12.0 is still shown with one decimal place.
                Assert.Equal("12,0", Helper.FormatNumber(12.0));
                Assert.Equal("57", Helper.FormatNumber(57, 0));
                // Process hours get one decimal and an " h" suffix.
                Assert.Equal("145,2 h", Helper.FormatProcessHours(145.2));
                Assert.Equal("15,5", Helper.GetNumericText(15.5, 1));
            });
            withCulture("en-US", () => Assert.Equal("1,234.56", ((double?)1234.56).FormatNumber(2)));
            // Null formats as the empty string; this runs outside withCulture because no digits
            // are printed.
            Assert.Equal("", ((double?)null).FormatNumber(1));
        }

        [Fact]
        public void DryingTimeShowsDaysHoursAndMinutes()
        {
            // 145.2 h is 6 days (144 h), 1 h and 0.2 h = 12 min; 30 s is shown as 1 min, so the
            // minutes are not simply cut off.
            Assert.Equal("6d 1h 12min", Helper.FormatDryingTime(TimeSpan.FromHours(145.2)));
            Assert.Equal("0d 0h 1min", Helper.FormatDryingTime(TimeSpan.FromSeconds(30)));
            // A negative span gets one leading '-', even when the days are 0, and the parts after
            // it carry no sign.
            Assert.Equal("-0d 2h 0min", Helper.FormatDryingTime(TimeSpan.FromHours(-2)));
        }

        [Fact]
        public void DateTimeWithAndWithoutSeconds()
        {
            var dateTime = new DateTime(2024, 5, 1, 14, 30, 15);
            withCulture("de-DE", () =>
            {
                // Without the flag the seconds are left out; in de-DE the pattern reads dd.MM.yyyy
                // HH:mm.
                Assert.Equal("01.05.2024 14:30", Helper.FormatDateTime(dateTime));
                Assert.Equal("01.05.2024 14:30:15", Helper.FormatDateTime(dateTime, true));
            });
        }

        /// <summary>
        /// Under de-DE, "15,55" parses and rounds to one decimal as 15.6; " 15.5 " is trimmed and
        /// read as 15.5, not as the grouped 155; a non-number and "NaN" both give null.
        /// </summary>
        [Theory]
        [InlineData("15,55", 15.6)]
        [InlineData(" 15.5 ", 15.5)]
        [InlineData("abc", null)]
        [InlineData("NaN", null)]
        public void NumericValueFromText(string text, double? expected)
        {
            withCulture("de-DE", () => Assert.Equal(expected, Helper.GetNumericValueFromText(text, 1)));
        }

        /// <summary>
        /// Only whole numbers from 0 to 100 pass: "101" parses but is refused and still comes out
        /// as 101, while "5,5" is not a whole number and leaves value at 0.
        /// </summary>
        [Theory]
        [InlineData("50", true, 50)]
        [InlineData("101", false, 101)]
        [InlineData("5,5", false, 0)]
        public void WholeNumberInRange(string text, bool expected, int expectedValue)
        {
            Assert.Equal(expected, Helper.TryVarToInt(text, out var value, 0, 100));
            Assert.Equal(expectedValue, value);
        }

        [Fact]
        public void Md5HashIsLowerCaseHex()
        {
            // The expected value is the MD5 of "abc", written as 32 lower-case hex digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".GetMD5Hash());
        }

        [Fact]
        public void ColonIsAddedOnce()
        {
            // With Colon, a ':' is added only if the text does not already end in one after
            // trailing space is trimmed, so "Kiln: " gives "Kiln:" rather than "Kiln::".
            var item = new LanguageItem(Guid.NewGuid(), "Kiln");
            Assert.Equal("Kiln", item.GetLangText());
            Assert.Equal("Kiln:", item.GetLangText(ModifyColonType.Colon));
            Assert.Equal("Kiln:", new LanguageItem(Guid.NewGuid(), "Kiln: ").GetLangText(ModifyColonType.Colon));
        }

        #endregion

        #region Kiln states

        /// <summary>
        /// The names are joined and compared as one string, so the order of the returned changes is
        /// part of the rule, not just the set.
        /// </summary>
        [Theory]
        [InlineData(clsEnumsDryingStatusMainNetPC.StartedContinue, "StopBreak,StopFinish,StartContinueAt")]
        [InlineData(clsEnumsDryingStatusMainNetPC.StoppedWithFailure, "StartContinue,StartContinueAt,StartNew,StopFinish,FunctionTestStart")]
        [InlineData(clsEnumsDryingStatusMainNetPC.FunctionTest, "FunctionTestStop")]
        public void NextStatesOfAKiln(clsEnumsDryingStatusMainNetPC status, string expected)
        {
            // Every other constructor argument is null or false, so the expected next states
            // follow from the status alone.
            var statusInfo = new KilnStatusInfo(null, null, null, null, null, null, null, null, null, null, status, null, null, null, null, null, null, null, null, null, null, null, false);
            Assert.Equal(expected, string.Join(",", Helper.GetPossibleStatusChanges(statusInfo).Select(change => change.NextStatus)));
        }

        [Fact]
        public void UnloadingAndLoadingLeadBackToAStart()
        {
            // A null status info gives an empty list rather than an exception.
            Assert.Empty(Helper.GetPossibleStatusChanges(null));

            // Finished -> being unloaded -> unloaded -> being loaded -> loaded -> start new.
            var path = new[] { clsEnumsDryingStatusMainNetPC.StoppedFinish, clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty, clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty, clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill, clsEnumsDryingStatusMainNetPC.LogisticKilnFill };
            var requests = new[] { KilnStateChangeRequest.LogisticKilnDoingEmpty, KilnStateChangeRequest.LogisticKilnEmpty, KilnStateChangeRequest.LogisticKilnDoingFill, KilnStateChangeRequest.LogisticKilnFill, KilnStateChangeRequest.StartNew };
            // Each status on the path must offer the request that leads to the next one, ending
            // with StartNew once the kiln is loaded; only membership is checked here, not order.
            for (var i = 0; i < path.Length; i++)
            {
                var statusInfo = new KilnStatusInfo(null, null, null, null, null, null, null, null, null, null, path[i], null, null, null, null, null, null, null, null, null, null, null, false);
                Assert.Contains(requests[i], Helper.GetPossibleStatusChanges(statusInfo).Select(change => change.NextStatus));
            }
        }

        [Fact]
        public void EveryStatusAndStateChangeHasItsOwnText()
        {
            // Each enum member is turned into its display text; if Count differs from
            // Distinct().Count(), two members share a text.
            var statusTexts = Enum.GetValues(typeof(clsEnumsDryingStatusMainNetPC)).Cast<clsEnumsDryingStatusMainNetPC>().Select(Helper.GetTextToDryingStatusMainNetPC).ToList();
            var changeTexts = Enum.GetValues(typeof(KilnStateChangeRequest)).Cast<KilnStateChangeRequest>().Select(Helper.GetTextToStateChange).ToList();

            Assert.Equal(statusTexts.Count, statusTexts.Distinct().Count());
            Assert.Equal(changeTexts.Count, changeTexts.Distinct().Count());
            // State change texts must also be non-blank and contain no '&'.
            Assert.DoesNotContain(changeTexts, text => string.IsNullOrWhiteSpace(text) || text.Contains("&"));
        }

        #endregion

        #region Trends

        [Fact]
        public void TrendAttributesAndColours()
        {
            // Trend ids run from 1 to 61 in ascending order.
            Assert.Equal(Enumerable.Range(1, 61), Helper.GetAllTrendIds());

            var attributes = new List<TrendAttribute> { new TrendAttribute { Id = 7, IdSpecified = true, Name = "EFK [%]", TrendColor = 0x0000FF, ValueDivisor = 10 } };
            // A matching attribute gives its Name, its TrendColor 0x0000FF as blue with alpha 255
            // added, and its ValueDivisor 10.
            Helper.GetTrendAttributes(attributes, 7, out var caption, out var color, out var divisor);
            Assert.Equal("EFK [%]", caption);
            Assert.Equal(OxyPlot.OxyColor.FromArgb(255, 0, 0, 255), color);
            Assert.Equal(10, divisor);

            // An id with no attribute falls back to the id itself as caption, OxyColors.Automatic
            // and divisor 1.
            Helper.GetTrendAttributes(attributes, 13, out caption, out color, out divisor);
            Assert.Equal("13", caption);
            Assert.Equal(OxyPlot.OxyColors.Automatic, color);
            Assert.Equal(1, divisor);

            // The int is read as ARGB: 0x80FF0000 keeps alpha 0x80 = 128, while 0xFF0000 has a
            // zero top byte yet comes out with alpha 255, so a zero alpha byte means opaque.
            Assert.Equal(Xamarin.Forms.Color.FromRgba(255, 0, 0, 128), Helper.GetTrendColor(unchecked((int)0x80FF0000)));
            Assert.Equal(Xamarin.Forms.Color.FromRgba(255, 0, 0, 255), Helper.GetTrendColor(0xFF0000));
        }

        #endregion

        #region REST

        [Fact]
        public void RoutesGoBelowTheServerWithTheirBody()
        {
            // The handler sends back the HTTP method as a JSON string, so each return value shows
            // which verb Helper used.
            using (var server = new Listener((request, body) => Tuple.Create(200, "\"" + request.HttpMethod + "\"")))
            {
                // The trailing '/' on the server address does not double the slash; the recorded
                // path is still /kilns/s1.
                Assert.Equal("\"GET\"", Helper.FireRESTWebAccessGET("kilns/s1", server.Address + "/", timeout: 5));
                Assert.Equal("\"PUT\"", Helper.FireRESTWebAccessPUT("alarms/s1/a1", "{\"A\":1}", server.Address, 5));
                Assert.Equal("\"DELETE\"", Helper.FireRESTWebAccessDELETE("disconnectDevice", "\"hash\"", server.Address, 5));
                // An absolute URL is used as it is, whatever the server.
                Assert.Equal("\"PUT\"", Helper.FireRESTWebAccessPUT(server.Address + "/api/cert", "\"id\"", "http://127.0.0.1:1", 5));

                // GET sends no content type and no body, while PUT and DELETE send theirs as
                // application/json; charset=utf-8; the last line shows that the absolute URL
                // reached the listener even though the server argument named port 1.
                Assert.Equal(new[]
                             {
                                 "GET /kilns/s1  ",
                                 "PUT /alarms/s1/a1 application/json; charset=utf-8 {\"A\":1}",
                                 "DELETE /disconnectDevice application/json; charset=utf-8 \"hash\"",
                                 "PUT /api/cert application/json; charset=utf-8 \"id\""
                             }, server.Requests);
            }
        }

        [Fact]
        public void NothingFoundIsNullAndAnEmptyAnswerEmpty()
        {
            // Only /serverInfo answers 404; every other path gets 204 with an empty body.
            using (var server = new Listener((request, body) => request.Url.AbsolutePath == "/serverInfo" ? Tuple.Create(404, "") : Tuple.Create(204, "")))
            {
                // With a null timeout and false as the fourth argument, the 404 gives null instead
                // of an exception.
                Assert.Null(Helper.FireRESTWebAccessGET("serverInfo", server.Address, null, false));
                // A 204 with no body gives the empty string, not null.
                Assert.Equal("", Helper.FireRESTWebAccessPUT("liftGate/s1/k1", "", server.Address, 5));
            }
        }

        [Fact]
        public void AnErrorStatusThrowsTheServersMessage()
        {
            using (var server = new Listener((request, body) => Tuple.Create(500, "\"Session expired\"")))
            {
                // The server's JSON string body becomes the exception Message without its quotes,
                // and Status is ProtocolError.
                var ex = Assert.Throws<WebException>(() => Helper.FireRESTWebAccessGET("kilns/s1", server.Address, 5));
                Assert.Equal("Session expired", ex.Message);
                Assert.Equal(WebExceptionStatus.ProtocolError, ex.Status);

                // The DELETE of returnToken ignores errors.
                Assert.Null(Helper.FireRESTWebAccessDELETE("returnToken/s1", null, server.Address, 5, false, true));
                // Two requests in all shows that neither call was repeated.
                Assert.Equal(2, server.Requests.Count);
            }
        }

        [Fact]
        public void AFailedRequestIsRetriedOnceWhenAsked()
        {
            var calls = 0;
            // The counter spans both calls below: odd-numbered requests get 503 "busy", even ones
            // 200 "{}".
            using (var server = new Listener((request, body) => ++calls % 2 == 1 ? Tuple.Create(503, "busy") : Tuple.Create(200, "{}")))
            {
                // With retryIfNeccessary, the first 503 leads to one more request, and that second
                // request's 200 answer is returned.
                Assert.Equal("{}", Helper.FireRESTWebAccessGET("woodMoisture/s1/k1", server.Address, 5, retryIfNeccessary: true));
                // Without it, the third request (odd again) throws at once, with the plain body
                // "busy" as message, making three requests in all.
                Assert.Equal("busy", Assert.Throws<WebException>(() => Helper.FireRESTWebAccessGET("woodMoisture/s1/k1", server.Address, 5)).Message);
                Assert.Equal(3, server.Requests.Count);
            }
        }

        [Fact]
        public void ASlowServerRunsIntoTheTimeout()
        {
            using (var server = new Listener((request, body) =>
                                              {
                                                  // The 3000 ms sleep is well past the timeout of 1
                                                  // given below, so the call fails with Timeout
                                                  // instead of waiting for the answer.
                                                  Thread.Sleep(3000);
                                                  return Tuple.Create(200, "{}");
                                              }))
            {
                Assert.Equal(WebExceptionStatus.Timeout, Assert.Throws<WebException>(() => Helper.FireRESTWebAccessGET("kilns/s1", server.Address, 1)).Status);
            }
        }

        [Fact]
        public void LoginChecksTheDataAndKeepsThem()
        {
            var wasDemo = ManagerFactory.Instance.IsDemo;
            // IsDemo is turned off so Login talks to the listener; the earlier value is restored
            // in finally.
            ManagerFactory.Instance.IsDemo = false;
            // An old server: no serverInfo, the token comes from getToken/{user}/{password}; no customer texts (null).
            var serverInfo = Tuple.Create(404, "");
            using (var server = new Listener((request, body) =>
                                             {
                                                 // RawUrl is unescaped so the '#' in the password,
                                                 // which arrives percent-encoded, can be compared as
                                                 // plain text.
                                                 var path = Uri.UnescapeDataString(request.RawUrl);
                                                 if (path == "/serverInfo")
                                                     return serverInfo;
                                                 if (path == "/getToken/tom/se#cret")
                                                     return Tuple.Create(200, "\"s1\"");
                                                 if (path == "/returnToken/s1")
                                                     return Tuple.Create(200, "[]");
                                                 if (path.StartsWith("/customerLanguageTexts/", StringComparison.Ordinal))
                                                     return Tuple.Create(200, "null");
                                                 return Tuple.Create(404, "");
                                             }))
            {
                try
                {
                    // The wrong password hits getToken's 404 fallback and Login throws exactly
                    // Exception, leaving Helper.Server unchanged.
                    Assert.Throws<Exception>(() => Helper.Login("tom", "wrong", server.Address, "device"));
                    Assert.NotEqual(server.Address, Helper.Server);
                    // A proxy's page instead of the server info is no sign of an old server: the login fails.
                    serverInfo = Tuple.Create(200, "<html>Proxy</html>");
                    // Counting the requests first lets the next check look only at this login's
                    // requests; with an HTML 200 answer to serverInfo, Login fails before any
                    // getToken.
                    var requestsBefore = server.Requests.Count;
                    Assert.ThrowsAny<Exception>(() => Helper.Login("tom", "se#cret", server.Address, "device"));
                    Assert.DoesNotContain(server.Requests.Skip(requestsBefore), r => r.StartsWith("GET /getToken/", StringComparison.Ordinal));
                    serverInfo = Tuple.Create(404, "");

                    // With serverInfo back to 404, Login falls back to getToken and succeeds.
                    Helper.Login("tom", "se#cret", server.Address, "device");

                    Assert.Equal(server.Address, Helper.Server);
                    Assert.Equal("tom", Helper.UserName);
                    // ServerKey is the lower-cased address, a '|' and the user name.
                    Assert.Equal(server.Address.ToLowerInvariant() + "|tom", Helper.ServerKey);
                    // The session of the check is returned; a route without server goes to the login's server.
                    Assert.Contains("DELETE /returnToken/s1  ", server.Requests);
                    // With no server argument the route goes to the stored Helper.Server; the
                    // listener answers 404, which comes back as null.
                    Assert.Null(Helper.FireRESTWebAccessGET("kilns/s1", timeout: 5));
                    Assert.Equal("GET /kilns/s1  ", server.Requests.Last());
                }
                finally
                {
                    ManagerFactory.Instance.IsDemo = wasDemo;
                }
            }
        }

        #endregion

        #region private

        private static void withCulture(string name, Action test)
        {
            // The culture is saved before it is changed and put back in finally, so a failed
            // assertion cannot leave the thread in another culture for later tests.
            var previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try
            {
                test();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        #endregion
    }
}
