/*
 * Fills a Xamarin.Forms TableSection with ten two-column rows describing a charge, with labels in
 * the left column and values in the right. The constructor creates the cells, adds them to the
 * section in a fixed display order and sets a German default title. SetLanguageTexts later fills
 * the label column and passes the translated header to ScreenHelper. ShowInfo only writes the
 * value column, so labels and values can be refreshed independently and in any order.
 */
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using LanguageItems = SmartClient.DomainItems.LanguageItems;

namespace SmartClient.BusinessLogic
{
    internal class ChargeInfoSectionHelper
    {
        /// <summary>
        /// Supplied by the caller. This helper adds its rows to it but never removes them.
        /// </summary>
        private readonly TableSection chargeInfoSection;

        /// <summary>
        /// Declaration order here differs from display order. The list built in the constructor
        /// decides which row appears where.
        /// </summary>
        private readonly TwoColViewCell chargeNumberCell;
        private readonly TwoColViewCell customerNameCell;
        private readonly TwoColViewCell dimensionCell;
        private readonly TwoColViewCell finalMoistureCell;
        private readonly TwoColViewCell noteCell;
        private readonly TwoColViewCell processNumberCell;
        private readonly TwoColViewCell orderNumberCell;
        private readonly TwoColViewCell volumeCell;
        private readonly TwoColViewCell woodKindCell;
        private readonly TwoColViewCell woodThicknessCell;

        public ChargeInfoSectionHelper(TableSection chargeInfoSection)
        {
            this.chargeInfoSection = chargeInfoSection;

            this.processNumberCell = new TwoColViewCell();
            this.customerNameCell = new TwoColViewCell();
            this.orderNumberCell = new TwoColViewCell();
            this.chargeNumberCell = new TwoColViewCell();
            this.dimensionCell = new TwoColViewCell();
            this.woodKindCell = new TwoColViewCell();
            this.woodThicknessCell = new TwoColViewCell();
            this.volumeCell = new TwoColViewCell();
            this.finalMoistureCell = new TwoColViewCell();
            this.noteCell = new TwoColViewCell();

            // List order is the on-screen row order. To insert a new row, create its cell above
            // and place it here.
            List<Cell> cells = new List<Cell>
            {
                   processNumberCell,
                   customerNameCell,
                   orderNumberCell,
                   chargeNumberCell,
                   dimensionCell,
                   woodKindCell,
                   woodThicknessCell,
                   volumeCell,
                   finalMoistureCell,
                   noteCell,
            };

            // Stays visible until SetLanguageTexts supplies the translated header.
            this.chargeInfoSection.Title = "Chargeninformationen";
            this.chargeInfoSection.Add(cells);
        }

        /// <summary>
        /// Touches only labels and the header, so it can be rerun after a language change without
        /// losing the shown values.
        /// </summary>
        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(this.chargeInfoSection, Helper.GetLangText(LanguageItems.KilnStatusScreen.ChargeInfoHeader));

            this.processNumberCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.ProcessNumber) + ":";
            this.customerNameCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.CustomerName) + ":";
            this.orderNumberCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.OrderNumber) + ":";
            this.chargeNumberCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.ChargeNumber) + ":";
            this.dimensionCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.Dimension) + ":";
            this.woodKindCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.WoodKind) + ":";
            // Units are appended outside the translated text. A translated label "X" becomes "X
            // [mm]:".
            this.woodThicknessCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.WoodThickness) + " [mm]:";
            this.volumeCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.Volume) + " [m³]:";
            this.finalMoistureCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.FinalMoisture) + " [%]:";
            this.noteCell.Col1Text = LanguageProvider.Instance.GetText(LanguageItems.Global.Note) + ":";
        }

        /// <summary>
        /// A null chargeInfo clears the text rows to empty strings. The two numeric rows get
        /// whatever Helper.FormatNumber returns for null.
        /// </summary>
        public void ShowInfo(ChargeInfo chargeInfo)
        {
            // Both the charge and its ProcessNumber may be null, and either case gives an empty
            // string. A number 42 shows as "42".
            this.processNumberCell.Col2Text = chargeInfo?.ProcessNumber?.ToString() ?? string.Empty;
            // String properties are passed through unchanged, so a null property on a non-null
            // charge yields a null Col2Text.
            this.customerNameCell.Col2Text = chargeInfo != null ? chargeInfo.CustomerName : string.Empty;
            this.orderNumberCell.Col2Text = chargeInfo != null ? chargeInfo.OrderNumber : string.Empty;
            this.chargeNumberCell.Col2Text = chargeInfo != null ? chargeInfo.ChargeNumber : string.Empty;
            this.dimensionCell.Col2Text = chargeInfo != null ? chargeInfo.Dimension : string.Empty;
            this.woodKindCell.Col2Text = chargeInfo != null ? chargeInfo.WoodKind : string.Empty;
            // The cast to double? lets a null charge flow into FormatNumber as null. Thickness
            // uses precision argument 1, and volume below uses 2.
            this.woodThicknessCell.Col2Text = Helper.FormatNumber((double?)chargeInfo?.WoodThickness, 1);
            this.volumeCell.Col2Text = Helper.FormatNumber((double?)chargeInfo?.Volume, 2);
            // Shown as given, without the numeric formatting applied to thickness and volume.
            this.finalMoistureCell.Col2Text = chargeInfo != null ? chargeInfo.FinalMoisture : string.Empty;
            this.noteCell.Col2Text = chargeInfo != null ? chargeInfo.Notes : string.Empty;
        }
    }
}
