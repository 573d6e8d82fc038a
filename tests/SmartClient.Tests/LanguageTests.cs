using System;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The texts of the screens: the language of the options and a language without texts. The
    /// settings live in $HOME (Mono reads it at start), so the run points HOME at a temporary folder.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void ChangingTheLanguageChangesTheTexts()
        {
            withLanguage("DE", () =>
            {
                Assert.Equal("Abbrechen", LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel));
                // The kiln states and state changes, too.
                Assert.Equal("Gestoppt (Pause)", Helper.GetTextToDryingStatusMainNetPC(clsEnumsDryingStatusMainNetPC.StoppedBreak));
                Assert.Equal("Neue Trocknung starten", Helper.GetTextToStateChange(KilnStateChangeRequest.StartNew));
            });
            withLanguage("EN", () => Assert.Equal("Cancel", LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel)));
        }

        [Fact]
        public void UnknownLanguageShowsTheDefaultTextsAndIsNotOffered()
        {
            withLanguage("FR", () =>
            {
                Assert.Equal(LanguageItems.Global.Cancel.DefaultText, LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel));
                Assert.Null(LanguageProvider.Instance.GetLanguageFromIsoCode("FR"));
                Assert.Null(LanguageProvider.Instance.GetGermanName("FR"));
            });
        }

        private static void withLanguage(string isoCode, Action test)
        {
            var settingsManager = SettingsManager.Instance;
            var previous = settingsManager.LanguageIsoCode;
            settingsManager.LanguageIsoCode = isoCode;
            try
            {
                test();
            }
            finally
            {
                settingsManager.LanguageIsoCode = previous;
            }
        }
    }
}
