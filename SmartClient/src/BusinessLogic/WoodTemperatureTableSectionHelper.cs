/*
 * Builds and updates a Xamarin.Forms TableSection showing the minimum, average and maximum wood
 * temperature, followed by one row per temperature sensor. A header tap re-sorts the sensor rows
 * by caption or by value. The constructor adds five fixed cells. showInfo trims or appends sensor
 * rows at the end of the section, refills their texts in sorted order, and keeps the data and sort
 * order so header taps can redraw. A changed sort order is saved to SettingsManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// A tool that makes it easier to handle the TableSection containing the wood temperature infos
    /// </summary>
    class WoodTemperatureTableSectionHelper
    {
        readonly TableSection woodTemperatureSection;
        /// <summary>
        /// Pool of row cells that only grows; pool index i is the i-th sensor row after the fixed
        /// cells.
        /// </summary>
        private readonly List<TwoColViewCell> mpControls;
        /// <summary>
        /// Sensor rows currently in the section; showInfo appends only pool cells from this index
        /// on.
        /// </summary>
        private int numberOfTempsInSection;

        private readonly TwoColViewCell minCell;
        private readonly TwoColViewCell avgCell;
        private readonly TwoColViewCell maxCell;
        private readonly TwoColHeaderViewCell headerCell;

        /// <summary>
        /// Stays null until ShowInfo runs; header taps redraw from it.
        /// </summary>
        private WoodTemperatureInfo lastWoodTempInfo;

        /// <summary>
        /// Starts at Default, so the first ShowInfo with another stored order writes that order
        /// back once.
        /// </summary>
        private LabelAndValueTableSortOrder lastSortOrder = LabelAndValueTableSortOrder.Default;

        public WoodTemperatureTableSectionHelper(TableSection woodTemperatureSection)
        {
            this.woodTemperatureSection = woodTemperatureSection;
            
            minCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
            avgCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
            maxCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);

            headerCell = new TwoColHeaderViewCell(NamedSize.Small, NamedSize.Medium, true);
            headerCell.Col1Tapped += onHeaderCellCol1Tapped;
            headerCell.Col2Tapped += onHeaderCellCol2Tapped;
            headerCell.FontAttributes = FontAttributes.Bold;

            // Five cells; showInfo hard-codes this count when trimming rows, so adding or removing
            // a fixed cell here must change that number too.
            var fixedCells = new List<Cell>
            {
                minCell,
                avgCell,
                maxCell,
                new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false),
                headerCell 
            };

            woodTemperatureSection.Title = "Holzinformationen (Temperatur)";
            woodTemperatureSection.Add(fixedCells);

            mpControls = new List<TwoColViewCell>();
            numberOfTempsInSection = 0;
        }

        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(woodTemperatureSection, string.Format("{0} ({1})",
                                                                               Helper.GetLangText(LanguageItems.KilnStatusScreen.WoodInfoHeaderPrefix),
                                                                               Helper.GetLangText(LanguageItems.KilnStatusScreen.WoodInfoTempHeader) ));
            minCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Min);
            avgCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Avg);
            maxCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Max);
            headerCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Label);
            headerCell.Col2Text = LanguageProvider.Instance.GetText(LanguageItems.KilnStatusScreen.Value);
        }

        public void ShowInfo(WoodTemperatureInfo woodTempInfo)
        {
            showInfo(woodTempInfo, SettingsManager.Instance.WoodTempTableSortOrder);
        }
        
        static string getTmpText(int index)
        {
            // Removes the {NUMBER} placeholder from the translated text, then appends the original
            // index plus one, padded to two digits; for a text of Sensor {NUMBER} and index 2 this
            // gives Sensor 03 [°C]:.
            return string.Format("{0} {1:00} [°C]:", Helper.GetLangText(LanguageItems.KilnStatusScreen.ThNumber).Replace("{NUMBER}", "").Trim(), (index + 1));
        }

        void createMissingCells(int requiredMPs)
        {
            // Adds plain cells up to requiredMPs with no tap handler; the pool never shrinks.
            for (int i = mpControls.Count; i < requiredMPs; i++)
            {
                mpControls.Add(new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false));
            }
        }

        string getWoodTempInfoText(WoodTemperatureValueInfo temp)
        {
            string tempText = Helper.FormatNumber(temp.Value, 1);

            // The (*) marker appears only when the value carries a Use flag that is both specified
            // and true.
            if (temp.UseSpecified && temp.Use)
                return string.Format("{0} (*)", tempText);
            
            return tempText;
        }

        void showInfo(WoodTemperatureInfo woodTempInfo, LabelAndValueTableSortOrder sortOrder)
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

            minCell.Col2Text = Helper.FormatNumber(woodTempInfo.MinTemperature, 1);
            avgCell.Col2Text = Helper.FormatNumber(woodTempInfo.AvgTemperature, 1);
            maxCell.Col2Text = Helper.FormatNumber(woodTempInfo.MaxTemperature, 1);

            // Sensor rows sit at the end, so surplus ones are removed from the last index; with 4
            // rows shown (9 cells) and 2 now, indexes 8 and 7 are removed, leaving 7 cells.
            while (woodTemperatureSection.Count > 5 + woodTempInfo.ValueInfos.Length)
            {
                woodTemperatureSection.RemoveAt(woodTemperatureSection.Count - 1);
            }
            createMissingCells(woodTempInfo.ValueInfos.Length);

            
            // Keeps the original index with each value so sensor labels survive sorting; Default
            // and CaptionAsc leave index order.
            var sortedData = new List<Tuple<int, WoodTemperatureValueInfo >>();
            for (int i=0; i < woodTempInfo.ValueInfos.Length; i++)
            {
                sortedData.Add(new Tuple<int, WoodTemperatureValueInfo>(i, woodTempInfo.ValueInfos[i]));
            }
            if (sortOrder == LabelAndValueTableSortOrder.CaptionDesc)
            {
                sortedData = sortedData.OrderByDescending(info => info.Item1).ToList();
            } else if (sortOrder == LabelAndValueTableSortOrder.ValueAsc) 
            {
                // Sorts by the raw value; LINQ ordering is stable, so equal values keep index
                // order.
                sortedData = sortedData.OrderBy(info => info.Item2.Value).ToList();
            } else if (sortOrder == LabelAndValueTableSortOrder.ValueDesc)
            {
                sortedData = sortedData.OrderByDescending(info => info.Item2.Value).ToList();
            }

            // Existing rows are relabeled in place, and only rows at or beyond the old count are
            // appended; going from 2 rows to 4 appends pool cells 2 and 3.
            for (int i = 0; i < sortedData.Count; i++)
            {
                mpControls[i].Col1Text = getTmpText(sortedData[i].Item1);
                mpControls[i].Col2Text = getWoodTempInfoText(sortedData[i].Item2);

                if (i >= numberOfTempsInSection)
                {
                    woodTemperatureSection.Add(mpControls[i]);
                }
            }

            numberOfTempsInSection = woodTempInfo.ValueInfos.Length;
            lastWoodTempInfo = woodTempInfo;

            // Persists the order only when it changes, so regular refreshes leave the settings
            // untouched.
            if (sortOrder != lastSortOrder)
            {
                SettingsManager.Instance.WoodTempTableSortOrder = sortOrder;
                lastSortOrder = sortOrder;
            }
        }

        void onHeaderCellCol1Tapped(object sender, EventArgs e)
        {
            LabelAndValueTableSortOrder order = lastSortOrder == LabelAndValueTableSortOrder.Default
                    ? LabelAndValueTableSortOrder.CaptionDesc
                    : LabelAndValueTableSortOrder.CaptionAsc;
            showInfo(lastWoodTempInfo, order);
        }

        /// <summary>
        /// Repeated taps alternate between ValueAsc and ValueDesc; from a caption order, the first
        /// tap gives ValueAsc.
        /// </summary>
        void onHeaderCellCol2Tapped(object sender, EventArgs e)
        {
            LabelAndValueTableSortOrder order = lastSortOrder == LabelAndValueTableSortOrder.ValueAsc
                    ? LabelAndValueTableSortOrder.ValueDesc
                    : LabelAndValueTableSortOrder.ValueAsc;
            showInfo(lastWoodTempInfo, order);
        }
    }
}
