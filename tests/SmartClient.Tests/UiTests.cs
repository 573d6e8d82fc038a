/*
 * These tests drive Xamarin.Forms pages through HostPlatform, which after Init provides a UI
 * thread (Ui, RunAndWait) and exposes the shown dialogs through Dialogs.Top. One theory answers an
 * ok/cancel alert and checks which callback ran and the localized button labels. One fact gathers
 * every image RessourceProvider serves and opens each stream. The last fact uses RefreshingPage to
 * show that a page which leaves and comes back during a running refresh pass still ends up with a
 * single refresh worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.Host;
using SmartClient.UI;
using SmartClient.UI.Pages;
using Xamarin.Forms;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Rules of the UI pieces: the message boxes, the embedded images and the pages' cyclic refresh.
    /// </summary>
    public class UiTests
    {
        [Theory]
        [InlineData(0, "ok")]
        [InlineData(1, "cancel")]
        public async Task OkCancelRunsTheActionOfTheAnswer(int choice, string expected)
        {
            HostPlatform.Init();
            var page = new ContentPage { IsPlatformEnabled = true };
            string ran = null;

            var dialog = MBAlertDialog.ShowOkCancelAsync(page, "Title", "Message", () => ran = "ok", () => ran = "cancel");
            // The alert is taken from the host and answered on the UI thread, which completes the
            // dialog task so the await returns. Choice 0 is the first button (Ok) and choice 1 is
            // the second (Cancel), matching the order checked in Choices.
            var alert = HostPlatform.Dialogs.Top;
            HostPlatform.RunAndWait(() => alert.Answer(choice));
            await dialog;

            Assert.Equal(new[] { LanguageProvider.Instance.GetText(LanguageItems.Global.Ok), LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel) }, alert.Choices);
            Assert.Equal(expected, ran);
        }

        [Fact]
        public async Task EveryImageTheProviderServesIsEmbedded()
        {
            var provider = RessourceProvider.Instance;
            // The total of 27 is made up of 5 alarm images, 4 log book images and 4
            // order/selection images, so the kiln status values must yield 14 non-null images.
            var images = new[] { 1, 4, 8, 16, 32 }.Select(provider.GetAlarmImage)
                .Concat(Enum.GetValues(typeof(clsEnumsDryingStatusMainNetPC)).Cast<clsEnumsDryingStatusMainNetPC>().Select(provider.GetKilnStatusImage).Where(image => image != null))
                .Concat(new[] { true, false }.SelectMany(large => new[] { provider.GetOpenLogBookImage(large, true), provider.GetOpenLogBookImage(large, false) }))
                .Concat(new[] { provider.GetOrderImage(true), provider.GetOrderImage(false), provider.GetSelectionImage(true), provider.GetSelectionImage(false) })
                .ToList();

            Assert.Equal(27, images.Count);
            foreach (var image in images)
                Assert.NotNull(await ((StreamImageSource)image).Stream(CancellationToken.None));
        }

        [Fact]
        public void APageThatAppearsAgainDuringARefreshKeepsOneRefreshWorker()
        {
            HostPlatform.Init();
            var refreshIntervall = SettingsManager.Instance.RefreshIntervall;
            // The interval is set to 1 and restored in finally so later tests see the original
            // value.
            SettingsManager.Instance.RefreshIntervall = 1;
            var page = new RefreshingPage();
            try
            {
                HostPlatform.RunAndWait(page.SendAppearing);
                // With the gate closed, the pass started by Refresh blocks, so it is still running
                // when the page leaves and comes back. The spin-wait confirms that this pass has
                // begun.
                page.Gate.Reset();
                page.Refresh();
                Assert.True(SpinWait.SpinUntil(() => page.PassThreads.Count == 1, 5000));

                // The page leaves and comes back while its pass still runs.
                HostPlatform.Ui.Invoke(() =>
                {
                    page.SendDisappearing();
                    page.SendAppearing();
                });
                page.Gate.Set();
                // After the gate opens, 2.5 s lets further passes run. The first entry is the pass
                // from Refresh, and every later pass must share one thread id, with at least one
                // such pass.
                Thread.Sleep(2500);

                lock (page.PassThreads)
                    Assert.Single(page.PassThreads.Skip(1).Distinct());
            }
            finally
            {
                // Opening the gate first keeps a blocked pass from hanging the page's teardown.
                page.Gate.Set();
                HostPlatform.RunAndWait(page.SendDisappearing);
                SettingsManager.Instance.RefreshIntervall = refreshIntervall;
            }
        }

        /// <summary>A page whose refresh pass notes its thread and waits for the gate.</summary>
        private class RefreshingPage : PageBase
        {
            /// <summary>
            /// The gate starts open, so passes run straight through until the test closes it.
            /// </summary>
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);
            /// <summary>
            /// Refresh passes write the list under a lock on itself, and the test reads it under
            /// that same lock.
            /// </summary>
            public readonly List<int> PassThreads = new List<int>();

            public RefreshingPage()
            {
                // Each pass records its managed thread id and then waits on Gate.
                CyclicRefreshActivity = () =>
                {
                    lock (PassThreads)
                        PassThreads.Add(Thread.CurrentThread.ManagedThreadId);
                    Gate.Wait();
                };
            }

            public void Refresh() => ExecuteCyclicRefreshActivity();

            protected override string GetWindowTitle() => "Refreshing";
        }
    }
}
