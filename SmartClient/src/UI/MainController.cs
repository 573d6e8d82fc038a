/*
 * Acts as the app-wide UI controller: it holds the platform and alarm-notification services
 * resolved from the Xamarin.Forms DependencyService, runs login, and opens the app's pages. Most
 * public Show methods wrap a private helper in try/catch, so a failure to build or push a page
 * becomes a localized alert plus an error log entry instead of an exception for the caller. Login
 * does its work inside the platform progress dialog. It detaches and stops the alarm listener,
 * closes the old session, logs in, reattaches the listener and saves the auto-login settings. Once
 * logged in, it replaces the login page with the block status page, plus the system alarm page
 * when alarms are pending. Alarm events from the kiln alarm info manager are passed to the
 * notification manager, which sets or clears the device notification.
 */
using System;
using System.Text;

using Xamarin.Forms;

using Plugin.Media.Abstractions;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Pages;

namespace SmartClient.UI
{
    /// <summary>
    /// Built only through Instance, because the constructor is private; callers reach the shared
    /// services and navigation through that one object.
    /// </summary>
    public class MainController : ISingleton
    {
        /// <summary>
        /// Both services are resolved once, in the constructor, and are then read through the two
        /// properties below and by the alarm event handlers.
        /// </summary>
        private readonly IKilnAlarmNotificationManager kilnAlarmNotificationManager;
        private readonly IPlattformManager plattformManager;

        public static MainController Instance
        {
            // Hands a factory for the private constructor to
            // Singleton<MainController>.GetInstance, which decides when the controller is actually
            // built.
            get { return Singleton<MainController>.GetInstance(() => new MainController()); }
        }

        public IKilnAlarmNotificationManager AlarmNotificationManager
        {
            get { return this.kilnAlarmNotificationManager; }
        }
        public IPlattformManager PlattformManager
        {
            get { return this.plattformManager; }
        }

        private MainController()
        {
            // DependencyService looks up the platform-specific implementation registered for each
            // interface, so the concrete Android or iOS class is chosen at run time.
            this.plattformManager = DependencyService.Get<IPlattformManager>();
            this.kilnAlarmNotificationManager = DependencyService.Get<IKilnAlarmNotificationManager>();
        }

        /// <summary>
        /// Returns the top page of the main page's navigation stack. Modal pages live in the
        /// separate modal stack, so a modal page on top is not what this returns.
        /// </summary>
        public ContentPage GetCurrentPage()
        {
            Page mainPage = Application.Current.MainPage;
            if (null != mainPage)
            {
                // For example, a stack of [BlockStatusPage, KilnStatusPage] has count 2, so index
                // 1 yields KilnStatusPage. Null comes back when there is no main page, the stack
                // is empty, or the top page is not a ContentPage, because the as-cast fails.
                int count = mainPage.Navigation.NavigationStack.Count;
                if (1 <= count)
                {
                    return mainPage.Navigation.NavigationStack[count - 1] as ContentPage;
                }
            }
            return null;
        }

        /// <summary>
        /// Demo mode wins over any certificate name. A missing or whitespace-only certificate
        /// customer name yields null, which showAbout and showLoginErrorMessage treat as "no
        /// customer line".
        /// </summary>
        public string GetCustomerName()
        {
            string customerName = null;

            if (SettingsManager.Instance.IsDemo)
            {
                customerName = "DEMO";
            }
            else if (!string.IsNullOrWhiteSpace(CertManager.Instance.ClientCustomerName))
            {
                customerName = CertManager.Instance.ClientCustomerName;
            }

            return customerName;
        }

        public Page GetMainPage(Action onAfterManagerFactoryInitialize)
        {
            // The notification manager is initialized with the caller's callback before the first
            // page exists, so alarm notifications are set up before login starts.
            this.kilnAlarmNotificationManager.Initialize(onAfterManagerFactoryInitialize);

            // Auto-login is requested and the certificate link is not forced. The page is wrapped
            // in a NavigationPage so later PushAsync and InsertPageBefore calls have a navigation
            // stack to work on.
            LoginPage loginPage = new LoginPage(true, false);
            return new NavigationPage(loginPage);
        }

        public void Login(LoginPage loginPage, string loginName, string password, string server, string certLink)
        {
            try
            {
                // Written by the work delegate and read by the success delegate; the closure
                // shares this local between the two.
                var countUnacknowledgedAlarms = 0;

                // The delegates are, in order: the login work, the follow-up on success, and the
                // handler that receives the work's exception.
                PlattformManager.ShowProgressDialog(
                    LanguageProvider.Instance.GetText(LanguageItems.LoginScreen.Connecting),
                    () => countUnacknowledgedAlarms = this.loginAndGetUnacknowledgedAlarms(loginName, password, server, certLink),
                    () =>
                    {
                        // Only a login whose work succeeded counts as logged in.
                        ManagerFactory.Instance.IsLoggedIn = true;
                        ManagerFactory.Instance.LoggedInUserName = loginName;
                        // showBlockStatus edits the navigation stack, so it is marshalled onto the
                        // UI thread.
                        ScreenHelper.RunOnUIThread(() =>
                        {
                            this.showBlockStatus(loginPage, countUnacknowledgedAlarms);
                        });
                    },
                    (ex) =>
                    {
                        this.showLoginErrorMessage(loginPage, ex);
                    },
                    null
                );
            }
            catch (Exception ex)
            {
                // This catches only what ShowProgressDialog throws itself; exceptions from the
                // login work go to the error delegate above.
                var outerMessage = LanguageProvider.Instance.GetText(LanguageItems.Global.FailedToLogin);
                MBAlertDialog.ShowOkOnlyAsync(loginPage, outerMessage, ex.Message);
                SettingsManager.Instance.LogNow(LogEntryType.Error, outerMessage, ex);
            }
        }

        /// <summary>
        /// The public Show methods below share one pattern: a private helper builds the page and
        /// pushes it, and any exception is turned into a localized "show failed" alert titled with
        /// the page name and written to the log.
        /// </summary>
        public void ShowAbout(ContentPage context)
        {
            try
            {
                this.showAbout(context);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.About.Info, ex);
            }
        }

        public void ShowAddDryingPhoto(ContentPage context, Kiln kiln, MediaFile mediaFile)
        {
            try
            {
                showAddDryingPhotoPage(context, kiln, mediaFile);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.AddPhoto, ex);
            }
        }

        public void ShowAddLogBookEntry(ContentPage context, Kiln kiln)
        {
            try
            {
                showAddLogBookEntry(context, kiln);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.LogBook, ex);
            }
        }

        public void ShowAddLogBookEntryPhoto(ContentPage context, Kiln kiln, LogBookEntryIn logBookEntry, MediaFile mediaFile,
                                            System.Collections.Generic.List<LogBookEntryDocumentOut> documents,
                                            System.Collections.Generic.Dictionary<System.Guid, byte[]> newOrChangedContentByDocumentId,
                                            System.Action onChangeMade)
        {
            try
            {
                showAddLogBookEntryPhotoPage(context, kiln, logBookEntry, mediaFile, documents, newOrChangedContentByDocumentId, onChangeMade);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.AddPhoto, ex);
            }
        }

        public void ShowBlockAlarms(ContentPage context, Block block)
        {
            try
            {
                showBlockAlarms(context, block);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.BlockAlarm, ex);
            }
        }

        public void ShowChangeNomFinalMoisture(ContentPage context, Kiln kiln, string currentValueText)
        {
            try
            {
                // The value is read with either decimal separator, whatever the phone's culture. Text
                // that does not parse throws and is reported as a failure to show the page.
                var currentValue = double.Parse(currentValueText.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                showChangeNomFinalMoisture(context, kiln, currentValue);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.ChangeNomFinalMoisture, ex);
            }
        }

        public void ShowDryingAssistant(ContentPage context, Kiln kiln)
        {
            try
            {
                showDryingAssistant(context, kiln);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.DryingAssistantSetting, ex);
            }
        }

        public void ShowDryingPhotos(ContentPage context, Kiln kiln)
        {
            try
            {
                showDryingPhotos(context, kiln);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.Photos, ex);
            }
        }

        public void ShowFunctionTest(ContentPage context, Kiln kiln)
        {
            try
            {
                showFunctionTest(context, kiln);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.FunctionTest, ex);
            }
        }

        public void ShowKilnAlarms(ContentPage context, string kilnAlias)
        {
            try
            {
                showKilnAlarms(context, kilnAlias);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.KilnAlarm, ex);
            }
        }

        public void ShowKilnStatus(ContentPage context, string kilnAlias)
        {
            try
            {
                showKilnStatus(context, kilnAlias);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.KilnStatus, ex);
            }
        }

        public void ShowKilnStatusChange(ContentPage context, string kilnAlias)
        {
            try
            {
                showKilnStatusChange(context, kilnAlias);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.KilnStatusChange, ex);
            }
        }

        public void ShowKilnTrendGraphic(ContentPage context, string kilnAlias)
        {
            try
            {
                showKilnTrendGraphic(context, kilnAlias);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.KilnTrend, ex);
            }
        }

        public void ShowKilnTrendTable(ContentPage context, string kilnAlias)
        {
            try
            {
                showKilnTrendTable(context, kilnAlias);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.KilnTrend, ex);
            }
        }

        public void ShowLog(ContentPage context)
        {
            try
            {
                // Unlike the other wrappers, failures here use a fixed English message and are not
                // written to the log.
                showLog(context);
            }
            catch (Exception ex)
            {
                MBAlertDialog.ShowShowFailedAsync(context, "Failed to show log page", ex);
            }
        }

        public void ShowLogBookEntries(ContentPage context, Kiln kiln)
        {
            try
            {
                showLogBookEntries(context, kiln);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.LogBook, ex);
            }
        }

        public void ShowLogBookEntryPhotosModal(ContentPage context, Kiln kiln, LogBookEntryIn logBookEntry,
                                                System.Collections.Generic.List<LogBookEntryDocumentOut> documents,
                                                System.Collections.Generic.Dictionary<System.Guid, byte[]> newOrChangedContentByDocumentId,
                                                System.Action onChangeMade)
        {
            try
            {
                showLogBookEntryPhotosModal(context, kiln, logBookEntry, documents, newOrChangedContentByDocumentId, onChangeMade);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.Photos, ex);
            }
        }

        public void ShowLogin(ContentPage context, bool autoLoginIfPossible, bool showCertLinkRegardlessOfExistance = false)
        {
            try
            {
                showLogin(context, autoLoginIfPossible, showCertLinkRegardlessOfExistance);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.Login, ex);
            }
        }

        public void ShowOptions(ContentPage context)
        {
            try
            {
                showOptions(context);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.Options, ex);
            }
        }

        public void ShowShowPhoto(ContentPage context, Kiln kiln, string documentName, ImageSource photo)
        {
            try
            {
                showShowPhoto(context, kiln, documentName, photo);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.ShowPhoto, ex);
            }
        }

        /// <summary>
        /// Has no context page; it finds the current page itself and opens the system alarm page
        /// only while logged in.
        /// </summary>
        public void ShowSystemAlarms()
        {
            ContentPage currentPage = null;

            try
            {
                // On return, currentPage holds the page that was found, or null when the user is
                // not logged in or no page was found.
                showSystemAlarms(out currentPage);
            }
            catch (Exception ex)
            {
                // Without a page to show an alert on, the exception is dropped with no alert and
                // no log entry.
                if (null != currentPage)
                {
                    this.showShowFailedAndLog(currentPage, LanguageItems.ActivityTitles.SystemAlarm, ex);
                }
            }
        }

        public void ShowSystemAlarms(ContentPage context)
        {
            try
            {
                showSystemAlarms(context);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.SystemAlarm, ex);
            }
        }

        public void ShowTrendSelection(ContentPage context, bool showSelectionForTable)
        {
            // There is no try/catch here, so an exception while building the page reaches the
            // caller.
            this.showTrendSelection(context, showSelectionForTable);
        }

        public void ShowUpdateLogBookEntry(ContentPage context, Kiln kiln, System.Guid logBookEntryId)
        {
            try
            {
                showUpdateLogBookEntry(context, kiln, logBookEntryId);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(context, LanguageItems.ActivityTitles.LogBook, ex);
            }
        }

        /// <summary>
        /// Each call gets a fresh Guid for the new photo. The NavigationPage gives the modal its
        /// own navigation bar and stack. The push task is not awaited, so the wrapper's catch sees
        /// only exceptions thrown before the first await, such as ones from the page constructor.
        /// </summary>
        private static void showAddDryingPhotoPage(ContentPage context, Kiln kiln, MediaFile mediaFile)
        {
            var page = new AddDryingPhotoPage(kiln, mediaFile, System.Guid.NewGuid());
            var modalNavigationPage = new NavigationPage(page);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        private static void showAddLogBookEntry(ContentPage context, Kiln kiln)
        {
            var addOrUpdateLogBookEntryPage = new AddOrUpdateLogBookEntryPage(kiln);
            var modalNavigationPage = new NavigationPage(addOrUpdateLogBookEntryPage);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        private static void showAddLogBookEntryPhotoPage(ContentPage context, Kiln kiln, LogBookEntryIn logBookEntry, MediaFile mediaFile,
                                                         System.Collections.Generic.List<LogBookEntryDocumentOut> documents,
                                                         System.Collections.Generic.Dictionary<System.Guid, byte[]> newOrChangedContentByDocumentId,
                                                         System.Action onChangeMade)
        {
            // As with the drying photo, a new Guid is created for the photo. The documents list,
            // the content dictionary and the change callback are handed to the page, so it works
            // on the caller's own collections.
            var page = new AddLogBookEntryPhotoPage(kiln, logBookEntry, mediaFile, System.Guid.NewGuid(), documents, newOrChangedContentByDocumentId, onChangeMade);
            var modalNavigationPage = new NavigationPage(page);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        private static void showBlockAlarms(ContentPage context, Block block)
        {
            // The page gets only the block's Id. A null block throws here, and ShowBlockAlarms
            // reports the failure.
            BlockAlarmPage page = new BlockAlarmPage(block.Id);
            // Plain pages use PushAsync with animation on the caller's stack, so the back button
            // returns to the caller. Edit and add pages, by contrast, are pushed modally inside
            // their own NavigationPage.
            context.Navigation.PushAsync(page, true);
        }

        private static void showChangeNomFinalMoisture(ContentPage context, Kiln kiln, double currentValue)
        {
            var page = new ChangeNomFinalMoisturePage(kiln, currentValue);
            var modalNavigationPage = new NavigationPage(page);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        private static void showDryingAssistant(ContentPage context, Kiln kiln)
        {
            var page = new KilnDryingAssistantPage(kiln);
            var modalNavigationPage = new NavigationPage(page);
            context.Navigation.PushModalAsync(modalNavigationPage, true);
        }

        private static void showDryingPhotos(ContentPage context, Kiln kiln)
        {
            var page = new DryingPhotosPage(kiln, false);
            context.Navigation.PushAsync(page, true);
        }

        private static void showFunctionTest(ContentPage context, Kiln kiln)
        {
            var page = new FunctionTestPage(kiln);
            context.Navigation.PushAsync(page, true);
        }

        private static void showKilnAlarms(ContentPage context, string kilnAlias)
        {
            var page = new KilnAlarmPage(kilnAlias);
            context.Navigation.PushAsync(page, true);
        }

        private static void showKilnStatus(ContentPage context, string kilnAlias)
        {
            var page = new KilnStatusPage(kilnAlias);
            context.Navigation.PushAsync(page, true);
        }

        private static void showKilnStatusChange(ContentPage context, string kilnAlias)
        {
            var page = new KilnStatusChangePage(kilnAlias);
            context.Navigation.PushAsync(page, true);
        }

        private static void showKilnTrendGraphic(ContentPage context, string kilnAlias)
        {
            var page = new KilnTrendGraphicPage(kilnAlias);
            context.Navigation.PushAsync(page, true);
        }

        private static void showKilnTrendTable(ContentPage context, string kilnAlias)
        {
            var page = new KilnTrendTablePage(kilnAlias);
            context.Navigation.PushAsync(page, true);
        }

        private static void showLog(ContentPage context)
        {
            var page = new LogTablePage();
            context.Navigation.PushAsync(page, true);
        }

        private static void showLogBookEntries(ContentPage context, Kiln kiln)
        {
            var page = new LogBookEntriesPage(kiln);
            context.Navigation.PushAsync(page, true);
        }

        private static void showLogBookEntryPhotosModal(ContentPage context, Kiln kiln, LogBookEntryIn logBookEntry,
                                                        System.Collections.Generic.List<LogBookEntryDocumentOut> documents,
                                                        System.Collections.Generic.Dictionary<System.Guid, byte[]> newOrChangedContentByDocumentId,
                                                        System.Action onChangeMade)
        {
            var logBookEntryPhotosPage = new LogBookEntryPhotosPage(kiln, logBookEntry, true, documents, newOrChangedContentByDocumentId, onChangeMade);
            var modalNavigationPage = new NavigationPage(logBookEntryPhotosPage);
            context.Navigation.PushModalAsync(modalNavigationPage, true);
        }

        private static void showLogin(ContentPage context, bool autoLoginIfPossible, bool showCertLinkRegardlessOfExistance)
        {
            // Makes the new login page the root, then pops everything above it. For example,
            // [BlockStatus, KilnStatus] becomes [Login, BlockStatus, KilnStatus] and then [Login].
            // An empty stack makes the index throw, which ShowLogin reports.
            LoginPage loginPage = new LoginPage(autoLoginIfPossible, showCertLinkRegardlessOfExistance);
            context.Navigation.InsertPageBefore(loginPage, context.Navigation.NavigationStack[0]);
            context.Navigation.PopToRootAsync(true);
        }

        private static void showOptions(ContentPage context)
        {
            // The calling page is handed to the options page, which is what lets showAbout detect
            // an OptionsPage context.
            var optionsPage = new OptionsPage(context);
            var modalNavigationPage = new NavigationPage(optionsPage);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        private static void showShowPhoto(ContentPage context, Kiln kiln, string documentName, ImageSource photo)
        {
            var page = new ShowPhotoPage(kiln, documentName, photo);
            context.Navigation.PushAsync(page, true);
        }

        private static void showSystemAlarms(ContentPage context)
        {
            // If the caller already is a system alarm page, nothing is pushed, so repeated alarm
            // prompts do not stack duplicate pages.
            if (!(context is SystemAlarmPage))
            {
                var page = new SystemAlarmPage();
                context.Navigation.PushAsync(page, true);
            }
        }

        private static void showUpdateLogBookEntry(ContentPage context, Kiln kiln, System.Guid logBookEntryId)
        {
            var addOrUpdateLogBookEntryPage = new AddOrUpdateLogBookEntryPage(kiln, logBookEntryId);
            var modalNavigationPage = new NavigationPage(addOrUpdateLogBookEntryPage);
            context.Navigation.PushModalAsync(modalNavigationPage);
        }

        #region private Methods to access managers

        /// <summary>
        /// Runs inside the progress dialog's work delegate, so its exceptions reach
        /// showLoginErrorMessage through Login.
        /// </summary>
        private void login(string loginName, string password, string server, string certLink)
        {
            if (!SettingsManager.Instance.IsDemo)
            {
                // The client certificate is set from the link before any server call; demo mode
                // skips this step.
                CertManager.Instance.SetClientCertificate(certLink);
            }

            // Detaching before reattaching below keeps the handlers from being attached twice
            // across repeated logins. Removing a handler that was never attached does nothing for
            // a standard event.
            ManagerFactory.Instance.KilnAlarmInfoManager.UnacknowledgedAlarms -= this.onUnacknowledgedAlarms;
            ManagerFactory.Instance.KilnAlarmInfoManager.AllAlarmsAcknowledged -= this.onAllAlarmsAcknowledged;
            ManagerFactory.Instance.KilnAlarmInfoManager.StopListen();

            // The previous session and alarm listening end before the new login. If Helper.Login
            // throws, listening stays stopped, the handlers stay detached, and the server and
            // auto-login settings are not updated.
            ManagerFactory.Instance.SessionManager.CloseSession();
            ManagerFactory.Instance.IsDemo = SettingsManager.Instance.IsDemo;

            Helper.Login(loginName, password, server, this.plattformManager.GetDeviceId());

            // The server is saved only after Helper.Login returns, so a failed attempt never
            // replaces the last working server.
            SettingsManager.Instance.Server = server;

            ManagerFactory.Instance.KilnAlarmInfoManager.UnacknowledgedAlarms += this.onUnacknowledgedAlarms;
            ManagerFactory.Instance.KilnAlarmInfoManager.AllAlarmsAcknowledged += this.onAllAlarmsAcknowledged;
            ManagerFactory.Instance.KilnAlarmInfoManager.StartListen();

            // The password is kept for auto-login, and a later LoginPage with auto-login enabled
            // can use it.
            SettingsManager.Instance.UseAutoLogin = true;
            SettingsManager.Instance.AutoLoginUserName = loginName;
            SettingsManager.Instance.AutoLoginPassword = password;

            SettingsManager.Instance.LogNow(LogEntryType.Info, String.Format("Logged in user '{0}'", loginName));
        }

        private int loginAndGetUnacknowledgedAlarms(string loginName, string password, string server, string certLink)
        {
            this.login(loginName, password, server, certLink);
            // The count is read after listening has restarted in login, so it reflects the new
            // session.
            return ManagerFactory.Instance.KilnAlarmInfoManager.GetUnacknowledgedAlarms();
        }

        private void showAbout(ContentPage context)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Helper.GetAppTitle());
            sb.AppendLine(LanguageProvider.Instance.GetText(LanguageItems.About.Version) + ": " + Helper.GetAppVersion());

            var appBuildTime = Helper.GetAppBuildTime();
            if (appBuildTime.HasValue)
            {
                sb.AppendLine(Helper.FormatDateTime(appBuildTime.Value));
            }

            var customerName = this.GetCustomerName();
            if (null != customerName)
            {
                // The demo name gets one blank line before the customer line and a real customer
                // name gets two. For example, "DEMO" produces "\nCustomer: DEMO".
                if (!customerName.Equals("DEMO", StringComparison.CurrentCultureIgnoreCase))
                {
                    sb.AppendLine();
                }
                sb.AppendLine();
                sb.AppendLine(LanguageProvider.Instance.GetText(LanguageItems.About.Customer) + ": " + customerName);
            }

            // The device id hash and the registered device token are shown only when About is
            // opened from the options page; each one is skipped when blank.
            var optionPage = context as OptionsPage;
            if (optionPage != null)
            {
                var sessionManager = ManagerFactory.Instance.SessionManager;

                var deviceIdHash = sessionManager.DeviceIdHash;
                if (!string.IsNullOrWhiteSpace(deviceIdHash))
                {
                    sb.AppendLine();
                    sb.AppendLine("Device-Id: " + deviceIdHash);
                }

                var registeredDeviceToken = sessionManager.RegisteredDeviceToken;
                if (!string.IsNullOrWhiteSpace(registeredDeviceToken))
                {
                    sb.AppendLine();
                    sb.AppendLine("Device-Token: " + registeredDeviceToken);
                }
            }

            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(Helper.GetAppCopyright());

            MBAlertDialog.ShowOkOnlyAsync(context, LanguageProvider.Instance.GetText(LanguageItems.About.Info), sb.ToString());
        }

        /// <summary>
        /// Rebuilds the stack under the login page. For example, [Login] becomes [BlockStatus,
        /// Login]. With 3 unacknowledged alarms it becomes [BlockStatus, SystemAlarm, Login], and
        /// PopAsync(false) then removes Login without animation, so SystemAlarm shows and back
        /// leads to BlockStatus.
        /// </summary>
        private void showBlockStatus(LoginPage loginPage, int countUnacknowledgedAlarms)
        {
            try
            {
                var blockStatusPage = new BlockStatusPage();
                loginPage.Navigation.InsertPageBefore(blockStatusPage, loginPage);

                if (countUnacknowledgedAlarms > 0)
                {
                    var systemAlarmPage = new SystemAlarmPage();
                    loginPage.Navigation.InsertPageBefore(systemAlarmPage, loginPage);
                }

                loginPage.Navigation.PopAsync(false);
            }
            catch (Exception ex)
            {
                this.showShowFailedAndLog(loginPage, LanguageItems.ActivityTitles.BlockStatus, ex);
            }
        }

        private void showLoginErrorMessage(LoginPage loginPage, Exception ex)
        {
            var detailMessage = default(string);
            var customerName = this.GetCustomerName();

            // Without a customer name, only the exception message is shown. Otherwise the
            // localized "customer name" label and the name come first, then a blank line, then the
            // message.
            if (string.IsNullOrWhiteSpace(customerName))
            {
                detailMessage = ex.Message;
            }
            else
            {
                detailMessage = $"{LanguageProvider.Instance.GetText(LanguageItems.Global.CustomerName)}: {customerName}{Environment.NewLine}{Environment.NewLine}{ex.Message}";
            }

            // This uses the non-async ShowOkOnly, unlike the other dialogs in this class.
            MBAlertDialog.ShowOkOnly(loginPage, LanguageProvider.Instance.GetText(LanguageItems.Global.FailedToLogin),
                                        detailMessage);
        }

        private void showShowFailedAndLog(ContentPage context, LanguageItem pageTitle, Exception ex)
        {
            // The same text, "<page title>: <show failed>", is used both for the dialog title and
            // for the log entry.
            var message = LanguageProvider.Instance.GetText(pageTitle) + ": " + LanguageProvider.Instance.GetText(LanguageItems.Global.ShowFailed);
            MBAlertDialog.ShowOkOnlyAsync(context, message, ex);
            SettingsManager.Instance.LogNow(LogEntryType.Error, message, ex);
        }

        private void showSystemAlarms(out ContentPage currentPage)
        {
            // Set first so the caller sees null on every early exit, including an exception from
            // GetCurrentPage.
            currentPage = null;

            if (ManagerFactory.Instance.IsLoggedIn)
            {
                currentPage = this.GetCurrentPage();
                if (null != currentPage)
                {
                    // This goes through the public overload, so a failure to show the page is
                    // reported there and does not reach the outer catch.
                    this.ShowSystemAlarms(currentPage);
                }
            }
        }

        private void showTrendSelection(ContentPage context, bool showSelectionForTable)
        {
            TrendSelectionPage page = new TrendSelectionPage(showSelectionForTable);
            // Pushed without an animation flag and with no try/catch around it; see
            // ShowTrendSelection.
            context.Navigation.PushAsync(page);
        }

        /// <summary>
        /// Attached to the alarm info manager during login. Exceptions are logged and not rethrown,
        /// so a notification failure does not propagate into the code that raised the event.
        /// </summary>
        private void onAllAlarmsAcknowledged(object sender, EventArgs e)
        {
            try
            {
                this.kilnAlarmNotificationManager.ClearAlarmNotification();
            }
            catch (Exception ex)
            {
                // Concatenating ex writes its full ToString, including the stack trace, into the
                // log.
                SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to handle clearing of alarms. Err: " + ex);
            }
        }

        private void onUnacknowledgedAlarms(object sender, UnacknowledgedAlarmsEventArgs e)
        {
            try
            {
                // Passes the event's alarm count on to the notification manager. For example, a
                // count of 2 is handed over unchanged.
                this.kilnAlarmNotificationManager.SetAlarmNotification(e.Count);
            }
            catch (Exception ex)
            {
                SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to handle unacknowledged alarms. Err: " + ex);
            }
        }

        #endregion
    }
}
