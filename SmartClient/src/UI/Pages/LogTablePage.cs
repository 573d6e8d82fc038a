/*
 * Shows the stored log entries newest first, with Send and Clear buttons and a menu item that
 * switches between first-line and full entry text. The constructor builds the controls and
 * registers tryShowLog as the cyclic refresh activity. Appearing, clearing and toggling details
 * each call ExecuteCyclicRefreshActivity(true); tryShowLog runs showLog through
 * ScreenHelper.TryRefresh. showLog reads entries from SettingsManager, builds the list items, and
 * swaps them into the ListView on the UI thread. The showDetails flag is shared state read by
 * getInfoText and by the menu builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.UI.ItemTemplates;

namespace SmartClient.UI.Pages
{
    public class LogTablePage : PageBase
    {
        #region Private Fields

        /// <summary>
        /// Menu labels set in setLanguageTexts on first appearance; OnInfoMenuItemClicked
        /// recognises the toggle by comparing against them.
        /// </summary>
        private string hideDetailsText;
        private bool isDE;
        private ListView logsListView;
        /// <summary>
        /// False shows only the first line of each entry.
        /// </summary>
        private bool showDetails;
        private string showDetailsText;

        #endregion

        #region Protected Properties

        protected override bool HasLoginMenuEntry => false;

        protected override bool HasOptionsMenuEntry => false;  // show simple "send", not menu

        #endregion

        #region Public Constructors

        public LogTablePage() : base(false)
        {
            // ReSharper disable once VirtualMemberCallInConstructor
            createControls();
            // Assigned after createControls, because showLog needs logsListView.
            CyclicRefreshActivity = tryShowLog;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Error entries are red; every other type uses the default label colour.
        /// </summary>
        private static Color getInfoTextColor(LogEntry logEntry)
        {
            if (logEntry.EntryType == LogEntryType.Error)
            {
                return Color.Red;
            }
            return ScreenHelper.DefaultLabelTextColor;
        }

        private void createControls()
        {
            isDE = Helper.SystemLanguageIsDE();
            var clearButton = new Button
            {
                Text = isDE ? "Leeren" : "Clear"
            };
            clearButton.Clicked += onClearButtonClicked;
            var sendButton = new Button
            {
                Text = isDE ? "Senden" : "Send"
            };
            sendButton.Clicked += onSendButtonClicked;
            RootStackLayout.Children.Add(sendButton);
            RootStackLayout.Children.Add(clearButton);
            logsListView = new ListView
            {
                ItemsSource = new List<LogListViewItem>(),
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(LogListViewItemTemplate))
            };
            RootStackLayout.Children.Add(logsListView);
        }

        private string getInfoText(LogEntry logEntry)
        {
            // Ordinal search for the platform newline, e.g. "Connect failed" + NewLine + "details"
            // becomes "Connect failed" when details are hidden; text without a newline is returned
            // whole.
            int idx = logEntry.Text.IndexOf(Environment.NewLine, StringComparison.Ordinal);
            if (showDetails || idx < 0)
            {
                return logEntry.Text;
            }
            return logEntry.Text.Substring(0, idx);
        }

        private void onAppearing()
        {
            // Labels are set once, before the first refresh, so the menu items have text.
            if (FirstAppearance)
            {
                setLanguageTexts();
            }
            ExecuteCyclicRefreshActivity(true);
        }

        private async Task sendLogs()
        {
            try
            {
                // On iOS every modal page is popped one at a time, awaiting each pop until the
                // stack is empty, before the mail is sent.
                if (Helper.CurrentDevice == CurrentDevice.iOS)
                {
                    var mainPage = Application.Current.MainPage as NavigationPage;
                    if (mainPage != null)
                    {
                        while (mainPage.Navigation.ModalStack.Any())
                        {
                            await mainPage.Navigation.PopModalAsync(true);
                        }
                    }
                }
                MainController.Instance.PlattformManager.SendLogMail();
            }
            catch (Exception e)
            {
                string logText;
                if (Helper.SystemLanguageIsDE())
                {
                    logText = "Fehler beim Senden der Logs.";
                }
                else
                {
                    logText = "Failed to send logs.";
                }
                // The localized message and the exception both go to the alert.
                MBAlertDialog.ShowOkOnlyAsync(this, logText, e);
            }
        }
        
        private void setLanguageTexts()
        {
            isDE = Helper.SystemLanguageIsDE();
            if (isDE)
            {
                hideDetailsText = "Details ausblenden";
                showDetailsText = "Details anzeigen";
            }
            else
            {
                hideDetailsText = "Hide details";
                showDetailsText = "Show details";
            }
        }

        private void showLog()
        {
            // Newest first, so index 0 is the latest entry and the scroll below brings it into
            // view.
            var logEntries = SettingsManager.Instance.GetLogEntries()
                .OrderByDescending(logEntry => logEntry.TimeStamp).ToList();
            var listViewItems = logEntries.Select(logEntry =>
                new LogListViewItem(Helper.FormatDateTime(logEntry.TimeStamp, true),
                    Enum.GetName(typeof(LogEntryType), logEntry.EntryType),
                    getInfoText(logEntry), getInfoTextColor(logEntry))).ToList();
            // Items are built beforehand; only the assignment and scrolling run on the UI thread.
            ScreenHelper.RunOnUIThread(() =>
            {
                logsListView.ItemsSource = listViewItems;
                ShowRootControl();
                // An empty list has no item to scroll to.
                if (listViewItems.Any())
                {
                    logsListView.ScrollTo(listViewItems[0], ScrollToPosition.Start, true);
                }
            });
        }

        private void tryShowLog()
        {
            // TryRefresh gets showLog, a localized failure text and an action that calls
            // ExecuteCyclicRefreshActivity(true) again.
            ScreenHelper.TryRefresh(this, showLog,
                GetLangText(LanguageItems.Global.RefreshFailed), 
                () => ExecuteCyclicRefreshActivity(true));
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// One entry whose label names the opposite of the current state.
        /// </summary>
        protected override List<string> GetCustomOptionMenuItems()
        {
            var result = new List<string>();
            if (showDetails)
            {
                result.Add(hideDetailsText);
            }
            else
            {
                result.Add(showDetailsText);
            }
            return result;
        }

        protected override string GetWindowTitle()
        {
            return "Logs";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        protected override void OnInfoMenuItemClicked(string action)
        {
            // The toggle is matched by its text and followed by a refresh, so getInfoText applies
            // the new state; other actions go to the base page.
            if (action.Equals(showDetailsText) || action.Equals(hideDetailsText))
            {
                showDetails = !showDetails;
                ExecuteCyclicRefreshActivity(true);
            }
            else
            {
                base.OnInfoMenuItemClicked(action);
            }
        }

        #endregion

        #region Event Handling

        private void onClearButtonClicked(object sender, EventArgs e)
        {
            // Refreshing right after clearing shows the emptied list.
            SettingsManager.Instance.ClearLog();
            ExecuteCyclicRefreshActivity(true);
        }

        /// <summary>
        /// Exceptions from sending are caught inside sendLogs.
        /// </summary>
        private async void onSendButtonClicked(object sender, EventArgs e)
        {
            await sendLogs();
        }

        #endregion
    }
}
