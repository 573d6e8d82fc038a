/*
 * Keeps a table section of heating values in step with kiln status data, reusing one fixed set of
 * cells for heating elements 1, 2, 3 and the booster. ShowInfo first runs updateValues, which
 * writes label and value texts into the cells, removes rows whose values are absent and reports
 * whether any row that should be shown is not in the section. Only then does refillSection clear
 * the section and re-add the rows in fixed order, so a newly present value lands in its place
 * instead of at the end.
 */
using System.Linq;
using Xamarin.Forms;
using SmartClient.UI;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;


namespace SmartClient.BusinessLogic
{
    class HeatingTableSectionHelper
    {
        /// <summary>
        /// Removed from the section by updateHeating when elements 2, 3 or the booster have no
        /// heating value; element 1 passes null instead.
        /// </summary>
        private readonly TwoColViewCell emptyCellHeating2;
        private readonly TwoColViewCell emptyCellHeating3;
        private readonly TwoColViewCell emptyCellHeatingBooster;

        /// <summary>
        /// Flow temperature rows, placed directly after their element's percent row and shown only
        /// when both the percent and the flow temperature are present.
        /// </summary>
        private readonly TwoColViewCell flowTempCellHeating1;
        private readonly TwoColViewCell flowTempCellHeating2;
        private readonly TwoColViewCell flowTempCellHeating3;
        private readonly TwoColViewCell flowTempCellHeatingBooster;

        /// <summary>
        /// Section supplied by the caller; this class sets its title and adds, removes or clears
        /// the cells in it.
        /// </summary>
        private readonly TableSection heatingSection;

        /// <summary>
        /// Percent rows, one per element; whether this row is present decides whether the element
        /// appears at all.
        /// </summary>
        private readonly TwoColViewCell percentCellHeating1;
        private readonly TwoColViewCell percentCellHeating2;

        private readonly TwoColViewCell percentCellHeating3;
        private readonly TwoColViewCell percentCellHeatingBooster;

        public
            HeatingTableSectionHelper(TableSection heatingSection)
        {
            this.heatingSection = heatingSection;

            // Initial title; SetLanguageTexts later passes the section to ScreenHelper with the
            // header language item.
            heatingSection.Title = "Heizung";

            // Each cell is created once and reused, so later updates only change its texts and
            // whether it is in the section.
            this.percentCellHeating1 = new TwoColViewCell();
            this.percentCellHeating2 = new TwoColViewCell();
            this.percentCellHeating3 = new TwoColViewCell();
            this.percentCellHeatingBooster = new TwoColViewCell();

            this.flowTempCellHeating1 = new TwoColViewCell();
            this.flowTempCellHeating2 = new TwoColViewCell();
            this.flowTempCellHeating3 = new TwoColViewCell();
            this.flowTempCellHeatingBooster = new TwoColViewCell();

            this.emptyCellHeating2 = new TwoColViewCell();
            this.emptyCellHeating3 = new TwoColViewCell();
            this.emptyCellHeatingBooster = new TwoColViewCell();
        }

        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(this.heatingSection, LanguageItems.KilnStatusScreen.HeatingHeader);
        }

        /// <summary>
        /// A null HeatingInfo never triggers the rebuild: every value then reads as absent, so no
        /// row counts as missing and refillSection, which reads heatingInfo without a null check,
        /// is not reached.
        /// </summary>
        public void ShowInfo(KilnStatusInfo statusInfo)
        {
            bool cellIsMissing;

            this.updateValues(statusInfo.HeatingInfo, out cellIsMissing);

            if (cellIsMissing)
            {
                this.refillSection(statusInfo.HeatingInfo);
            }
        }

        private void
            addHeating(
                       TwoColViewCell emptyCell, TwoColViewCell percentCell, TwoColViewCell flowTempCell,
                       bool heatingHasValue, bool flowTempHasValue)
        {
            // An element without a percent value gets no rows, even if it has a flow temperature.
            if (!heatingHasValue)
            {
                return;
            }

            this.heatingSection.Add(percentCell);

            if (flowTempHasValue)
            {
                this.heatingSection.Add(flowTempCell);
            }
        }

        private void refillSection(KilnStateHeatingInfo heatingInfo)
        {
            // Clearing first lets the rows be re-added in fixed order 1, 2, 3, booster. Example:
            // if only 1 and the booster were shown and 2 gains a value, the rebuild puts 2 between
            // them rather than after the booster.
            this.heatingSection.Clear();

            this.addHeating(null, this.percentCellHeating1, this.flowTempCellHeating1, heatingInfo.Heating1.HasValue,
                            heatingInfo.FlowTemperature1.HasValue);
            this.addHeating(this.emptyCellHeating2, this.percentCellHeating2, this.flowTempCellHeating2,
                            heatingInfo.Heating2.HasValue, heatingInfo.FlowTemperature2.HasValue);
            this.addHeating(this.emptyCellHeating3, this.percentCellHeating3, this.flowTempCellHeating3,
                            heatingInfo.Heating3.HasValue, heatingInfo.FlowTemperature3.HasValue);
            this.addHeating(this.emptyCellHeatingBooster, this.percentCellHeatingBooster, this.flowTempCellHeatingBooster,
                            heatingInfo.HeatingBooster.HasValue, heatingInfo.FlowTemperatureBooster.HasValue);
        }

        /// <summary>
        /// Writes the texts for one element and reports through cellIsMissing whether a row that
        /// should now be visible is absent. Rows for absent values are removed right away, which
        /// keeps the order of the remaining rows, so only additions need a rebuild.
        /// </summary>
        private void
            updateHeating(TwoColViewCell emptyCell, TwoColViewCell heatingCell, string heatingText,
                          int? heating, TwoColViewCell flowTempCell, string flowTempText, double? flowTemperature,
                          out bool cellIsMissing)
        {
            cellIsMissing = false;

            // Heizungs-Label, -Prozent und (falls gefüllt) -Flow-Temperatur setzen und prüfen, ob die Zellen in der Section sind
            if (heating.HasValue)
            {
                heatingCell.Col1Text = heatingText;
                // Example: a heating value of 45 gives "45 %".
                heatingCell.Col2Text = heating.Value + " %";

                cellIsMissing = !this.heatingSection.Contains(heatingCell);

                if (flowTemperature.HasValue)
                {
                    flowTempCell.Col1Text = flowTempText;
                    flowTempCell.Col2Text = Helper.FormatNumber(flowTemperature.Value, 1) + " °C";

                    // |= keeps a missing percent row flagged even when the flow temperature row is
                    // present.
                    cellIsMissing |= !this.heatingSection.Contains(flowTempCell);
                }
                else
                {
                    // An element that lost its flow temperature keeps only its percent cell.
                    this.heatingSection.Remove(flowTempCell);
                }
            }
            else
            {
                // falls für ein Heizelement kein Wert vorhanden ist,
                // die zugehörigen Zellen aus der Section entfernen
                if (emptyCell != null)
                {
                    this.heatingSection.Remove(emptyCell);
                }

                // Both rows are removed, since a flow temperature is never shown without its
                // percent.
                this.heatingSection.Remove(heatingCell);
                this.heatingSection.Remove(flowTempCell);
            }
        }

        /// <summary>
        /// Labels combine the localized Heating or TF text with the element's suffix and a colon.
        /// </summary>
        private void updateValues(KilnStateHeatingInfo heatingInfo, out bool cellIsMissing)
        {
            bool cellIsMissing1;
            bool cellIsMissing2;
            bool cellIsMissing3;
            bool cellIsMissingBooster;
            // Default suffixes; a null heatingInfo or a null, empty or whitespace suffix keeps
            // them. Example: Suffix3 of " " leaves "3", so the label ends in " 3:".
            string suffix1 = "1";
            string suffix2 = "2";
            string suffix3 = "3";
            string suffixBooster = "Booster";

            if (heatingInfo != null)
            {
                if (!string.IsNullOrWhiteSpace(heatingInfo.Suffix1))
                {
                    suffix1 = heatingInfo.Suffix1;
                }

                if (!string.IsNullOrWhiteSpace(heatingInfo.Suffix2))
                {
                    suffix2 = heatingInfo.Suffix2;
                }

                if (!string.IsNullOrWhiteSpace(heatingInfo.Suffix3))
                {
                    suffix3 = heatingInfo.Suffix3;
                }

                if (!string.IsNullOrWhiteSpace(heatingInfo.SuffixBooster))
                {
                    suffixBooster = heatingInfo.SuffixBooster;
                }
            }


            // Heizung 1
            this.updateHeating(null, this.percentCellHeating1,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.Heating) + " " + suffix1 + ":",
                               heatingInfo?.Heating1,
                               this.flowTempCellHeating1,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.TF) + " " + suffix1 + ":",
                               heatingInfo?.FlowTemperature1, out cellIsMissing1);


            // Heizung 2
            this.updateHeating(this.emptyCellHeating2, this.percentCellHeating2,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.Heating) + " " + suffix2 + ":",
                               heatingInfo?.Heating2, this.flowTempCellHeating2,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.TF) + " " + suffix2 + ":",
                               heatingInfo?.FlowTemperature2, out cellIsMissing2);


            // Heizung 3
            this.updateHeating(this.emptyCellHeating3, this.percentCellHeating3,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.Heating) + " " + suffix3 + ":",
                               heatingInfo?.Heating3, this.flowTempCellHeating3,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.TF) + " " + suffix3 + ":",
                               heatingInfo?.FlowTemperature3, out cellIsMissing3);


            // Booster
            this.updateHeating(this.emptyCellHeatingBooster, this.percentCellHeatingBooster,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.Heating) + " " + suffixBooster + ":",
                               heatingInfo?.HeatingBooster, this.flowTempCellHeatingBooster,
                               Helper.GetLangText(LanguageItems.KilnStatusScreen.TF) + " " + suffixBooster + ":",
                               heatingInfo?.FlowTemperatureBooster, out cellIsMissingBooster);


            // All four elements have already been updated, so one missing row anywhere leads to a
            // single rebuild of the whole section.
            cellIsMissing = cellIsMissing1 | cellIsMissing2 | cellIsMissing3 | cellIsMissingBooster;
        }
    }
}
