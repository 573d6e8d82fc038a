using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.Host;
using SmartClient.UI;
using Xamarin.Forms;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// Rules of the UI pieces: the message boxes and the embedded images.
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
            var images = new[] { 1, 4, 8, 16, 32 }.Select(provider.GetAlarmImage)
                .Concat(Enum.GetValues(typeof(clsEnumsDryingStatusMainNetPC)).Cast<clsEnumsDryingStatusMainNetPC>().Select(provider.GetKilnStatusImage).Where(image => image != null))
                .Concat(new[] { true, false }.SelectMany(large => new[] { provider.GetOpenLogBookImage(large, true), provider.GetOpenLogBookImage(large, false) }))
                .Concat(new[] { provider.GetOrderImage(true), provider.GetOrderImage(false), provider.GetSelectionImage(true), provider.GetSelectionImage(false) })
                .ToList();

            Assert.Equal(27, images.Count);
            foreach (var image in images)
                Assert.NotNull(await ((StreamImageSource)image).Stream(CancellationToken.None));
        }
    }
}
