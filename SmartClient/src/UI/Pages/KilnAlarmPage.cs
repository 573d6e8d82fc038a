/*
 * Shows the active alarms of one kiln, picked from a chooser, in a list where selecting an entry
 * or pressing a button acknowledges alarms. The constructor builds the controls and registers
 * tryShowSelectedKiln as the page's cyclic refresh activity, which PageBase runs through
 * ExecuteCyclicRefreshActivity. Each refresh fills the kiln chooser on its first run only, loads
 * the alarms of the selected kiln and then swaps the list source on the UI thread. The acknowledge
 * handlers set SuspendCyclicRefreshActivity while they work and clear it afterwards.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.ItemTemplates;
using SmartClient.UI.Controls;

namespace SmartClient.UI.Pages
{
    public class KilnAlarmPage : PageBase
    {
        #region Private Fields

        /// <summary>
        /// Kiln handed to FillKilnChooser as the preselection on the first refresh; later refreshes
        /// keep whatever the user has chosen.
        /// </summary>
        private readonly string kilnToShowInitially;

        /// <summary>
        /// This button is not added to RootStackLayout here; it goes to
        /// ScreenHelper.ShowOrHideNoAlarms together with the list and the no-alarms label on each
        /// refresh.
        /// </summary>
        private Button acknowledgeAllAlarmsButton;
        private ListView alarmsListView;
        private Chooser<Kiln> kilnChooser;
        /// <summary>
        /// Set after the first FillKilnChooser call so that later cyclic refreshes do not refill
        /// the chooser and undo the user's selection.
        /// </summary>
        private bool kilnChooserFilled;
        private Label noAlarmsLabel;
        private Button showSystemAlarmsButton;

        #endregion Private Fields

        #region Public Constructors

        public KilnAlarmPage(string kilnToShowInitially) : base(false)
        {
            this.kilnToShowInitially = kilnToShowInitially;
            createControls();
            // Registered last because createControls must already have built every control that
            // the refresh touches.
            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.KilnAlarm);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        #endregion Protected Methods

        #region Private Methods

        private void createControls()
        {
            CreateChooser(LanguageItems.Global.ChooseKiln, onKilnChooserEntryChosen, out StackLayout kilnChooserStackLayout, out kilnChooser);
            RootStackLayout.Children.Add(kilnChooserStackLayout);

            acknowledgeAllAlarmsButton = new Button();
            acknowledgeAllAlarmsButton.Clicked += onAcknowledgeAllAlarmsButtonClicked;

            showSystemAlarmsButton = new Button();
            showSystemAlarmsButton.Clicked += onShowSystemAlarmsButtonClicked;
            RootStackLayout.Children.Add(showSystemAlarmsButton);

            noAlarmsLabel = new Label()
            {
                Text = GetLangText(LanguageItems.Global.NoAlarms),
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };

            // Starts with an empty source; showSelectedKiln replaces the whole ItemsSource on each
            // refresh rather than changing this list.
            alarmsListView = new ListView()
            {
                ItemsSource = new List<AlarmListViewItem>(),
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(AlarmListViewItemTemplate))
            };
            alarmsListView.ItemSelected += onAlarmsListViewItemSelected;

            RootStackLayout.Children.Add(alarmsListView);
        }

        private void onAppearing()
        {
            // Language texts are applied once, on the first appearance; every appearance then
            // starts a refresh.
            if (FirstAppearance)
            {
                setLanguageTexts();
            }

            ExecuteCyclicRefreshActivity(true);
        }

        private void setLanguageTexts()
        {
            SetLanguageText(showSystemAlarmsButton, LanguageItems.Global.ShowAllAlarms);
            SetLanguageText(acknowledgeAllAlarmsButton, LanguageItems.Global.AcknowledgeAllAlarms);
            SetLanguageText(noAlarmsLabel, LanguageItems.Global.NoAlarms);
        }

        private void showSelectedKiln()
        {
            if (!kilnChooserFilled)
            {
                FillKilnChooser(kilnChooser, kilnToShowInitially);
                kilnChooserFilled = true;
            }

            Kiln selectedKiln = kilnChooser.SelectedItem;
            List<AlarmListViewItem> itemSource;
            // With no kiln selected (for example an empty chooser), an empty list is shown instead
            // of querying alarms.
            if (selectedKiln == null)
            {
                itemSource = new List<AlarmListViewItem>();
            }
            else
            {
                List<KilnAlarmInfo> kilnAlarms = ManagerFactory.Instance.KilnAlarmInfoManager.GetKilnAlarms(selectedKiln.Id);
                itemSource = ScreenHelper.GetAlarmItemSource(kilnAlarms, true);
            }
            // Data is loaded on the calling thread; only the control updates are marshalled to the
            // UI thread.
            ScreenHelper.RunOnUIThread(() =>
            {
                alarmsListView.ItemsSource = itemSource;
                ScreenHelper.ShowOrHideNoAlarms(RootStackLayout, alarmsListView, noAlarmsLabel, acknowledgeAllAlarmsButton, itemSource);
                ShowRootControl();
            });
        }

        private void tryShowSelectedKiln()
        {
            ScreenHelper.TryRefresh(this, showSelectedKiln, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity(true), false);
        }

        private void onAcknowledgeAllAlarmsButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared in finally, so cyclic refreshing resumes even if
                // acknowledging throws.
                SuspendCyclicRefreshActivity = true;
                ScreenHelper.AcknowledgeAllAlarms(this, alarmsListView, ExecuteCyclicRefreshActivity);
            }
            finally
            {
                SuspendCyclicRefreshActivity = false;
            }
        }

        private void onAlarmsListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // The selected item is cast with as, so a selection that is not an
                // AlarmListViewItem, or a cleared selection, arrives as null.
                SuspendCyclicRefreshActivity = true;
                ScreenHelper.AcknowledgeSelectedAlarm(this, alarmsListView, e.SelectedItem as AlarmListViewItem, ExecuteCyclicRefreshActivity);
            }
            finally
            {
                SuspendCyclicRefreshActivity = false;
            }
        }

        private void onKilnChooserEntryChosen(object sender, EventArgs e)
        {
            // A new refresh is not started while one is still running, so a chooser change during
            // a refresh does not overlap with it.
            if (!CyclicRefreshActivityInProgress)
            {
                ExecuteCyclicRefreshActivity();
            }
        }

        private void onShowSystemAlarmsButtonClicked(object sender, EventArgs e)
        {
            MainController.Instance.ShowSystemAlarms(this);
        }
        #endregion Private Methods
    }
}
