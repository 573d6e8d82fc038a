/*
 * Builds a Xamarin.Forms TableSection and keeps it up to date; it shows the kiln's drying values
 * plus one row per moisture measuring point (MP). A tappable header re-sorts the MP rows by
 * caption or by value. The constructor adds six fixed cells once. showInfo then fits the number of
 * MP rows between the header and the trailing button, refills their texts in sorted order, and
 * stores the data and sort order so header taps can redraw without new input. Cell taps and the
 * button click are forwarded through public events, and a changed sort order is saved to
 * SettingsManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// A tool that makes it easier to handle the TableSection containing the WoodMoisture infos
    /// </summary>
    class WoodMoistureTableSectionHelper
    {
        readonly TableSection woodMoistureSection;

        /// <summary>
        /// Data of the last showInfo call, reused when a header tap re-sorts the rows; both stay
        /// null until ShowInfo has run.
        /// </summary>
        private KilnStatusInfo lastKilnStatusInfo;
        private WoodMoistureInfo lastWoodMoistureInfo;

        private readonly TwoColViewCell trfCell;
        private readonly TwoColViewCell efkCell;
        private readonly TwoColViewCell efkNomCell;
        private readonly TwoColHeaderViewCell headerCell;
        private readonly ButtonViewCell showDryingAssistantCell;
            
        /// <summary>
        /// Always six: the fixed cells from the constructor, which stay at the start of the section
        /// (trf, efk, efkNom, spacer, header) and at its end (button).
        /// </summary>
        private readonly int fixedCellCount;
        /// <summary>
        /// Pool of MP cells that only grows; cells are reused across updates, and pool index i is
        /// the i-th MP row in the section.
        /// </summary>
        private readonly List<TwoColViewCell> mpControls;
        /// <summary>
        /// How many pool cells are currently in the section; showInfo inserts only pool cells at or
        /// beyond this index.
        /// </summary>
        private int numberOfMPsInSection;
        
        public event EventHandler CellTapped;
        public event EventHandler FinalMoistureNomCellTapped;
        public event EventHandler DryingAssistantButtonClicked;

        /// <summary>
        /// Starts at Default, so the first ShowInfo with a different stored order writes that order
        /// back to the settings once.
        /// </summary>
        private LabelAndValueTableSortOrder lastSortOrder = LabelAndValueTableSortOrder.Default;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartClient.BusinessLogic.WoodMoistureTableSectionHelper"/> class.
        /// </summary>
        /// <param name="woodMoistureSection">Wood moisture section.</param>
        public WoodMoistureTableSectionHelper(TableSection woodMoistureSection)
        {
            this.woodMoistureSection = woodMoistureSection;
            
            headerCell = new TwoColHeaderViewCell(NamedSize.Small, NamedSize.Medium, true);
            headerCell.Col1Tapped += onHeaderCellCol1Tapped;
            headerCell.Col2Tapped += onHeaderCellCol2Tapped;
            headerCell.FontAttributes = FontAttributes.Bold;

            trfCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, true);
            trfCell.Tapped += onCellTapped;

            efkCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, true);
            efkCell.Tapped += onCellTapped;

            efkNomCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, true);
            efkNomCell.Tapped += onFinalMoistureNomCellTapped;

            showDryingAssistantCell = new ButtonViewCell();
            showDryingAssistantCell.ButtonClicked += onShowDryingAssistantButtonClicked;

            // The button cell must stay last, because MP rows are inserted at Count - 1 and
            // removed at Count - 2, which places them between the header and the button.
            var fixedCells = new List<Cell>
            {
                trfCell,
                efkCell,
                efkNomCell,
                new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false), 
                headerCell,
                showDryingAssistantCell 
            };

            fixedCellCount = fixedCells.Count;

            woodMoistureSection.Title = "Holzinformationen (Feuchte)";
            woodMoistureSection.Add(fixedCells);

            mpControls = new List<TwoColViewCell>();
            numberOfMPsInSection = 0;
        }

        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(woodMoistureSection, string.Format("{0} ({1})",
                                                                            Helper.GetLangText(LanguageItems.KilnStatusScreen.WoodInfoHeaderPrefix),
                                                                            Helper.GetLangText(LanguageItems.KilnStatusScreen.WoodInfoMoistureHeader) ));
            headerCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Label);
            headerCell.Col2Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Value);

            trfCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.DCV);
            efkCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.FMC);
            // Strips every colon and appends one, so the label ends with exactly one colon whether
            // or not the translated text has one.
            efkNomCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.NomEFKLabel).Replace(":", "") + ":";
            
            showDryingAssistantCell.ButtonText = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.ShowDryingAssistant);
        }

        public void ShowInfo(KilnStatusInfo statusInfo, WoodMoistureInfo woodMoistureInfo)
        {
            showInfo(statusInfo, woodMoistureInfo, SettingsManager.Instance.WoodMoistureTableSortOrder);
        }

        /// <summary>
        /// Numbers the row by its original index, not its sorted position, so a row keeps its MP
        /// label after re-sorting; index 0 gives 01 and index 9 gives 10.
        /// </summary>
        static string getMPText(int mpIndex)
        { 
            return string.Format("{0} {1:00} [%]:", Helper.GetLangText(LanguageItems.KilnStatusScreen.MP), (mpIndex + 1));
        }

        /// <summary>
        /// Grows the pool to requiredMPs cells, each forwarding taps to CellTapped; cells are never
        /// removed, so a pool of 8 stays at 8 when only 3 MPs are needed.
        /// </summary>
        void createMissingCells(int requiredMPs)
        {
            for (int i = mpControls.Count; i < requiredMPs; i++)
            {
                var mpCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, true);
                mpCell.Tapped += onCellTapped;
                mpControls.Add(mpCell);
            }
        }

        /// <summary>
        /// The usage markers *, =, ! and + are appended in parentheses after the formatted value, _
        /// replaces the value with the localized deactivated text, and any other usage shows the
        /// value alone.
        /// </summary>
        string getMPInfoText(WoodMoistureValueInfo moisture)
        {
            string moistureText = Helper.FormatNumber(moisture.Value, 1);
                    
            switch (moisture.Usage)
            {
                case "*":
                    return string.Format("{0} (*)", moistureText);
                case "=":
                    return string.Format("{0} (=)", moistureText);
                case "!":
                    return string.Format("{0} (!)", moistureText);
                case "+":
                    return string.Format("{0} (+)", moistureText);
                case "_":
                    return Helper.GetLangText(LanguageItems.KilnStatusScreen.Deactivated);
                default:
                    return string.Format("{0}", moistureText);
            }
        }
        
        void showInfo(KilnStatusInfo statusInfo, WoodMoistureInfo woodMoistureInfo, LabelAndValueTableSortOrder sortOrder)
        {
            if (sortOrder == LabelAndValueTableSortOrder.Default || sortOrder == LabelAndValueTableSortOrder.CaptionDesc)
            {
                headerCell.Col2IsSorted = false;
                headerCell.Col1IsSorted = true;
                headerCell.Col1SortOrderDescending = sortOrder == LabelAndValueTableSortOrder.CaptionDesc;
            } else if (sortOrder == LabelAndValueTableSortOrder.ValueAsc || sortOrder == LabelAndValueTableSortOrder.ValueDesc)
            {
                headerCell.Col1IsSorted = false;
                headerCell.Col2IsSorted = true;
                headerCell.Col2SortOrderDescending = sortOrder == LabelAndValueTableSortOrder.ValueDesc;
            }

            trfCell.Col2Text = statusInfo.DryingGuidanceValue;
            efkCell.Col2Text = statusInfo.FinalHumidityControlValue;
            efkNomCell.Col2Text = statusInfo.NominalFinalHumidityControlValue;

            // Trims surplus MP rows from the end, just before the button. Example: with 5 MPs
            // shown (11 cells) and 3 now, index 9 and then index 8 are removed, leaving 9 cells
            // and pool cells 0 to 2 in place.
            while (woodMoistureSection.Count > fixedCellCount + woodMoistureInfo.ValueInfos.Length)
            {
                woodMoistureSection.RemoveAt(woodMoistureSection.Count - 2);
            }
            createMissingCells(woodMoistureInfo.ValueInfos.Length);
            
            // Pairs each value with its original index so labels survive sorting; Default and
            // CaptionAsc keep index order.
            var sortedData = new List<Tuple<int, WoodMoistureValueInfo >>();
            for (int i=0; i < woodMoistureInfo.ValueInfos.Length; i++)
            {
                sortedData.Add(new Tuple<int, WoodMoistureValueInfo>(i, woodMoistureInfo.ValueInfos[i]));
            }
            if (sortOrder == LabelAndValueTableSortOrder.CaptionDesc)
            {
                sortedData = sortedData.OrderByDescending(info => info.Item1).ToList();
            } else if (sortOrder == LabelAndValueTableSortOrder.ValueAsc) 
            {
                // Deactivated points sort as 0; LINQ ordering is stable, so ties keep index order.
                sortedData = sortedData.OrderBy(info => info.Item2.Usage == "_" ? 0 : info.Item2.Value).ToList();
            } else if (sortOrder == LabelAndValueTableSortOrder.ValueDesc)
            {
                sortedData = sortedData.OrderByDescending(info => info.Item2.Usage == "_" ? 0 : info.Item2.Value).ToList();
            }

            // Texts are assigned by position, so existing rows are relabeled rather than moved,
            // and only rows beyond the old count are inserted, before the button. Example: with 3
            // rows shown and 4 needed, pool cell 3 is inserted at Count - 1.
            for (int i = 0; i < sortedData.Count; i++)
            {
                mpControls[i].Col1Text = getMPText(sortedData[i].Item1);
                mpControls[i].Col2Text = getMPInfoText(sortedData[i].Item2);
                
                if (i >= numberOfMPsInSection)
                {
                    woodMoistureSection.Insert(woodMoistureSection.Count-1, mpControls[i]);
                }
            }

            numberOfMPsInSection = woodMoistureInfo.ValueInfos.Length;
            lastKilnStatusInfo = statusInfo;
            lastWoodMoistureInfo = woodMoistureInfo;

            // The order is persisted only when it changes, so regular refreshes do not write the
            // settings.
            if (sortOrder != lastSortOrder)
            {
                SettingsManager.Instance.WoodMoistureTableSortOrder = sortOrder;
                lastSortOrder = sortOrder;
            }
        }

        void onCellTapped(object sender, EventArgs e)
        {
            CellTapped?.Invoke(sender, e);
        }

        void onFinalMoistureNomCellTapped(object sender, EventArgs e)
        {
            FinalMoistureNomCellTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Needs ShowInfo to have run first, since showInfo reads the stored status and moisture
        /// data.
        /// </summary>
        void onHeaderCellCol1Tapped(object sender, EventArgs e)
        {
            LabelAndValueTableSortOrder order = lastSortOrder == LabelAndValueTableSortOrder.Default
                    ? LabelAndValueTableSortOrder.CaptionDesc
                    : LabelAndValueTableSortOrder.CaptionAsc;

            showInfo(lastKilnStatusInfo, lastWoodMoistureInfo, order);
        }

        /// <summary>
        /// Repeated taps alternate between ValueAsc and ValueDesc; coming from any caption order,
        /// the first tap gives ValueAsc.
        /// </summary>
        void onHeaderCellCol2Tapped(object sender, EventArgs e)
        {
            LabelAndValueTableSortOrder order = lastSortOrder == LabelAndValueTableSortOrder.ValueAsc
                    ? LabelAndValueTableSortOrder.ValueDesc
                    : LabelAndValueTableSortOrder.ValueAsc;

            showInfo(lastKilnStatusInfo, lastWoodMoistureInfo, order);
        }

        void onShowDryingAssistantButtonClicked(object sender, EventArgs e)
        {
            DryingAssistantButtonClicked?.Invoke(sender, e);
        }
    }
}
