/*
 * Login form with user name, password, server name and an optional certificate entry inside a
 * scroll view. On every appearance it reloads the stored auto-login credentials and server from
 * SettingsManager and refreshes whether an imported client certificate exists. It then shows or
 * hides the certificate entry and, on the first appearance only, may log in automatically. Logging
 * in passes the field texts to MainController.Login; a button-triggered login first resets the
 * sent device token. The certificate entry is shown when the constructor flag demands it or when
 * no imported certificate exists, and this is re-evaluated on every server name edit.
 */
using System;
using Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;

namespace SmartClient.UI.Pages
{
    public class LoginPage : PageBase
    {
        #region Private Fields

        /// <summary>
        /// Honoured only on the first appearance.
        /// </summary>
        private readonly bool autoLoginOnFirstAppearance;
        /// <summary>
        /// When true, the certificate entry stays visible even if an imported certificate exists.
        /// </summary>
        private readonly bool showCertLinkRegardlessOfExistance;
        private Label certLinkLabel;
        private StackLayout certLinkStackLayout;
        private Entry certLinkText;
        /// <summary>
        /// Refreshed from CertManager on each appearance; showOrHideCertLink decides from it.
        /// </summary>
        private bool importedCertFileExists;
        private Button loginButton;
        private Label loginNameLabel;
        private Entry loginNameText;
        private Label passwordLabel;
        private Entry passwordText;
        private StackLayout scrollStackLayout;
        private ScrollView scrollView;
        private Label serverNameLabel;
        private Entry serverNameText;

        #endregion

        #region Protected Properties

        protected override bool HasLoginMenuEntry => true;

        #endregion

        #region Public Constructors

        public LoginPage(bool autoLoginOnFirstAppearance,
            bool showCertLinkRegardlessOfExistance) :
            base(false)
        {
            this.autoLoginOnFirstAppearance = autoLoginOnFirstAppearance;
            this.showCertLinkRegardlessOfExistance = showCertLinkRegardlessOfExistance;
            // ReSharper disable once VirtualMemberCallInConstructor
            createControls();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// certLinkStackLayout is built here but not added; showOrHideCertLink inserts it later,
        /// giving the order name, password, server, certificate, button.
        /// </summary>
        private void createControls()
        {
            scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical
            };
            var loginNameStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            loginNameLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loginNameText = new Entry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            loginNameStackLayout.Children.Add(loginNameLabel);
            loginNameStackLayout.Children.Add(loginNameText);
            var passwordStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            passwordLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            passwordText = new Entry
            {
                IsPassword = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            passwordStackLayout.Children.Add(passwordLabel);
            passwordStackLayout.Children.Add(passwordText);
            var serverNameStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            serverNameLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Initial value only; onAppearing overwrites it from settings.
            serverNameText = new Entry
            {
                Text = "sc.server.example",  // Wert fest vorgegeben
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Subscribed after the initializer sets Text, so that first value fires nothing. The
            // assignment in onAppearing does fire it, after importedCertFileExists has already
            // been refreshed.
            serverNameText.TextChanged += onServerNameTextTextChanged;
            serverNameStackLayout.Children.Add(serverNameLabel);
            serverNameStackLayout.Children.Add(serverNameText);
            certLinkStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            certLinkLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            certLinkText = new Entry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            certLinkStackLayout.Children.Add(certLinkLabel);
            certLinkStackLayout.Children.Add(certLinkText);
            loginButton = new Button();
            loginButton.Clicked += onLoginButtonClicked;
            scrollStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            scrollStackLayout.Children.Add(loginNameStackLayout);
            scrollStackLayout.Children.Add(passwordStackLayout);
            scrollStackLayout.Children.Add(serverNameStackLayout);
            scrollStackLayout.Children.Add(loginButton);
            scrollView.Content = scrollStackLayout;
            RootStackLayout.Children.Add(scrollView);
        }

        /// <summary>
        /// Only the button path resets the sent device token; auto-login leaves it as is.
        /// </summary>
        private void login(bool isAutoLogin)
        {
            if (!isAutoLogin)
            {
                ManagerFactory.Instance.SessionManager.ResetSentDeviceToken();
            }
            // The certificate text is passed even while its entry is hidden.
            MainController.Instance.Login(this, loginNameText.Text, passwordText.Text,
                serverNameText.Text, certLinkText.Text);
        }

        private void onAppearing()
        {
            Title = "Login";
            if (FirstAppearance)
            {
                setLanguageTexts();
            }
            var settingsManager = SettingsManager.Instance;
            importedCertFileExists = CertManager.Instance.ImportedClientCertificateExists;  // Certificate implementation
            // Credentials are filled only with auto-login enabled; otherwise the fields keep their
            // earlier contents.
            if (settingsManager.UseAutoLogin)
            {
                loginNameText.Text = Helper.VarToStr(settingsManager.AutoLoginUserName);
                passwordText.Text = Helper.VarToStr(settingsManager.AutoLoginPassword);
            }
            // The server is overwritten on every appearance; outside demo an empty value falls
            // back to the fixed default, while in demo it may stay empty.
            serverNameText.Text = Helper.VarToStr(settingsManager.Server);
            if (!settingsManager.IsDemo && string.IsNullOrEmpty(serverNameText.Text))
            {
                serverNameText.Text = "sc.server.example";
            }
            // Must follow the certificate check above, which it reads.
            showOrHideCertLink();
            ShowRootControl();
            // Demo mode logs in regardless of user name or server. Otherwise UseAutoLogin, a
            // non-empty user name and a non-empty server are all required; e.g. auto-login on with
            // an empty name means no login. The password is never checked here.
            if (autoLoginOnFirstAppearance && FirstAppearance)
            {
                if (settingsManager.UseAutoLogin || settingsManager.IsDemo)
                {
                    if (!string.IsNullOrEmpty(loginNameText.Text) || settingsManager.IsDemo)
                    {
                        if (!string.IsNullOrEmpty(serverNameText.Text) || settingsManager.IsDemo)
                        {
                            login(true);
                        }
                    }
                }
            }
        }

        private void setLanguageTexts()
        {
            SetLanguageText(loginNameLabel, LanguageItems.LoginScreen.UserName, ModifyColonType.Colon);
            SetLanguageText(passwordLabel, LanguageItems.LoginScreen.Password, ModifyColonType.Colon);
            SetLanguageText(serverNameLabel, LanguageItems.LoginScreen.ServerName, ModifyColonType.Colon);
            SetLanguageText(certLinkLabel, LanguageItems.LoginScreen.Certificate, ModifyColonType.Colon);
            SetLanguageText(loginButton, LanguageItems.Global.Ok);
        }

        /// <summary>
        /// Flag set: show. Flag clear: show only when no imported certificate exists.
        /// </summary>
        private void showOrHideCertLink()
        {
            if (showCertLinkRegardlessOfExistance)
            {
                showCertLink();
            }
            else
            {
                if (importedCertFileExists)
                {
                    hideCertLink();
                }
                else
                {
                    showCertLink();
                }
            }
        }

        /// <summary>
        /// The Contains check makes repeated calls harmless; inserting at the button's index puts
        /// the entry directly above the button.
        /// </summary>
        private void showCertLink()
        {
            if (!scrollStackLayout.Children.Contains(certLinkStackLayout))
            {
                scrollStackLayout.Children.Insert(
                    scrollStackLayout.Children.IndexOf(loginButton),
                    certLinkStackLayout);
            }
        }

        /// <summary>
        /// Removing only when present lets this run on every text change.
        /// </summary>
        private void hideCertLink()
        {
            if (scrollStackLayout.Children.Contains(certLinkStackLayout))
            {
                scrollStackLayout.Children.Remove(certLinkStackLayout);
            }
        }

        #endregion

        #region Protected Methods

        protected override string GetWindowTitle()
        {
            // Localized title; onAppearing also assigns the fixed Title "Login" directly.
            return GetLangText(LanguageItems.ActivityTitles.Login);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        #endregion

        #region Event Handling

        private void onLoginButtonClicked(object sender, EventArgs e)
        {
            login(false);
        }

        /// <summary>
        /// The new text itself is not inspected, so the outcome depends only on the flag and
        /// importedCertFileExists.
        /// </summary>
        private void onServerNameTextTextChanged(object sender, TextChangedEventArgs e)
        {
            showOrHideCertLink();
        }

        #endregion
    }
}
