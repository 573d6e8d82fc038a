/*
 * Shows or hides a single vent-opening row in the dehumidification section, depending on whether
 * the status carries a current flap value. The cell is created once and reused. ShowInfo adds it
 * the first time a value appears and removes it again when the value is missing.
 */
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using LanguageItems = SmartClient.DomainItems.LanguageItems;

namespace SmartClient.BusinessLogic
{
    internal class DehumificationTableSectionHelper
    {
        private readonly TableSection flapsSection;
        /// <summary>
        /// Created in the constructor but not added to the section. Whether it is in the section
        /// mirrors whether a value is available.
        /// </summary>
        private readonly TwoColViewCell flap1Act;

        public DehumificationTableSectionHelper(TableSection flapsSection)
        {
            this.flapsSection = flapsSection;
            this.flapsSection.Title = "Entfeuchtung";

            this.flap1Act = new TwoColViewCell();
        }

        public void SetLanguageTexts()
        {
            ScreenHelper.SetLanguageText(this.flapsSection, LanguageItems.KilnStatusScreen.DehumidificationHeader);
        }

        /// <summary>
        /// statusInfo itself is dereferenced and must not be null. The Contains checks keep
        /// repeated refreshes from adding duplicate rows.
        /// </summary>
        public void ShowInfo(KilnStatusInfo statusInfo)
        {
            if (statusInfo.DehumInfo != null)
            {
                if (statusInfo.DehumInfo.Flap1Act.HasValue)
                {
                    this.flap1Act.Col1Text = getText();
                    this.flap1Act.Col2Text = getValue(statusInfo);

                    if (!this.flapsSection.Contains(this.flap1Act))
                    {
                        this.flapsSection.Add(this.flap1Act);
                    }

                    // Skips the removal below once the row has been shown.
                    return;
                }
            }

            // Reached when DehumInfo is null or Flap1Act has no value.
            if (this.flapsSection.Contains(this.flap1Act))
            {
                this.flapsSection.Remove(this.flap1Act);
            }
        }

        private static string getText()
        {
            return Helper.GetLangText(LanguageItems.KilnStatusScreen.VentOpening) + ":";
        }

        private static string getValue(KilnStatusInfo statusInfo)
        {
            // Floor then the int cast rounds down, so 37.8 shows as "37 %". HasValue was already
            // checked by the caller.
            return (int)Math.Floor(statusInfo.DehumInfo.Flap1Act.GetValueOrDefault()) + " %";
        }
    }
}
