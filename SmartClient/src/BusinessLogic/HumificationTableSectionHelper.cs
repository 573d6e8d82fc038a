using System.Collections.Generic;
using System.Linq;
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// Shows the humidification values of the status: the three humidifiers, the steam water
    /// consumption and the totals. Each row is shown only while the status reports a value for it.
    /// </summary>
    internal class HumificationTableSectionHelper
    {
        private readonly TableSection humificationSection;

        private readonly TwoColViewCell hum1ActCell;
        private readonly TwoColViewCell hum2ActCell;
        private readonly TwoColViewCell humAActCell;
        private readonly TwoColViewCell steamWaterConsCell;
        private readonly TwoColViewCell sumHoursCell;
        private readonly TwoColViewCell sumPercentCell;

        public HumificationTableSectionHelper(TableSection humificationSection)
        {
            this.humificationSection = humificationSection;

            // This fixed title is replaced once SetLanguageTexts applies the localized header.
            this.humificationSection.Title = "Befeuchtung";

            this.hum1ActCell = new TwoColViewCell();
            this.hum2ActCell = new TwoColViewCell();
            this.humAActCell = new TwoColViewCell();
            this.steamWaterConsCell = new TwoColViewCell();
            this.sumHoursCell = new TwoColViewCell();
            this.sumPercentCell = new TwoColViewCell();
        }

        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(this.humificationSection, LanguageItems.KilnStatusScreen.HumidificationHeader);
        }

        /// <summary>
        /// The totals' captions carry their units, the humidifiers' values are percentages. The
        /// section is rebuilt only when the rows to show change, so the rows keep their fixed
        /// order and an unchanged section is not touched.
        /// </summary>
        public void ShowInfo(KilnStatusInfo statusInfo)
        {
            var humInfo = statusInfo.HumInfo;
            var cellsToShow = new List<TwoColViewCell>();

            updateCell(cellsToShow, this.hum1ActCell, LanguageItems.FunctionTestScreen.Humidification1, getPercentText(humInfo?.Hum1Act));
            updateCell(cellsToShow, this.hum2ActCell, LanguageItems.FunctionTestScreen.Humidification2, getPercentText(humInfo?.Hum2Act));
            updateCell(cellsToShow, this.humAActCell, LanguageItems.FunctionTestScreen.HumidificationA, getPercentText(humInfo?.HumAAct));
            updateCell(cellsToShow, this.steamWaterConsCell, LanguageItems.KilnStatusScreen.SteamWaterCons, humInfo?.SteamWaterCons.HasValue == true ? Helper.FormatNumber(humInfo.SteamWaterCons.Value, 1) : null);
            updateCell(cellsToShow, this.sumHoursCell, LanguageItems.KilnStatusScreen.HumSumHours, humInfo?.SumHours.HasValue == true ? Helper.FormatNumber(humInfo.SumHours.Value, 1) : null);
            updateCell(cellsToShow, this.sumPercentCell, LanguageItems.KilnStatusScreen.HumSumPercent, humInfo?.SumPercent?.ToString());

            if (!this.humificationSection.SequenceEqual(cellsToShow))
            {
                this.humificationSection.Clear();
                this.humificationSection.Add(cellsToShow);
            }
        }

        private static string getPercentText(int? value)
        {
            return value.HasValue ? value.Value + " %" : null;
        }

        /// <summary>
        /// Writes caption and value into the cell and lists it to be shown; a null value leaves the
        /// cell out.
        /// </summary>
        private static void updateCell(List<TwoColViewCell> cellsToShow, TwoColViewCell cell, LanguageItem caption, string value)
        {
            if (value == null)
            {
                return;
            }

            cell.Col1Text = Helper.GetLangText(caption, ModifyColonType.Colon);
            cell.Col2Text = value;
            cellsToShow.Add(cell);
        }
    }
}
