using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The texts of the screens: the language of the options, customer texts from the server and
    /// a language without texts. The settings live in $HOME (Mono reads it at start), so the run
    /// points HOME at a temporary folder.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void ChangingTheLanguageChangesTheTexts()
        {
            withLanguage("DE", () => Assert.Equal("Abbrechen", LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel)));
            withLanguage("EN", () => Assert.Equal("Cancel", LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel)));
        }

        [Fact]
        public void CustomerTextFromTheServerWinsOverTheLanguageText()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            string requestedPath = null;
            var answer = Task.Run(() =>
            {
                var context = server.GetContext();
                requestedPath = context.Request.Url.AbsolutePath;
                var body = Encoding.UTF8.GetBytes("[{\"Id\":\"" + LanguageItems.Global.Cancel.Id + "\",\"Text\":\"Verwerfen\"}]");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            var wasDemo = ManagerFactory.Instance.IsDemo;
            try
            {
                withLanguage("DE", () =>
                {
                    ManagerFactory.Instance.IsDemo = false;
                    LanguageProvider.Instance.SetCustomerLanguageItems("http://127.0.0.1:" + port);

                    Assert.Equal("/customerLanguageTexts/DE", requestedPath);
                    Assert.Equal("Verwerfen", LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel));
                    Assert.Equal("Speichern", LanguageProvider.Instance.GetText(LanguageItems.Global.Saving));
                });
            }
            finally
            {
                // The demo has no customer texts: loading them again clears the ones above.
                ManagerFactory.Instance.IsDemo = true;
                LanguageProvider.Instance.SetCustomerLanguageItems(null);
                ManagerFactory.Instance.IsDemo = wasDemo;
                server.Close();
            }
            Assert.True(answer.IsCompleted);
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
