/*
 * Checks domain items and managers that need no server: how ServerInfo parses module names, how
 * the demo TrendManager from ManagerFactory.Instance shifts and names trends, the SettingsManager
 * log, and the JSON form of document content. The demo tests run inside withDemo, which turns on
 * the process-wide IsDemo flag and restores its earlier value afterwards. ManagerFactory.Instance
 * and SettingsManager.Instance are shared by the whole run, so the log test puts a fresh GUID into
 * its text to find its own entry among the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Rules of the domain items and the managers around them: the service modules of the server,
    /// the demo trends, the log and the document content on the wire.
    /// </summary>
    public class DomainTests
    {
        #region Server info

        [Fact]
        public void ServiceModulesAreParsedFromTheNamesTheServerSends()
        {
            // Module names are split at both ';' and ',', trimmed and matched regardless of case,
            // so " documentmanagement" maps to DocumentManagement; "Reporting" and the empty piece
            // after the final comma add nothing, leaving exactly two entries in the order sent.
            var serverInfo = new ServerInfo("13.5.0.0", "LogBook; documentmanagement,Reporting,");

            Assert.Equal(new List<ModuleIds> { ModuleIds.LogBook, ModuleIds.DocumentManagement }, serverInfo.ServiceModules);
            Assert.DoesNotContain(ModuleIds.PlannedDryings, serverInfo.ServiceModules);
            // A null module string gives an empty list, not null, so membership checks need no
            // null test.
            Assert.Empty(new ServerInfo("13.5.0.0", (string)null).ServiceModules);
        }

        #endregion

        #region Demo trends

        [Fact]
        public void DemoTrendDataIsMovedToStartAtTheRequestedTime()
        {
            withDemo(() =>
            {
                var trendManager = ManagerFactory.Instance.TrendManager;
                var kiln = ManagerFactory.Instance.KilnManager.GetKilns().Last();
                var from = DateTime.Now.AddHours(-3);

                // The demo series is shifted so its earliest point falls exactly on from; with
                // from three hours ago it runs from from to from + 3 h.
                var values = trendManager.GetCurrentTrendData(kiln, from, new List<int> { 1, 7 });

                Assert.Equal(from, values.Min(value => value.TimeStamp));
                // The demo data covers the default trend duration of three hours, so it ends now.
                Assert.Equal(from.AddHours(3), values.Max(value => value.TimeStamp));
                // Only the requested ids 1 and 7 come back, checked after casting ItemId, removing
                // duplicates and sorting.
                Assert.Equal(new[] { 1, 7 }, values.Select(value => (int)value.ItemId).Distinct().OrderBy(id => id));

                // A later call moves the same data again, here one day back.
                var dayBefore = from.AddDays(-1);
                // The shift is worked out again on each call, so asking a day earlier moves the
                // minimum to exactly dayBefore.
                Assert.Equal(dayBefore, trendManager.GetCurrentTrendData(kiln, dayBefore, new List<int> { 1 }).Min(value => value.TimeStamp));
            });
        }

        [Fact]
        public void DemoTrendAttributesFallBackToEnglish()
        {
            withDemo(() =>
            {
                var trendManager = ManagerFactory.Instance.TrendManager;
                var trendIds = new List<int> { 2, 7 };

                // Ids 2 and 7 have German names; "FR" has none, so the English names come back, in
                // the order of the requested ids.
                Assert.Equal(new[] { "Temperatur Soll [°C]", "Endfeuchtekontrolle EFK [%]" }, trendManager.GetTrendAttributes(trendIds, "DE").Select(att => att.Name));
                Assert.Equal(new[] { "Temperature nominal [°C]", "Final moisture control EFK [%]" }, trendManager.GetTrendAttributes(trendIds, "FR").Select(att => att.Name));
            });
        }

        #endregion

        #region Log and documents

        [Fact]
        public void EntriesLoggedAsInfoAreKept()
        {
            // The GUID makes the text unique, so an equal entry logged by another test cannot
            // satisfy the check.
            var text = "Logged in user '" + Guid.NewGuid() + "'";

            SettingsManager.Instance.LogNow(LogEntryType.Info, text);

            // The entry is logged as LogEntryType.Info but read back with EntryType Information.
            Assert.Contains(SettingsManager.Instance.GetLogEntries(), entry => entry.Text == text && entry.EntryType == LogEntryType.Information);
        }

        [Fact]
        public void DocumentContentGoesOutAsNumbersAndComesBack()
        {
            // Content is written as a JSON array of numbers, not as Json.NET's default Base64
            // string for byte arrays; 255 checks that the top of the byte range survives both
            // ways.
            var json = JsonConvert.SerializeObject(DocumentInForSerializer.FromDocumentIn(new DocumentIn { Content = new byte[] { 1, 2, 255 } }));

            Assert.Contains("\"Content\":[1,2,255]", json);
            Assert.Equal(new byte[] { 1, 2, 255 }, JsonConvert.DeserializeObject<DocumentInForSerializer>(json).Content);
        }

        #endregion

        /// <summary>
        /// Saves IsDemo before setting it and restores it in finally, so a failed assertion inside
        /// action still leaves the flag as later tests expect.
        /// </summary>
        private static void withDemo(Action action)
        {
            var wasDemo = ManagerFactory.Instance.IsDemo;
            ManagerFactory.Instance.IsDemo = true;
            try
            {
                action();
            }
            finally
            {
                ManagerFactory.Instance.IsDemo = wasDemo;
            }
        }
    }
}
