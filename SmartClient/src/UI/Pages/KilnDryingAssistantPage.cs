/*
 * Edits the drying-assistant settings of one kiln: an on/off switch plus, for each moisture
 * measuring point, an EFK and a TRF switch. It also shows a preview of the resulting values when
 * the server supports it. The constructor builds the controls and registers tryShowSelectedKiln as
 * the cyclic refresh. Each refresh loads the settings, a preview and the measuring-point count,
 * then rebuilds or updates the rows on the UI thread while suppressCheckedChange keeps the toggle
 * handlers quiet. After the user toggles a switch, the OK item appears, changeMade blocks the back
 * button, and the preview is requested again. OK saves via getSettings and navigates back when
 * successful.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
    public class KilnDryingAssistantPage : PageBase
    {
        #region Private Fields

        /// <summary>
        /// Rows are created on demand and never removed, so this list can hold more rows than the
        /// current measuring-point count; only the first lastLoadedMPCount rows count.
        /// </summary>
        private readonly List<CustomMPRow> customMPRows;
        private readonly Kiln kilnToShow;

        private ToolbarItem cancelToolbarItem;
        /// <summary>
        /// True from the first user edit until a save or reload; while set, OnBackButtonPressed
        /// swallows the back button.
        /// </summary>
        private bool changeMade;
        private StackLayout customMPsHeaderStackLayout;
        private ScrollView customMPsScrollView;
        private StackLayout customMPsStackLayout;
        private Label efkPreviewLabel;
        /// <summary>
        /// Measuring-point count from the last successful refresh; getSettings reads only this many
        /// rows.
        /// </summary>
        private int lastLoadedMPCount;
        /// <summary>
        /// Settings from the last refresh. getSettings copies its Min and Max unchanged, and saving
        /// is skipped while it is still null.
        /// </summary>
        private DryingAssistantSettings lastLoadedSettings;

        private ToolbarItem okToolbarItem;
        /// <summary>
        /// Decided once in createControls from the server version; when false, the preview labels
        /// are never created and no preview is requested.
        /// </summary>
        private bool serverHasPreviewMethod;
        /// <summary>
        /// Set while a refresh sets switches from code, so the toggle handlers neither show the OK
        /// item nor request a preview for those changes.
        /// </summary>
        private bool suppressCheckedChange;

        private Label trfPreviewLabel;
        private Label useLabel;
        private CustomSwitch useSwitch;

        #endregion Private Fields

        #region Public Properties

        public override bool AlignToolbarItems => true;

        #endregion Public Properties

        #region Public Constructors

        public KilnDryingAssistantPage(Kiln kilnToShow) : base(true)
        {
            this.kilnToShow = kilnToShow;
            customMPRows = new List<CustomMPRow>();
            createControls();
            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Returns the middle index or indices of a zero-based list, or none for fewer than three
        /// points. For 4 points, 4/2 gives [2, 1]; for 5 it gives [2]; for 2 it gives [].
        /// </summary>
        private static IList<int> getMedianIndizes(int mpCount)
        {
            List<int> medianIndizes = new List<int>();
            if (mpCount > 2)
            {
                if (mpCount % 2 == 0)
                {
                    medianIndizes.Add(mpCount / 2);
                    medianIndizes.Add(mpCount / 2 - 1);
                }
                else
                {
                    medianIndizes.Add(mpCount / 2);
                }
            }
            return medianIndizes;
        }

        private void changeDryingAssistantSetting()
        {
            IPlattformManager plattformManager = MainController.Instance.PlattformManager;
            // The save runs under a progress dialog. An exception, including the
            // at-least-one-measuring-point check in getSettings, is shown in an alert. The
            // completion callback navigates back only on success.
            plattformManager.ShowProgressDialog(GetLangText(LanguageItems.DryingAssistantSettingScreen.ChangingSettings),
                saveDryingAssistantSetting,
                null,
                (ex) =>
                {
                    MBAlertDialog.ShowOkOnly(this, GetLangText(LanguageItems.DryingAssistantSettingScreen.FailedToChangeSettings), ex.Message);
                },
                navigateBackIfSuccessful);
        }

        private void createControls()
        {
            // The page is built once per instance, so a server version change is not picked up
            // until the page is created again.
            serverHasPreviewMethod = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 4, 0);

            RootStackLayout.Children.Add(new Label { Text = kilnToShow.Name });

            StackLayout usingDryingAssistantStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            useLabel = new Label() { Text = "TR-Assistent verwenden", VerticalOptions = LayoutOptions.CenterAndExpand };
            useSwitch = new CustomSwitch() { VerticalOptions = LayoutOptions.CenterAndExpand };
            useSwitch.Toggled += onUseSwitchToggled;
            usingDryingAssistantStackLayout.Children.Add(useLabel);
            usingDryingAssistantStackLayout.Children.Add(useSwitch);
            RootStackLayout.Children.Add(usingDryingAssistantStackLayout);

            if (serverHasPreviewMethod)
            {
                StackLayout previewStackLayout = new StackLayout() { Orientation = StackOrientation.Vertical };
                trfPreviewLabel = new Label();
                efkPreviewLabel = new Label();
                previewStackLayout.Children.Add(efkPreviewLabel);
                previewStackLayout.Children.Add(trfPreviewLabel);
                RootStackLayout.Children.Add(previewStackLayout);
            }

            customMPsScrollView = new ScrollView() { VerticalOptions = LayoutOptions.FillAndExpand, Orientation = ScrollOrientation.Vertical };
            customMPsHeaderStackLayout = new StackLayout() { Orientation = StackOrientation.Vertical };
            // Header columns are an empty label column, then EFK and TRF, weighted 2:1:1 to line
            // up with the rows from createMissingMPRows.
            var grid = GridCreator.GetGrid(new List<string>() { string.Empty, GetLangText(LanguageItems.Global.EFK), GetLangText(LanguageItems.Global.TRF) }, new List<double>() { 2, 1, 1 }, NamedSize.Small, FontAttributes.Bold, true, false, LayoutOptions.Start, out _);
            // The left padding is zeroed here and in each row so that the header and the rows
            // start at the same edge.
            grid.Padding = new Thickness(0, grid.Padding.Top, grid.Padding.Right, grid.Padding.Bottom);

            customMPsHeaderStackLayout.Children.Add(grid);
            RootStackLayout.Children.Add(customMPsHeaderStackLayout);

            customMPsStackLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            customMPsScrollView.Content = customMPsStackLayout;
            RootStackLayout.Children.Add(customMPsScrollView);

            okToolbarItem = new ToolbarItem
            {
                Text = GetLangText(LanguageItems.Global.Ok),
                Order = ToolbarItemOrder.Primary,
            };
            okToolbarItem.Clicked += onOkToolbarItemClicked;

            cancelToolbarItem = new ExtendedToolbarItem
            {
                Text = GetLangText(LanguageItems.Global.Cancel),
                Order = ToolbarItemOrder.Primary,
                ShowLeftOnToolbar = true
            };
            cancelToolbarItem.Clicked += onCancelToolbarItemClicked;
            // Cancel is placed first; the OK item is inserted only after a change, by
            // showOkToolbarItem.
            ToolbarItems.Insert(0, cancelToolbarItem);
        }

        /// <summary>
        /// Adds rows from the current row count up to countMPs, so a repeated call with the same or
        /// a smaller count creates nothing. Each new row's switches are wired to the toggle
        /// handlers.
        /// </summary>
        private void createMissingMPRows(int countMPs)
        {
            for (int i = customMPRows.Count; i < countMPs; i++)
            {
                var grid = GridCreator.GetGrid(NamedSize.Small, 2, 1, LayoutOptions.Start, out Label mpLabel, out CustomSwitch cbEFK, out CustomSwitch cbTRF);
                grid.Padding = new Thickness(0, grid.Padding.Top, grid.Padding.Right, grid.Padding.Bottom);
                cbEFK.Toggled += onCustomEFKSwitchToggled;
                cbTRF.Toggled += onCustomTRFSwitchToggled;

                customMPRows.Add(new CustomMPRow(grid, mpLabel, cbEFK, cbTRF));
            }
        }

        /// <summary>
        /// Builds settings from the switch states, using the zero-based row index as the
        /// measuring-point number. Both modes are forced to Custom, and Min and Max come from
        /// lastLoadedSettings. This requires a completed refresh, because lastLoadedSettings is
        /// dereferenced.
        /// </summary>
        private DryingAssistantSettings getSettings()
        {
            var efkMPs = new List<int>();
            var trfMPs = new List<int>();
            for (int i = 0; i < lastLoadedMPCount; i++)
            {
                if (customMPRows[i].EFKSwitch.IsToggled)
                    efkMPs.Add(i);
                if (customMPRows[i].TRFSwitch.IsToggled)
                    trfMPs.Add(i);
            }
            // Throws unless both EFK and TRF have at least one selected point. The message reaches
            // the user via the save dialog's error handler; in the preview path it is only logged.
            if (!efkMPs.Any() || !trfMPs.Any())
                throw new Exception(GetLangText(LanguageItems.DryingAssistantSettingScreen.AtLeastOneMP));

            return new DryingAssistantSettings()
            {
                DryingAssistantEnabled = useSwitch.IsToggled,
                DryingAssistantEFKSetting = DryingAssistantMpSetting.Custom,
                DryingAssistantTRFSetting = DryingAssistantMpSetting.Custom,
                DryingAssistantMin = lastLoadedSettings.DryingAssistantMin,
                DryingAssistantMax = lastLoadedSettings.DryingAssistantMax,
                DryingAssistantEFKCustomMPs = efkMPs,
                DryingAssistantTRFCustomMPs = trfMPs
            };
        }

        private void navigateBackIfSuccessful(bool wasSuccessful)
        {
            if (wasSuccessful)
            {
                NavigateBack();
            }
        }

        private void onAppearing()
        {
            if (FirstAppearance)
            {
                setLanguageTexts();
            }

            ExecuteCyclicRefreshActivity(true);
        }

        private void saveDryingAssistantSetting()
        {
            // Nothing is saved before a refresh has loaded settings.
            if (lastLoadedSettings == null)
            {
                return;
            }

            var settings = getSettings();
            ManagerFactory.Instance.DryingAssistantManager.ChangeSettings(kilnToShow.Id, settings);
            // Cleared only after the server call returns, so a failed save keeps the back button
            // blocked.
            changeMade = false;
        }

        private void setLanguageTexts()
        {
            SetLanguageText(useLabel, LanguageItems.DryingAssistantSettingScreen.UseDryingAssistant);
        }

        /// <summary>
        /// The measuring-point header and rows are visible only while the assistant switch is on.
        /// </summary>
        private void setSettingVisibility()
        {
            customMPsHeaderStackLayout.IsVisible = useSwitch.IsToggled;
            customMPsScrollView.IsVisible = useSwitch.IsToggled;
        }

        private void showOkToolbarItem()
        {
            // Runs only for user edits and only once: the first change inserts OK in front of
            // Cancel and marks the page as changed.
            if (!suppressCheckedChange && !ToolbarItems.Contains(okToolbarItem))
            {
                ToolbarItems.Insert(0, okToolbarItem);
                changeMade = true;
            }
        }

        /// <summary>
        /// Nullable value are in <see cref="DryingAssistantPreview.TRFPreview"/> and <see cref="DryingAssistantPreview.EFKPreview"/>
        /// </summary>
        private void showPreview(DryingAssistantPreview preview)
        {
            // The labels exist only when the server supports previews. A null preview, for example
            // after a failed request, clears both labels.
            if (trfPreviewLabel != null && efkPreviewLabel != null)
            {
                if (preview == null)
                {
                    trfPreviewLabel.Text = string.Empty;
                    efkPreviewLabel.Text = string.Empty;
                    return;
                }

                showPreview(GetLangText(LanguageItems.DryingAssistantSettingScreen.TRFEquals), trfPreviewLabel, preview.TRFPreview, preview.TRFValues);
                showPreview(GetLangText(LanguageItems.DryingAssistantSettingScreen.EFKEquals), efkPreviewLabel, preview.EFKPreview, preview.EFKValues);
            }
        }

        private void showPreview()
        {
            // No request is made without server support, or while a refresh is setting switches
            // from code.
            if (!serverHasPreviewMethod || suppressCheckedChange)
                return;
            IPlattformManager plattformManager = MainController.Instance.PlattformManager;
            DryingAssistantPreview previewInfo = null;
            // The preview is fetched with the current unsaved switch states. Errors, including the
            // getSettings validation, are only logged, and a failed request clears the labels.
            plattformManager.ShowProgressDialog(string.Empty,
                () => { previewInfo = ManagerFactory.Instance.DryingAssistantManager.GetPreview(kilnToShow.Id, getSettings()); },
                null,
                (ex) => { SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to get preview", ex); },
                (wasSuccessful) => { showPreview(wasSuccessful ? previewInfo : null); });
        }

        private void showPreview(string equalsLangText, Label previewLabel, double? previewValue, List<double> values)
        {
            // An empty text is shown when the assistant is off or the preview has no value or no
            // list of values. Otherwise one label shows the main value in a small font after a
            // micro-sized prefix, with each value formatted to one decimal place and followed by a
            // percent sign.
            if (!useSwitch.IsToggled || !previewValue.HasValue || values == null)
            {
                previewLabel.Text = string.Empty;
                return;
            }

            var formattedValues = values.Select(v => Helper.FormatNumber(v, 1) + "%").ToList();

            FormattedString s = new FormattedString();
            s.Spans.Add(new Span() { Text = equalsLangText + " ", FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) });
            s.Spans.Add(new Span() { Text = $"{Helper.FormatNumber(previewValue, 1)}% ({string.Join(", ", formattedValues)})", FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });
            previewLabel.FormattedText = s;
        }

        /// <summary>
        /// Runs through ScreenHelper.TryRefresh. Settings, preview and measuring-point count are
        /// all loaded before any control changes.
        /// </summary>
        private void showSelectedKiln()
        {
            DryingAssistantSettings settings = ManagerFactory.Instance.DryingAssistantManager.GetSettingsInfo(kilnToShow.Id);
            DryingAssistantPreview preview = ManagerFactory.Instance.DryingAssistantManager.GetPreview(kilnToShow.Id, settings);
            int countMPs = ManagerFactory.Instance.WoodMoistureInfoManager.GetCountMPs(kilnToShow.Id);

            // A kiln without measuring points gets an alert and leaves the page, and nothing is
            // loaded into the controls.
            if (ManagerFactory.Instance.WoodMoistureInfoManager.GetCountMPs(kilnToShow.Id) <= 0)
            {
                string windowTitle = string.Empty;
                ScreenHelper.RunOnUIThread(() => windowTitle = GetWindowTitle());
                MBAlertDialog.ShowOkOnly(this, windowTitle, $"Kammer '{kilnToShow.Name}' hat keine Holzfeuchtemessstellen.");
                ScreenHelper.RunOnUIThread(() => NavigateBack());
                return;
            }

            ScreenHelper.RunOnUIThread(() =>
            {
                try
                {
                    // Every switch assignment below is made from code; the flag keeps their
                    // Toggled handlers from treating them as user edits.
                    suppressCheckedChange = true;
                    if (settings != null)
                    {
                        useSwitch.IsToggled = settings.DryingAssistantEnabled;

                        createMissingMPRows(countMPs);
                        // Rows are rebuilt only when the count changes. Index 0 is labelled
                        // moistest, then median indices, and the last index driest, with earlier
                        // checks winning. For 4 points, index 0 is moistest, 1 and 2 are median,
                        // and 3 is driest. For 1 point, only moistest is shown.
                        if (customMPsStackLayout.Children.Count != countMPs)
                        {
                            customMPsStackLayout.Children.Clear();
                            var medianIndizes = getMedianIndizes(countMPs);
                            for (int i = 0; i < countMPs; i++)
                            {
                                customMPsStackLayout.Children.Add(customMPRows[i].Row);
                                string mpLabel = string.Empty;
                                if (i == 0)
                                    mpLabel = GetLangText(LanguageItems.DryingAssistantSettingScreen.MpMoistest);
                                else if (medianIndizes.Contains(i))
                                    mpLabel = GetLangText(LanguageItems.DryingAssistantSettingScreen.Median);
                                else if (i == countMPs - 1)
                                    mpLabel = GetLangText(LanguageItems.DryingAssistantSettingScreen.MpDriest);
                                customMPRows[i].Label.Text = mpLabel;
                            }
                        }
                        // A point is checked only when its index appears in the saved custom list;
                        // a null list leaves all switches off.
                        for (int i = 0; i < countMPs; i++)
                        {
                            customMPRows[i].EFKSwitch.IsToggled = settings.DryingAssistantEFKCustomMPs != null && settings.DryingAssistantEFKCustomMPs.Contains(i);
                            customMPRows[i].TRFSwitch.IsToggled = settings.DryingAssistantTRFCustomMPs != null && settings.DryingAssistantTRFCustomMPs.Contains(i);
                        }
                    }
                }
                finally
                {
                    // The finally block also resets changeMade, so a refresh discards the
                    // unsaved-edit state even though the switches now show the server's values.
                    suppressCheckedChange = false;
                    changeMade = false;
                }
                // Visibility is applied here because onUseSwitchToggled returned early while the
                // switch was set from code.
                setSettingVisibility();
                lastLoadedSettings = settings;
                lastLoadedMPCount = countMPs;
                showPreview(preview);
                ShowRootControl();
            });
        }

        private void tryShowSelectedKiln()
        {
            ScreenHelper.TryRefresh(this, showSelectedKiln, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity(true), true);
        }

        #endregion

        #region overridden methods

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.DryingAssistantSetting);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }
        /// <summary>
        /// Returning true keeps the page open while edits are unsaved; otherwise the base behaviour
        /// applies.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (changeMade)
                return true;
            else
                return base.OnBackButtonPressed();
        }

        #endregion

        #region Events

        private void onCancelToolbarItemClicked(object sender, EventArgs e)
        {
            // Closes the modal page directly, without saving and regardless of changeMade.
            Navigation.PopModalAsync();
        }

        private void onCustomEFKSwitchToggled(object sender, ToggledEventArgs e)
        {
            showOkToolbarItem();
            showPreview();
        }

        private void onCustomTRFSwitchToggled(object sender, ToggledEventArgs e)
        {
            showOkToolbarItem();
            showPreview();
        }

        private void onOkToolbarItemClicked(object sender, EventArgs e)
        {
            changeDryingAssistantSetting();
        }

        private void onUseSwitchToggled(object sender, ToggledEventArgs e)
        {
            // Changes made from code during a refresh are ignored; setSettingVisibility is then
            // called by showSelectedKiln itself.
            if (suppressCheckedChange)
                return;

            setSettingVisibility();
            showOkToolbarItem();
            showPreview();
        }

        #endregion

        /// <summary>
        /// Holds one measuring-point row: its grid, its label and its EFK and TRF switches, created
        /// together in createMissingMPRows.
        /// </summary>
        private class CustomMPRow
        {
            #region Public Properties

            public CustomSwitch EFKSwitch { get; set; }
            public Label Label { get; set; }
            public Grid Row { get; set; }
            public CustomSwitch TRFSwitch { get; set; }

            #endregion Public Properties

            #region Public Constructors

            public CustomMPRow(Grid row, Label label, CustomSwitch efkSwitch, CustomSwitch trfSwitch)
            {
                Row = row;
                Label = label;
                EFKSwitch = efkSwitch;
                TRFSwitch = trfSwitch;
            }

            #endregion Public Constructors
        }
    }
}
