/*
 * Drives the whole App through HostPlatform and a TextScreen. Each command sent to the screen acts
 * as a user's tap, menu choice, toggle, typed value or wait, and the page text it returns is kept
 * in shown for the assertions. xUnit makes a new instance for each test, so the constructor starts
 * the app afresh in the demo, in English, and Dispose closes it. The settings and the demo data in
 * the singleton managers outlast each test, which is why the tests pick different kilns and put
 * back the settings they change. showKiln and showOptions navigate from the current page to a kiln
 * status page or to the options and assert that they arrived.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OxyPlot.Axes;
using OxyPlot.Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.Host;
using Xamarin.Forms;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Each job of the demo, from a fresh start of the app through the host's platform stand-in,
    /// read from the host's text screen as a user would; then the inputs the pages refuse and the
    /// rules the jobs rest on. The demo managers keep their state for the whole run, so the tests
    /// use different kilns.
    /// </summary>
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Each Send returns the text of the visible page after the command; that text becomes
        /// shown.
        /// </summary>
        private readonly TextScreen screen = new TextScreen();
        private string shown;

        public HostTests()
        {
            // The platform is set up and the settings written before LoadApplication, so the new
            // App starts in the demo and in English.
            HostPlatform.Init();
            // As on a fresh install: the demo, in English.
            SettingsManager.Instance.IsDemo = true;
            SettingsManager.Instance.LanguageIsoCode = "EN";
            HostPlatform.LoadApplication(() => new App());
            // An empty command only reads the screen, so shown holds the start page before any
            // test step.
            send(string.Empty);
        }

        public void Dispose()
        {
            HostPlatform.CloseApplication();
        }

        private void send(string command)
        {
            shown = screen.Send(command);
        }

        private void showKiln(string block, string kiln)
        {
            // The app may start on the system alarms page; 'back' leaves it before the block is
            // chosen.
            if (shown.Contains("== System alarms"))
                send("back");
            send("tap Block 1");
            send(block);
            send("tap " + kiln);
            // Checking the title here makes a failed navigation fail at this step rather than at a
            // later, less clear assertion.
            Assert.Contains("== Kiln status (Demo) ==", shown);
        }

        private void showOptions()
        {
            // "tap ..." opens the page menu, and the next command picks an entry from it by name.
            send("tap ...");
            send("Options");
            Assert.Contains("== Options", shown);
        }

        [Fact]
        public void J01_LeavingTheDemoShowsTheLoginPageAndReturningLogsIn()
        {
            // Turning the demo off and confirming shows the login page with its server entry;
            // turning it on again logs back into the demo, so IsDemo ends as it began.
            showOptions();
            send("toggle Demo version");
            send("tap OK");
            Assert.Contains("== Login ==", shown);
            Assert.Contains("[entry: sc.server.example]", shown);

            showOptions();
            send("toggle Demo version");
            send("tap OK");
            Assert.Contains("Connecting", shown);
            Assert.Contains(" (Demo) ==", shown);
        }

        [Fact]
        public void J03_AFreshStartLogsIntoTheDemo()
        {
            Assert.Contains("Connecting", shown);
            // A fresh start may open on either the system alarms or the block status page, so
            // either title is accepted.
            Assert.Matches(@"== (System alarms|Block status) \(Demo\) ==", shown);
        }

        [Fact]
        public void J04_TheBlockOverviewShowsTheKilnsOfTheChosenBlock()
        {
            // Opening a kiln of Block 3 makes it the chosen block; 'back' returns to the overview,
            // which lists Block 3's kilns and not TK 01 - 603.
            showKiln("Block 3", "TK 19 - Classic");
            send("back");

            Assert.Contains("[2] Block 3", shown);
            Assert.Contains("TK 19 - Classic", shown);
            Assert.Contains("Function test, Kiefer (Trocknen)", shown);
            Assert.DoesNotContain("TK 01 - 603", shown);
        }

        [Fact]
        public void J05_TheKilnStatusShowsItsSectionsAndTogglesTheDrying()
        {
            showKiln("Block 1", "TK 03 - 606");
            Assert.Contains("-- Status --", shown);
            Assert.Contains("Drying program: | Lärche", shown);
            Assert.Contains("MP 05 [%]:", shown);

            // Each tap on Drying time switches between days/hours/minutes and decimal hours, so
            // the second tap brings back the hours form.
            send("tap Drying time");
            Assert.Matches(@"Drying time: \| \d+d \d+h \d+min", shown);
            send("tap Drying time");
            Assert.Matches(@"Drying time: \| [\d.]+ h", shown);
        }

        [Fact]
        public void J06_TappingAnAlarmAcknowledgesIt()
        {
            showKiln("Block 1", "TK 04 - 606");
            send("tap Show kiln alarms");
            Assert.Contains("Demoalarm TK 04 - 606", shown);

            // Tapping the alarm acknowledges it, and the page then shows the Acknowledged value.
            send("tap Demoalarm TK 04 - 606");

            Assert.Contains("Acknowledging alarms", shown);
            Assert.Contains("Acknowledged=", shown);
        }

        [Fact]
        public void J06_TheSystemAlarmsListOneDemoAlarmPerKiln()
        {
            showKiln("Block 1", "TK 04 - 606");
            send("tap Show kiln alarms");
            send("tap Show all alarms");

            Assert.Contains("== System alarms (Demo) ==", shown);
            // Exactly 21 lines of the form "TK nn - name: Demoalarm" must be listed.
            Assert.Equal(21, Regex.Matches(shown, @"TK \d\d - .*: Demoalarm").Count);
        }

        [Fact]
        public void J06_TheBlockAlarmsNameTheirKilns()
        {
            showKiln("Block 1", "TK 03 - 606");
            send("back");

            send("tap Show block alarms");

            Assert.Contains("== Block alarms (Demo) ==", shown);
            // Block alarms put the kiln's name before each alarm text.
            Assert.Contains("TK 03 - 606: Demoalarm TK 03 - 606", shown);
        }

        [Fact]
        public void J07_InterruptingADryingShowsTheStoppedState()
        {
            // A kiln interrupted here stays stopped for the rest of the run, so each state-change
            // test uses its own kiln.
            showKiln("Block 2", "TK 13 - Kanal");
            send("tap Change kiln state");
            Assert.Contains("Deacidification", shown);

            send("tap Interrupt drying");

            // After the interruption the status reads Stopped (break), and Continue drying is
            // among the offered changes.
            Assert.Contains("Stopped (break)", shown);
            Assert.Contains("Continue drying", shown);
        }

        [Fact]
        public void J07_ANewDryingTakesThePlannedDrying()
        {
            // The drying is interrupted first; HelperTests shows that StartNew is not offered
            // while a drying is running (StartedContinue).
            showKiln("Block 2", "TK 14 - Kanal");
            send("tap Change kiln state");
            send("tap Interrupt drying");

            send("tap Start new drying");
            Assert.Contains("== Choose planned drying (Demo) ==", shown);
            // The planned drying named Demo is picked and confirmed, after which the kiln reports
            // Started (new).
            send("tap Demo");
            send("tap OK");

            Assert.Contains("Started (new)", shown);
        }

        [Fact]
        public void J08_TheFunctionTestMirrorsTheFanSpeed()
        {
            showKiln("Block 1", "TK 02 - 603");
            send("tap Function test");
            send("tap Fan speed");

            // Choosing 50 % sets the fan speed, and the row then shows 50 in both value columns.
            send("50 %");

            Assert.Contains("Fan speed: | 50 | 50", shown);
        }

        [Fact]
        public void J10_TheNominalFinalMoistureIsSaved()
        {
            showKiln("Block 2", "TK 07 - VLSM");
            send("tap Nominal FMC");
            // The demo's "16,5", read whatever the phone's culture (here en-US).
            Assert.Contains("[entry: 16.5]", shown);

            // Typing into the Nominal entry saves the value and returns to the status page, which
            // shows it in en-US form.
            send("type Nominal 14.5");

            Assert.Contains("== Kiln status (Demo) ==", shown);
            Assert.Contains("Nominal FMC: | 14.5", shown);
        }

        /// <summary>
        /// An empty value and a non-number are each refused with the same alert title and a reason,
        /// the second quoting the input.
        /// </summary>
        [Theory]
        [InlineData("", "Missing numeric value")]
        [InlineData("abc", "Invalid numeric value: abc")]
        public void J10_TheNominalFinalMoistureRefusesAnEmptyOrNonNumericValue(string value, string refusal)
        {
            showKiln("Block 2", "TK 07 - VLSM");
            send("tap Nominal FMC");

            send("type Nominal " + value);

            Assert.Contains("Alert: Failed to change the settings", shown);
            Assert.Contains(refusal, shown);
        }

        [Fact]
        public void J11_TheDryingAssistantPreviewsASecondPointAndSaves()
        {
            showKiln("Block 2", "TK 09");
            send("tap Show drying assistant");

            // Toggling point 6 adds a second measuring point; the preview shows the resulting FMC
            // followed by two bracketed percentages.
            send("toggle 6");
            Assert.Matches(@"FMC = [\d.]+% \([\d.]+%, [\d.]+%\)", shown);
            send("tap OK");

            Assert.Contains("== Kiln status (Demo) ==", shown);
            // After saving, exactly two MP lines carry a '*', '=' or '+' marker in brackets.
            Assert.Equal(2, Regex.Matches(shown, @"MP 0\d \[%\]: \| [\d.]+ \([*=+]\)").Count);
        }

        [Fact]
        public void J11_TheDryingAssistantRefusesSwitchingOffEveryPoint()
        {
            showKiln("Block 4", "TK 25 - 1003");
            send("tap Show drying assistant");

            // Toggling 4 switches off the last point in use at TK 25, so OK is refused with a
            // message.
            send("toggle 4");
            send("tap OK");

            Assert.Contains("Select at least one measuring point", shown);
        }

        [Fact]
        public void J12_TheTrendChartShowsTheDemoSeries()
        {
            showKiln("Block 1", "TK 01 - 603");

            send("tap Show kiln trend (chart)");

            Assert.Contains("== Kiln trend (Demo) ==", shown);
            Assert.Matches(@"Drying guidance value TRF \[%\] \(\d+ points, last [\d.]+\)", shown);
            // The time axis ends now.
            var end = DateTime.MinValue;
            // The chart model is read on the UI thread through RunAndWait: the first axis's
            // Maximum, a DateTimeAxis double, is turned back into a DateTime.
            HostPlatform.RunAndWait(() => end = DateTimeAxis.ToDateTime(((StackLayout)((ContentPage)HostPlatform.GetVisiblePage()).Content).Children.OfType<PlotView>().Single().Model.Axes[0].Maximum));
            // Five minutes of slack leave room for the time the test itself takes.
            Assert.InRange(end, DateTime.Now.AddMinutes(-5), DateTime.Now);
        }

        [Fact]
        public void J13_TheTrendTableShowsMoreRowsOnRequest()
        {
            showKiln("Block 1", "TK 01 - 603");
            send("tap Show kiln trend (table)");
            // Rows are counted by a four-digit year, a time and a '|' separator; More must add
            // rows to that count.
            var rows = Regex.Matches(shown, @"\d{4} \d{1,2}:\d\d.* \|").Count;
            Assert.True(rows > 0);

            send("tap More");

            Assert.True(Regex.Matches(shown, @"\d{4} \d{1,2}:\d\d.* \|").Count > rows);
        }

        [Fact]
        public void J14_TheTrendPresetLeavesOutADeselectedTrend()
        {
            showKiln("Block 1", "TK 01 - 603");
            send("tap Show kiln trend (chart)");
            Assert.Contains("Temperature nominal [°C] (", shown);
            send("tap ...");
            send("Trend selection");

            // Deselecting a trend shows UnChecked beside it; back on the chart its series is gone
            // while the others remain.
            send("tap Temperature nominal");
            Assert.Contains("[image: UnChecked]  Temperature nominal", shown);
            send("back");

            Assert.DoesNotContain("Temperature nominal", shown);
            Assert.Contains("Drying guidance value TRF", shown);
            // The trend is selected again at the end because the preset outlives this test in the
            // shared settings.
            send("tap ...");
            send("Trend selection");
            send("tap Temperature nominal");
        }

        [Fact]
        public void J15_APhotoFromTheCameraIsListedAndShown()
        {
            // The page lists .jpg and .png files only.
            var image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // Five bytes are enough because the photo page shows only the byte count.
            File.WriteAllBytes(image, new byte[] { 1, 2, 3, 4, 5 });
            // The variable points the camera at this file; finally clears it and deletes the file
            // even when an assertion fails.
            Environment.SetEnvironmentVariable("SMARTCLIENT_CAMERA_IMAGE", image);
            try
            {
                showKiln("Block 3", "TK 17 - Classic");
                send("tap Show photos");
                Assert.Contains("No photos", shown);
                send("tap Take photo");
                // Medium is picked from the size choice, and a name is typed before OK.
                send("Medium");
                send("type Name: Stack");
                send("tap OK");
                Assert.Contains("Stack", shown);

                send("tap Stack");

                Assert.Contains("== Show photo (Demo) ==", shown);
                Assert.Contains("[image: 5 bytes]", shown);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SMARTCLIENT_CAMERA_IMAGE", null);
                File.Delete(image);
            }
        }

        [Fact]
        public void J15_WithoutACameraThePageSaysSo()
        {
            showKiln("Block 3", "TK 17 - Classic");
            send("tap Show photos");

            // With SMARTCLIENT_CAMERA_IMAGE unset, picking a photo ends in the No camera alert.
            send("tap Pick photo");

            Assert.Contains("Alert: Camera", shown);
            Assert.Contains("No camera available.", shown);
        }

        [Fact]
        public void J15_APhotoWithoutANameIsRefused()
        {
            // GetTempFileName creates an empty file, which is enough because only the missing name
            // is under test.
            var image = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("SMARTCLIENT_CAMERA_IMAGE", image);
            try
            {
                showKiln("Block 3", "TK 18 - Classic");
                send("tap Show photos");
                send("tap Take photo");
                send("Small");
                send("type Note: only a note");

                send("tap OK");

                Assert.Contains("Name must not be empty.", shown);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SMARTCLIENT_CAMERA_IMAGE", null);
                File.Delete(image);
            }
        }

        [Fact]
        public void J16_ANewLogBookEntryIsListed()
        {
            showKiln("Block 3", "TK 20 - Classic");
            send("tap Show log book entries");
            send("tap New entry");

            // The short text alone is enough to save; the list then shows it beside the demo's
            // existing entries, such as Demo 2.
            send("type Short Check the fans");
            send("tap OK");

            Assert.Contains("== Log book (Demo) ==", shown);
            Assert.Contains("Check the fans", shown);
            Assert.Contains("Demo 2", shown);
        }

        [Fact]
        public void J16_ClosingAnEntryRemovesItFromTheList()
        {
            showKiln("Block 3", "TK 21 - Classic");
            send("tap Show log book entries");
            send("tap Demo 1");

            // Changing the state from "in Bearbeitung" to "erledigt" closes the entry, which then
            // drops out of the list while Demo 2 stays.
            send("tap in Bearbeitung");
            send("erledigt");
            send("tap OK");

            Assert.DoesNotContain("Demo 1", shown);
            Assert.Contains("Demo 2", shown);
        }

        [Fact]
        public void J16_AnEntryWithoutShortTextIsRefused()
        {
            showKiln("Block 4", "TK 26 - 1003");
            send("tap Show log book entries");
            send("tap New entry");
            // Only the priority is changed, from normal to hoch, so the short text stays empty and
            // saving is refused.
            send("tap normal");
            send("hoch");

            send("tap OK");

            Assert.Contains("Alert: Save failed", shown);
            Assert.Contains("Please enter a short text.", shown);
        }

        [Fact]
        public void J17_TheOptionsKeepTheChosenRefreshIntervalThroughARefresh()
        {
            // A refresh each second: the page must not load the stored options over the choice.
            SettingsManager.Instance.RefreshIntervall = 1;
            try
            {
                showOptions();
                send("tap Refresh interval");
                send("15");
                // "wait 2" lets at least one refresh pass at the one-second interval; the chosen
                // 15 must still be shown rather than the stored 1.
                send("wait 2");
                Assert.Contains("Refresh interval [s] | 15", shown);
                send("tap OK");

                Assert.Equal(15, SettingsManager.Instance.RefreshIntervall);
            }
            finally
            {
                // The interval is set back to 10 in finally so later tests do not inherit the
                // changed value.
                SettingsManager.Instance.RefreshIntervall = 10;
            }
        }

        [Fact]
        public void J18_ResetReturnsToTheDemo()
        {
            showOptions();
            send("toggle Demo version");
            send("tap OK");
            showOptions();

            // After the demo has been left, confirming Zurücksetzen with OK resets the settings,
            // which brings the demo back and logs into it.
            send("tap Zurücksetzen");
            send("OK");

            Assert.Contains("Connecting", shown);
            Assert.Contains(" (Demo) ==", shown);
            Assert.True(SettingsManager.Instance.IsDemo);
        }

        [Fact]
        public void J19_TheAppLogIsWrittenToAFileAndCleared()
        {
            showOptions();
            send("tap ...");
            send("Logs");
            Assert.Contains("Logged in user", shown);

            send("tap Send");
            // Send writes the log to a file and reports its path on the "[mail]" line; the path is
            // cut from shown and the file is read to prove it holds the log.
            var file = Regex.Match(shown, @"\[mail\] Log written to (.*)").Groups[1].Value.Trim();
            Assert.Contains("Logged in user", File.ReadAllText(file));
            // Clear empties the log, so the login entry disappears from the page.
            send("tap Clear");

            Assert.DoesNotContain("Logged in user", shown);
        }

        [Fact]
        public void J20_TheAboutBoxNamesTheDemoCustomer()
        {
            send("tap ...");

            send("Info");

            // The Info entry of the menu opens an alert naming the demo customer.
            Assert.Contains("Alert: Info", shown);
            Assert.Contains("Customer: DEMO", shown);
        }
    }
}
