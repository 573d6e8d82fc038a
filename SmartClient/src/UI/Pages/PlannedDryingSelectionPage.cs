/*
 * Lets the user pick a planned drying for a kiln, skip the choice, or cancel. A chooser at the top
 * switches between the kiln's own planned dryings and all planned dryings. It is filled once, on
 * the first load: with the kiln alias preselected when the kiln has dryings, otherwise with only
 * the "All" entry. Each row is a formatted text built from the drying and its charge data. The
 * caller reads SelectedDryingId and Skipped after the page closes; an empty list closes it
 * automatically and counts as skipped.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.ItemTemplates;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
    public class PlannedDryingSelectionPage : SelectionPage<SelectionListViewItemTemplate>
    {
        #region private fields

        private readonly string kilnAlias;
        private readonly Guid kilnId;
        private Chooser<string> filterChooser;
        /// <summary>
        /// Keeps OnLoad from resetting the chooser's entries, and with them the user's filter
        /// choice, on every refresh.
        /// </summary>
        private bool filterChooserFilled = false;
        private Button skipButton;

        #endregion private fields

        #region protected properties

        protected override bool AutoCloseIfEmpty { get { return true; } }

        #endregion protected properties

        #region public properties

        public override bool AlignToolbarItems { get { return true; } }

        public Guid? SelectedDryingId { get; private set; }

        public bool Skipped { get; private set; }

        #endregion public properties

        #region public constructors

        public PlannedDryingSelectionPage(Guid kilnId, string kilnAlias)
            : base(false, true, true, false)
        {
            this.kilnId = kilnId;
            this.kilnAlias = kilnAlias;

            createControls();
        }

        #endregion public constructors

        #region private methods

        /// <summary>
        /// Values of 0.1 or less are treated as not set and add nothing. For example, a thickness
        /// of 27 with one decimal place is formatted by Helper.FormatNumber and shown, while 0.05
        /// is dropped.
        /// </summary>
        private void addCaptionAndValue(FormattedString formattedString, LanguageItem caption, string captionPostfix, float value, int decimalPlaces, double captionSize, double valueSize)
        {
            if (value > 0.1)
            {
                // The postfix goes to the named last parameter of the string overload, so the unit
                // caption such as " [mm]: " replaces the default ": ".
                addCaptionAndValue(formattedString, caption, Helper.FormatNumber(value, decimalPlaces), captionSize, valueSize, captionPostfix);
            }
        }

        /// <summary>
        /// A blank value adds nothing. Otherwise each entry starts on a new line, with the caption
        /// and postfix at caption size and the value at value size.
        /// </summary>
        private void addCaptionAndValue(FormattedString formattedString, LanguageItem caption, string value, double captionSize, double valueSize, string captionPostfix = ": ")
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                formattedString.Spans.Add(new Span() { Text = System.Environment.NewLine });
                formattedString.Spans.Add(new Span() { FontSize = captionSize, Text = LanguageProvider.Instance.GetText(caption) + captionPostfix });
                formattedString.Spans.Add(new Span() { FontSize = valueSize, Text = value });
            }
        }

        private void createControls()
        {
            var cancelToolbarItem = new ExtendedToolbarItem()
            {
                Text = GetLangText(LanguageItems.Global.Cancel),
                Order = ToolbarItemOrder.Primary,
                ShowLeftOnToolbar = true
            };
            cancelToolbarItem.Clicked += onCancelToolbarItemClicked;

            // Inserting at index 0 puts Cancel first among the toolbar items.
            ToolbarItems.Insert(0, cancelToolbarItem);

            skipButton = new Button()
            {
                Text = GetLangText(LanguageItems.Global.Skip)
            };
            skipButton.Clicked += onSkipButtonClicked;

            // Both inserts go to index 0, so the chooser layout inserted afterwards ends up above
            // the skip button.
            RootStackLayout.Children.Insert(0, skipButton);

            CreateChooser(LanguageItems.Global.ChooseKiln, onFilterChooserEntryChosen, out StackLayout layout, out filterChooser);
            RootStackLayout.Children.Insert(0, layout);
        }

        private FormattedString getText(PlannedDrying drying, bool withKilnAlias)
        {
            // The Micro size, used for captions next to Small values.
            double captionFontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            double fontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var result = new FormattedString();

            // The kiln alias is prefixed only when the list shows all kilns' dryings, where rows
            // from different kilns must be told apart.
            if (withKilnAlias && !String.IsNullOrWhiteSpace(drying.KilnAlias))
            {
                result.Spans.Add(new Span() { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), Text = drying.KilnAlias + ", ", FontAttributes = FontAttributes.Bold });
            }

            result.Spans.Add(new Span() { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), Text = drying.Description ?? String.Empty, FontAttributes = FontAttributes.Bold });

            if (!String.IsNullOrWhiteSpace(drying.DryingProgramName))
            {
                result.Spans.Add(new Span() { Text = System.Environment.NewLine });
                result.Spans.Add(new Span() { FontSize = fontSize, Text = drying.DryingProgramName });
            }

            if (drying.ChargeInfo != null)
            {
                result.Spans.Add(new Span() { Text = System.Environment.NewLine });

                addCaptionAndValue(result, LanguageItems.Global.CustomerName, drying.ChargeInfo.CustomerName, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.OrderNumber, drying.ChargeInfo.OrderNumber, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.ChargeNumber, drying.ChargeInfo.ChargeNumber, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.Dimension, drying.ChargeInfo.Dimension, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.WoodKind, drying.ChargeInfo.WoodKind, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.WoodThickness, " [mm]: ", drying.ChargeInfo.WoodThickness, 1, captionFontSize, fontSize);
                addCaptionAndValue(result, LanguageItems.Global.Volume, " [m³]: ", drying.ChargeInfo.Volume, 2, captionFontSize, fontSize);

                // Strings starting with "0.0" or "0,0" are treated as zero in either decimal
                // notation, so "0,00" and "0.0" are hidden while "12.5" is shown.
                if (!String.IsNullOrWhiteSpace(drying.ChargeInfo.FinalMoisture) && !drying.ChargeInfo.FinalMoisture.StartsWith("0.0") && !drying.ChargeInfo.FinalMoisture.StartsWith("0,0"))
                {
                    addCaptionAndValue(result, LanguageItems.Global.FinalMoisture, drying.ChargeInfo.FinalMoisture, captionFontSize, fontSize, " [%]: ");
                }
            }

            return result;
        }

        #endregion private methods

        #region protected methods

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.ChoosePlannedDrying);
        }

        /// <summary>
        /// With AutoCloseIfEmpty set, an empty list closes the page, and the caller then sees it as
        /// skipped with no selection.
        /// </summary>
        protected override void OnBeforeNavigateBackOnEmpty()
        {
            base.OnBeforeNavigateBackOnEmpty();

            Skipped = true;
            SelectedDryingId = null;
        }

        protected override void OnLoad(out System.Collections.ObjectModel.ObservableCollection<SelectionListViewItem> itemSource)
        {
            List<PlannedDrying> kilnPlannedDryings = null;

            // On the first load the kiln's dryings are fetched once, both to decide the chooser
            // entries and to be reused below.
            if (!filterChooserFilled)
            {
                kilnPlannedDryings = ManagerFactory.Instance.ChargeInfoManager.GetPlannedDryings(kilnId);

                var allLangText = GetLangText(LanguageItems.PlannedDryingSelectionScreen.All);

                if (kilnPlannedDryings.Any())
                {
                    ScreenHelper.RunOnUIThread(() =>
                    {
                        // The kiln alias is preselected, so the first list shows only this kiln's
                        // dryings.
                        filterChooser.SetEntries(new List<string>() { kilnAlias, allLangText }, i => i.Equals(kilnAlias, StringComparison.CurrentCultureIgnoreCase));
                    });
                }
                else
                {
                    ScreenHelper.RunOnUIThread(() =>
                    {
                        filterChooser.SetEntries(new List<string>() { allLangText }, i => i.Equals(allLangText, StringComparison.CurrentCultureIgnoreCase));
                    });
                }

                filterChooserFilled = true;
            }

            // Any selected entry other than the kiln alias, which in practice is the "All" entry,
            // means all planned dryings are listed.
            bool allDryings = !filterChooser.SelectedItem.Equals(kilnAlias, StringComparison.CurrentCultureIgnoreCase);

            List<PlannedDrying> plannedDryings;

            if (allDryings)
                plannedDryings = ManagerFactory.Instance.ChargeInfoManager.GetPlannedDryings();
            else
                plannedDryings = kilnPlannedDryings ?? ManagerFactory.Instance.ChargeInfoManager.GetPlannedDryings(kilnId);

            // A null result becomes an empty list, which the base page can then treat as empty.
            if (plannedDryings == null)
                plannedDryings = new List<PlannedDrying>();

            // Rows are sorted by kiln alias and then by description. The row text carries the
            // alias only when all dryings are listed.
            List<PlannedDryingSelectionListViewItem> items = plannedDryings.OrderBy(drying => drying.KilnAlias).ThenBy(drying => drying.Description)
                .Select(drying => new PlannedDryingSelectionListViewItem(false, getText(drying, allDryings), drying.Id)).ToList();

            itemSource = new System.Collections.ObjectModel.ObservableCollection<SelectionListViewItem>(items);
        }

        protected override void OnSave(System.Collections.ObjectModel.ObservableCollection<SelectionListViewItem> itemSource)
        {
            // Requires at least one selected row, since First throws InvalidOperationException
            // otherwise. The cast holds because OnLoad builds only
            // PlannedDryingSelectionListViewItem rows.
            SelectedDryingId = ((PlannedDryingSelectionListViewItem)itemSource.First(i => i.Selected)).PlannedDryingId;
        }

        #endregion protected methods

        #region event handlers

        /// <summary>
        /// Cancel sets neither Skipped nor SelectedDryingId, so the caller can tell it apart from
        /// skip and from a selection.
        /// </summary>
        private void onCancelToolbarItemClicked(object sender, EventArgs e)
        {
            NavigateBack();
        }

        private void onFilterChooserEntryChosen(object sender, EventArgs e)
        {
            // A filter change while a refresh is already running does not start a second refresh.
            if (!CyclicRefreshActivityInProgress)
                ExecuteCyclicRefreshActivity(true);
        }

        private void onSkipButtonClicked(object sender, EventArgs e)
        {
            // SelectedDryingId is left unchanged here and stays null unless a drying was saved
            // earlier.
            Skipped = true;

            NavigateBack();
        }

        #endregion event handlers
    }
}
