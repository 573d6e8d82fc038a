/*
 * Drives the app's managers in real mode against a plant server started per test. xUnit builds a
 * new instance for each test, so the constructor starts a fresh server with one user and turns
 * demo mode off. Dispose closes the session, removes the client certificate, clears the customer
 * texts and restores the demo flag before stopping the server. Most tests call login first, then
 * change something through one manager and read the result back through another. Kilns are
 * addressed by ids that PlantServer.Plant.MakeId derives from "kiln " plus the kiln name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.Host;
using SmartClient.UI;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Each job in real mode, through the real managers (ManagerFactory with IsDemo off), against
    /// the plant server stand-in started for each test on a free local port; then the rules and
    /// error paths of the session: old servers, version gates, a refused login, a failed
    /// certificate download. The settings and the certificate live in $HOME, which Mono reads at
    /// start: the run points HOME at a temporary folder.
    /// </summary>
    public class RealModeTests : IDisposable
    {
        /// <summary>
        /// These are the only credentials the server accepts. Any other password, as in J02, is
        /// refused.
        /// </summary>
        private const string user = "anna";
        private const string password = "kiln";
        private readonly PlantServer.Server server;
        /// <summary>
        /// This is the demo flag before the test. Dispose puts it back so tests that run later see
        /// the mode they started with.
        /// </summary>
        private readonly bool wasDemo;

        public RealModeTests()
        {
            HostPlatform.Init();
            server = new PlantServer.Server(new Dictionary<string, string> { { user, password } });
            // A new server for each test means a change made in one test, such as an acknowledged
            // alarm, never reaches the next.
            server.Start(Listener.FreePort());
            wasDemo = ManagerFactory.Instance.IsDemo;
            ManagerFactory.Instance.IsDemo = false;
        }

        public void Dispose()
        {
            // This runs before server.Stop, so the session is closed while the server still
            // answers.
            ManagerFactory.Instance.SessionManager.CloseSession();
            CertManager.Instance.RemoveClientCertificate();
            // The demo has no customer texts: loading them clears the server's.
            ManagerFactory.Instance.IsDemo = true;
            LanguageProvider.Instance.SetCustomerLanguageItems(null);
            // The flag is restored only after the clearing step, since that step needs demo mode
            // to be on.
            ManagerFactory.Instance.IsDemo = wasDemo;
            server.Stop();
        }

        /// <summary>
        /// For example, kilnId("TK 01") is MakeId("kiln TK 01"). The tests rely on the same name
        /// giving the same Guid each time, so it matches the ids the managers return.
        /// </summary>
        private static Guid kilnId(string name) => PlantServer.Plant.MakeId("kiln " + name);

        /// <summary>
        /// This is called again after each change rather than kept, so every check reads the state
        /// at that moment.
        /// </summary>
        private static KilnStatusInfo status(string kiln) => ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId(kiln));

        /// <summary>Logs in as the login page does: certificate from the link, old session closed, then Helper.Login.</summary>
        private void login(bool withCertificate = true)
        {
            // With withCertificate false, whatever certificate is installed is left alone, so a
            // test can try to log in without one.
            if (withCertificate)
                CertManager.Instance.SetClientCertificate(server.Url + "/cert");
            ManagerFactory.Instance.SessionManager.CloseSession();
            Helper.Login(user, password, server.Url, MainController.Instance.PlattformManager.GetDeviceId());
        }

        /// <summary>J2 as stubs/SmartClient.Host/real.txt does it: the login page, with the server and its certificate link.</summary>
        [Fact]
        public void J02_TheLoginPageRefusesAWrongPasswordAndThenLogsIn()
        {
            // The test starts with no certificate, not in demo mode, with no auto-login and logged
            // out, so the app has to offer the login page.
            CertManager.Instance.RemoveClientCertificate();
            SettingsManager.Instance.IsDemo = false;
            SettingsManager.Instance.UseAutoLogin = false;
            ManagerFactory.Instance.IsLoggedIn = false;
            // TextScreen drives the loaded app by text commands and returns the resulting screen
            // as text.
            HostPlatform.LoadApplication(() => new App());
            var screen = new TextScreen();
            try
            {
                screen.Send("");
                screen.Send("type User " + user);
                screen.Send("type Password guess");
                screen.Send("type Server " + server.Url);
                screen.Send("type Certificate " + server.Url + "/cert");
                var refused = screen.Send("tap OK");
                Assert.Contains("Alert: Login failed", refused);
                Assert.Contains("Wrong user name or password.", refused);
                Assert.False(ManagerFactory.Instance.IsLoggedIn);

                // Sending OK dismisses the alert. The other fields keep their typed values, so
                // only the password is typed again.
                screen.Send("OK");
                screen.Send("type Password " + password);
                // A successful login lands on the system alarms page. Going back leads to the
                // block overview checked below.
                Assert.Contains("== System alarms ==", screen.Send("tap OK"));
                Assert.True(ManagerFactory.Instance.IsLoggedIn);
                var blocks = screen.Send("back");

                Assert.Contains("Block 1", blocks);
                Assert.Contains("TK 01", blocks);
            }
            finally
            {
                // This runs even when an assertion failed, so no alarm polling or app outlives the
                // test. IsDemo goes back on because the test turned it off.
                ManagerFactory.Instance.KilnAlarmInfoManager.StopListen();
                HostPlatform.CloseApplication();
                SettingsManager.Instance.IsDemo = true;
            }
        }

        [Fact]
        public void LoginReadsTheCertificateAndTheServerInfo()
        {
            login();

            Assert.False(string.IsNullOrEmpty(ManagerFactory.Instance.SessionManager.SessionId));
            Assert.Equal("Example Sawmill", CertManager.Instance.ClientCustomerName);
            Assert.Equal("SC-100042", CertManager.Instance.ClientSerialNumber);
            Assert.True(ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(15, 5, 2, 8));
            Assert.True(ManagerFactory.Instance.SessionManager.ServerHasServiceModule(ModuleIds.PlannedDryings));
        }

        [Fact]
        public void BlockOverviewShowsTheBlocksKilnsAndTheirStates()
        {
            login();

            var blocks = ManagerFactory.Instance.BlockManager.GetBlocks();
            Assert.Equal(new[] { "Block 1", "Block 2" }, blocks.Select(b => b.Name));
            Assert.Equal(new[] { "TK 01", "TK 02", "TK 03" }, blocks[0].Kilns.Select(k => k.Name));
            Assert.Equal(5, ManagerFactory.Instance.KilnManager.GetKilns().Count);
            var states = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(blocks[0]);
            // States come back in the block's kiln order: TK 01 started new, TK 02 in function
            // test, TK 03 stopped for a break. Later tests start from these states.
            Assert.Equal(new[] { "StartedNew", "FunctionTest", "StoppedBreak" }, states.Select(s => s.StatusMainNetPC.ToString()));
            Assert.True(states[0].HasOpenLogBookEntries);
        }

        [Fact]
        public void KilnStatusShowsMoistureTemperatureAndCharge()
        {
            login();

            var kiln = kilnId("TK 01");
            var kilnStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln);
            Assert.Equal(new[] { "TK 01", "Fichte 45 mm" }, new[] { kilnStatus.KilnAlias, kilnStatus.DryingProgram });
            var moisture = ManagerFactory.Instance.WoodMoistureInfoManager.GetWoodMoisture(kiln);
            // These are the eight measuring points in order. The drying assistant test picks
            // points 0, 1 and 2 from this list, which are 38.2, 35.1 and 33.9.
            Assert.Equal(new[] { 38.2, 35.1, 33.9, 31.4, 30.2, 28.8, 27.5, 25.9 }, moisture.ValueInfos.Select(v => v.Value));
            Assert.Equal(55.4, ManagerFactory.Instance.WoodTemperatureInfoManager.GetWoodTemperature(kiln).AvgTemperature);
            Assert.Equal("Holzbau Nord", ManagerFactory.Instance.ChargeInfoManager.GetChargeInfo(kiln).CustomerName);
            // TK 05 has no charge, so the manager returns null rather than an empty record.
            Assert.Null(ManagerFactory.Instance.ChargeInfoManager.GetChargeInfo(kilnId("TK 05")));
        }

        [Fact]
        public void AlarmsCanBeAcknowledged()
        {
            login();
            var alarms = ManagerFactory.Instance.KilnAlarmInfoManager;

            Assert.Equal(4, alarms.GetAlarms().Count);
            Assert.Equal(2, alarms.GetBlockAlarms(ManagerFactory.Instance.BlockManager.GetBlocks()[0].Id).Count);
            Assert.Equal(3, alarms.GetUnacknowledgedAlarms());
            var alarm = alarms.GetKilnAlarms(kilnId("TK 01")).Single();
            Assert.Equal(AlarmState.Upcoming, alarm.State);
            // TK 01 has one upcoming alarm. Acknowledging it turns it to UpcomingAcknowledged,
            // records the user, and drops the unacknowledged count from 3 to 2.
            alarms.AcknowledgeAlarm(alarm.Id);

            alarm = alarms.GetKilnAlarms(kilnId("TK 01")).Single();
            Assert.Equal(AlarmState.UpcomingAcknowledged, alarm.State);
            Assert.Equal(user, alarm.AcknowledgedBy);
            Assert.Equal(2, alarms.GetUnacknowledgedAlarms());
        }

        [Fact]
        public void AlarmPollingReportsTheCountAndThenThatAllAreAcknowledged()
        {
            login();
            var alarms = ManagerFactory.Instance.KilnAlarmInfoManager;
            // A BlockingCollection lets the test thread wait for values raised on the polling
            // thread. AllAlarmsAcknowledged is recorded as 0 so both events share one queue.
            var counts = new System.Collections.Concurrent.BlockingCollection<int>();
            EventHandler<UnacknowledgedAlarmsEventArgs> onCount = (s, e) => counts.Add(e.Count);
            EventHandler<EventArgs> onAll = (s, e) => counts.Add(0);
            alarms.UnacknowledgedAlarms += onCount;
            alarms.AllAlarmsAcknowledged += onAll;
            try
            {
                alarms.StartListen();
                // The first poll gets up to 30 seconds to report the 3 unacknowledged alarms.
                Assert.True(counts.TryTake(out var count, TimeSpan.FromSeconds(30)));
                Assert.Equal(3, count);

                // Acknowledging every alarm id makes the next poll raise AllAlarmsAcknowledged
                // instead of a count.
                alarms.AcknowledgeAlarms(alarms.GetAlarms().Select(a => a.Id).ToList());
                Assert.True(counts.TryTake(out count, TimeSpan.FromSeconds(30)));
                Assert.Equal(0, count);
            }
            finally
            {
                // Polling stops before the handlers are removed, so no late event lands in a
                // collection no one reads.
                alarms.StopListen();
                alarms.UnacknowledgedAlarms -= onCount;
                alarms.AllAlarmsAcknowledged -= onAll;
            }
        }

        [Fact]
        public void StateChangesGoByUserGroupPlannedDryingPhaseOrAlone()
        {
            login();
            var change = ManagerFactory.Instance.KilnStatusChangeManager;

            // A function test starts with a user group, and the first group offered is used. The
            // three optional arguments of SetNewKilnStatus are user group, planned drying and
            // phase, and each call fills only the one its request needs.
            var group = ManagerFactory.Instance.FunctionTestManager.GetUserGroupsForStartFunctionTest().First();
            change.SetNewKilnStatus(kilnId("TK 01"), KilnStateChangeRequest.FunctionTestStart, group.Id, null, null);
            Assert.Equal(clsEnumsDryingStatusMainNetPC.FunctionTest, status("TK 01").StatusMainNetPC);
            // Stopping the function test leaves TK 01 stopped for a break, not back in its earlier
            // started state.
            change.SetNewKilnStatus(kilnId("TK 01"), KilnStateChangeRequest.FunctionTestStop, null, null, null);
            Assert.Equal(clsEnumsDryingStatusMainNetPC.StoppedBreak, status("TK 01").StatusMainNetPC);

            Assert.Contains(change.GetKilnStatusChange(kilnId("TK 05")), c => c.NextStatus == KilnStateChangeRequest.StartNew);
            var planned = ManagerFactory.Instance.ChargeInfoManager.GetPlannedDryings(kilnId("TK 05"));
            Assert.Equal("TK 05", planned[0].KilnAlias);
            // Starting with a planned drying id puts that drying's charge on the kiln and removes
            // it from the planned list, so the count drops by one.
            change.SetNewKilnStatus(kilnId("TK 05"), KilnStateChangeRequest.StartNew, null, planned[0].Id, null);
            Assert.Equal(clsEnumsDryingStatusMainNetPC.StartedNew, status("TK 05").StatusMainNetPC);
            Assert.Equal(planned[0].ChargeInfo.OrderNumber, ManagerFactory.Instance.ChargeInfoManager.GetChargeInfo(kilnId("TK 05")).OrderNumber);
            Assert.Equal(planned.Count - 1, ManagerFactory.Instance.ChargeInfoManager.GetPlannedDryings(kilnId("TK 05")).Count);

            var phases = change.GetPhasesForContinue(kilnId("TK 03"));
            // The fourth phase offered is passed as the phase id, and it becomes the kiln's drying
            // phase.
            change.SetNewKilnStatus(kilnId("TK 03"), KilnStateChangeRequest.StartContinueAt, null, null, phases[3].Id);
            Assert.Equal(clsEnumsDryingStatusMainNetPC.StartedContinue, status("TK 03").StatusMainNetPC);
            Assert.Equal(phases[3].LangText, status("TK 03").DryingPhase);
        }

        [Fact]
        public void FunctionTestDrivesTheOutputsOfAKilnInFunctionTestOnly()
        {
            login();
            var functionTest = ManagerFactory.Instance.FunctionTestManager;

            Assert.True(functionTest.GetFunctionTestInfo(kilnId("TK 02")).CanUseAndStopFunctionTest);
            // Only the values set in the request are checked. FanValue appears as the first
            // ventilator output and Hum2Value as the second humidity output in the kiln status.
            functionTest.SetFunctionTest(kilnId("TK 02"), new FunctionTestRequest { FanValue = 45, Hum2Value = 20 });
            Assert.Equal(45, functionTest.GetFunctionTestInfo(kilnId("TK 02")).FanValue);
            Assert.Equal(20, functionTest.GetFunctionTestInfo(kilnId("TK 02")).Hum2Value);
            Assert.Equal(45, status("TK 02").VntInfo.Vnt1Act);
            Assert.Equal(20, status("TK 02").HumInfo.Hum2Act);

            Assert.False(functionTest.GetFunctionTestInfo(kilnId("TK 01")).CanUseAndStopFunctionTest);
            // TK 01 is started, not in function test, so the server refuses. Its error text
            // reaches the caller in the exception message.
            var refused = Assert.ThrowsAny<Exception>(() => functionTest.SetFunctionTest(kilnId("TK 01"), new FunctionTestRequest { FanValue = 45 }));
            Assert.Contains("not in function test", refused.Message);
        }

        [Fact]
        public void GateLiftIsOfferedForKilnsWithAGateAndReported()
        {
            login();
            var change = ManagerFactory.Instance.KilnStatusChangeManager;

            Assert.True(change.HasGateLift(kilnId("TK 01")));
            Assert.False(change.HasGateLift(kilnId("TK 02")));
            change.LiftGate(kilnId("TK 01"));

            // Lifting the gate is reported as a kiln alarm whose text names the logged-in user.
            Assert.Contains(ManagerFactory.Instance.KilnAlarmInfoManager.GetKilnAlarms(kilnId("TK 01")), a => a.Text.Contains("Tor angehoben von " + user));
        }

        [Fact]
        public void NominalFinalMoistureIsChanged()
        {
            login();

            ManagerFactory.Instance.ChangeKBOSettingsManager.ChangeNomFinalMoisture(kilnId("TK 01"), 10.5);

            // Both sides go through Helper.FormatNumber with one decimal, so the check does not
            // depend on the culture's decimal separator.
            Assert.Equal(Helper.FormatNumber(10.5, 1), status("TK 01").NominalFinalHumidityControlValue);
        }

        [Fact]
        public void DryingAssistantPreviewsAndSetsTheMeasuringPoints()
        {
            login();
            var assistant = ManagerFactory.Instance.DryingAssistantManager;
            var settings = assistant.GetSettingsInfo(kilnId("TK 01"));
            settings.DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom;
            settings.DryingAssistantEFKCustomMPs = new List<int> { 0, 2 };
            settings.DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom;
            settings.DryingAssistantTRFCustomMPs = new List<int> { 1 };

            // Custom points EFK 0 and 2 and TRF 1 are applied to TK 01's moisture values. The
            // preview gives 38.2 and 33.9 for EFK and 35.1 for TRF.
            var preview = assistant.GetPreview(kilnId("TK 01"), settings);
            Assert.Equal(new[] { 38.2, 33.9 }, preview.EFKValues);
            Assert.Equal(35.1, preview.TRFPreview);
            assistant.ChangeSettings(kilnId("TK 01"), settings);

            // After ChangeSettings, the kiln's guidance value is the TRF preview, 35.1, formatted
            // with one decimal.
            Assert.Equal(Helper.FormatNumber(35.1, 1), status("TK 01").DryingGuidanceValue);
            Assert.Equal(new List<int> { 1 }, assistant.GetSettingsInfo(kilnId("TK 01")).DryingAssistantTRFCustomMPs);
        }

        [Fact]
        public void TrendsHaveAttributesAndValuesSinceTheStart()
        {
            login();
            var trends = ManagerFactory.Instance.TrendManager;
            var kiln = ManagerFactory.Instance.KilnManager.GetKilns().First(k => k.Name == "TK 01");

            // Ids 2, 7 and 24 come back in that order with their English names, because "EN" is
            // passed.
            var attributes = trends.GetTrendAttributes(new List<int> { 2, 7, 24 }, "EN");
            Assert.Equal(new[] { "Temperature nominal [°C]", "Final moisture control value [%]", "Wood moisture MP 1 [%]" }, attributes.Select(a => a.Name));
            var from = DateTime.Now.AddHours(-3);
            var values = trends.GetCurrentTrendData(kiln, from, new List<int> { 2, 7 });

            // Only the requested items 2 and 7 appear, in that order of first appearance.
            Assert.Equal(new[] { 2, 7 }, values.Select(v => (int)v.ItemId).Distinct());
            // The lower bound lies one second before from, so values stamped right at the start of
            // the range still pass.
            Assert.All(values, v => Assert.InRange(v.TimeStamp, from.AddSeconds(-1), DateTime.Now));
        }

        [Fact]
        public void DryingPhotosAreStoredWithTheirContent()
        {
            login();
            var documents = ManagerFactory.Instance.DocumentManager;
            var photo = new DocumentIn { Id = Guid.NewGuid(), Content = new byte[] { 0xFF, 0xD8, 0, 42 }, Name = "Stapel", Note = "links", OriginalFileName = "IMG_1.jpg" };

            documents.SetCurrentDryingDocument(kilnId("TK 01"), photo);

            var stored = documents.GetCurrentDryingDocuments(kilnId("TK 01")).Single();
            Assert.Equal(new[] { "Stapel", "links", "IMG_1.jpg" }, new[] { stored.Name, stored.Note, stored.OriginalFileName });
            // The content is fetched separately by the stored document's id and compared byte for
            // byte.
            Assert.Equal(photo.Content, documents.GetDocumentContent(stored.Id));
        }

        [Fact]
        public void LogBookEntriesAreAddedWithPhotosAndClosedByAnEndState()
        {
            login();
            var logBook = ManagerFactory.Instance.LogBookManager;
            Assert.Equal(3, logBook.GetPriorities().Count);
            var task = logBook.GetTypes().First();
            var states = logBook.GetTypeStates().Where(s => s.TypeId == task.ID).ToList();
            // A new entry for TK 01 may still choose its type.
            Assert.True(logBook.GetEnabledStatesNewLogBookEntry(kilnId("TK 01")).TypeEnabled);
            var entry = new LogBookEntryIn
            {
                Id = Guid.NewGuid(), Priority = EnumLogBookPriority.High, ShortText = "Tor klemmt", Text = "", TypeId = task.ID, StateId = states[0].ID,
                DeletedDocumentIds = new List<Guid>(), NewOrChangedDocuments = new List<DocumentIn> { new DocumentIn { Id = Guid.NewGuid(), Content = new byte[] { 1, 2 }, Name = "Tor" } }
            };

            // The first call adds the entry with its document as changed by the logged-in user.
            // From then on the type can no longer be changed.
            logBook.AddOrUpdateOpenLogBookEntry(kilnId("TK 01"), entry);
            var added = logBook.GetOpenLogBookEntry(kilnId("TK 01"), entry.Id);
            Assert.Equal(user, added.ChangedByUser);
            Assert.False(added.EnabledStates.TypeEnabled);
            Assert.Equal(new byte[] { 1, 2 }, ManagerFactory.Instance.DocumentManager.GetDocumentContent(added.Documents.Single().Id));

            // Moving the entry to its type's single end state closes it. It is no longer found
            // among the open entries, and TK 01 keeps one open entry.
            entry.StateId = states.Single(s => s.IsEndState).ID;
            // With the document list cleared, the update sends no new document.
            entry.NewOrChangedDocuments.Clear();
            logBook.AddOrUpdateOpenLogBookEntry(kilnId("TK 01"), entry);
            Assert.Null(logBook.GetOpenLogBookEntry(kilnId("TK 01"), entry.Id));
            Assert.Single(logBook.GetOpenLogBookEntries(kilnId("TK 01")));
        }

        [Fact]
        public void CustomerTextsOfTheServerReplaceTheAppTexts()
        {
            var settingsManager = SettingsManager.Instance;
            var previous = settingsManager.LanguageIsoCode;
            settingsManager.LanguageIsoCode = "DE";
            try
            {
                login();

                // Logging in loads the server's customer texts, which replace the German app
                // title. Dispose clears them again.
                Assert.Equal("Trockenkammern", LanguageProvider.Instance.GetText(LanguageItems.ActivityTitles.BlockStatus));
            }
            finally
            {
                settingsManager.LanguageIsoCode = previous;
            }
        }

        [Fact]
        public void ResetDisconnectsTheDeviceAndReturnsTheSession()
        {
            login();
            var sessionId = ManagerFactory.Instance.SessionManager.SessionId;

            ManagerFactory.Instance.SessionManager.DisconnectDevice();
            // After DisconnectDevice the server no longer knows the session, so a plain GET with
            // its id fails.
            var closed = Assert.Throws<WebException>(() => Helper.FireRESTWebAccessGET("kilns/" + sessionId));
            Assert.Contains("Unknown or expired session", closed.Message);
            // The local session and certificate are then removed as well, leaving no imported
            // certificate.
            ManagerFactory.Instance.SessionManager.CloseSession();
            CertManager.Instance.RemoveClientCertificate();
            Assert.False(CertManager.Instance.ImportedClientCertificateExists);
        }

        [Fact]
        public void OldServerWithoutServerInfoGetsTheOldLoginAndNoNewFeatures()
        {
            // With a null version, the server reports no server info. Login still works, but the
            // newer calls return nothing or null.
            server.Version = null;
            login();

            Assert.False(ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5));
            Assert.Equal(5, ManagerFactory.Instance.KilnManager.GetKilns().Count);
            Assert.Empty(ManagerFactory.Instance.KilnAlarmInfoManager.GetBlockAlarms(ManagerFactory.Instance.BlockManager.GetBlocks()[0].Id));
            Assert.Null(ManagerFactory.Instance.WoodTemperatureInfoManager.GetWoodTemperature(kilnId("TK 01")));
            Assert.Null(ManagerFactory.Instance.ChargeInfoManager.GetChargeInfo(kilnId("TK 01")));
        }

        [Fact]
        public void FeaturesOfNewerServersStayOffBelowTheirVersion()
        {
            server.Version = "10.5.3.0";
            server.ServiceModules = "";
            login();
            var change = ManagerFactory.Instance.KilnStatusChangeManager;

            Assert.False(ManagerFactory.Instance.SessionManager.ServerHasServiceModule(ModuleIds.LogBook));
            Assert.Null(change.GetPhasesForContinue(kilnId("TK 03")));
            Assert.Null(ManagerFactory.Instance.DryingAssistantManager.GetPreview(kilnId("TK 01"), ManagerFactory.Instance.DryingAssistantManager.GetSettingsInfo(kilnId("TK 01"))));
            Assert.DoesNotContain(change.GetKilnStatusChange(kilnId("TK 03")), c => c.NextStatus == KilnStateChangeRequest.StartContinueAt);
            // Without the phase route the plain state change is sent: the kiln goes on in its phase.
            var phase = status("TK 03").DryingPhase;
            // A random phase id is passed, and it goes unused because the phase route is off.
            change.SetNewKilnStatus(kilnId("TK 03"), KilnStateChangeRequest.StartContinueAt, null, null, Guid.NewGuid());
            Assert.Equal(clsEnumsDryingStatusMainNetPC.StartedContinue, status("TK 03").StatusMainNetPC);
            Assert.Equal(phase, status("TK 03").DryingPhase);
            // Below 15.5.2.8 the device is not disconnected: the session stays open.
            var sessionId = ManagerFactory.Instance.SessionManager.SessionId;
            ManagerFactory.Instance.SessionManager.DisconnectDevice();
            Assert.False(string.IsNullOrEmpty(Helper.FireRESTWebAccessGET("kilns/" + sessionId)));
        }

        [Fact]
        public void LoginWithoutTheServersClientCertificateIsRefused()
        {
            CertManager.Instance.RemoveClientCertificate();

            // Having no certificate installed and skipping the download makes the server refuse
            // the login with this message.
            var refused = Assert.ThrowsAny<Exception>(() => login(withCertificate: false));
            Assert.Contains("Unknown client certificate", refused.Message);
        }

        [Fact]
        public void FailedCertificateDownloadIsReported()
        {
            // /nocert gives no certificate file, and the error carries a fixed message prefix.
            var failed = Assert.ThrowsAny<Exception>(() => CertManager.Instance.SetClientCertificate(server.Url + "/nocert"));

            Assert.StartsWith("Download of cert-file failed.", failed.Message);
        }
    }
}
