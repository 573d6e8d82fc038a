/*
 * Holds the drying assistant's data: a picker wrapper that turns a measuring point setting into
 * localized text, a holder for the EFK and TRF preview values, and the assistant configuration. In
 * the wrapper, ToString looks up the text key for the wrapped setting on the setting screen
 * through LanguageProvider. The configuration pairs each series, EFK and TRF, with a setting and
 * its own custom measuring point list, alongside an enable flag and min and max values. The
 * classes share no state with one another.
 */
using System.Collections.Generic;
using SmartClient.BusinessLogic;
using static SmartClient.DomainItems.LanguageItems;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Wraps a measuring point setting so a picker shows its localized name through ToString.
    /// </summary>
    public class DryingAssistantChooserSetting
    {
        /// <summary>
        /// Public and settable, so replacing the setting after construction changes what the next
        /// ToString call returns.
        /// </summary>
        public DryingAssistantMpSetting Setting { get; set; }

        public DryingAssistantChooserSetting(DryingAssistantMpSetting setting) {
            Setting = setting;
        }

        public override string ToString()
        {
            // The text is looked up on every call and not cached, so a picker that reads ToString
            // later gets whatever the provider returns at that time.
            switch (Setting)
            {
                case DryingAssistantMpSetting.AllMpsWithout2Min:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.AllWithout2Min);
                case DryingAssistantMpSetting.AllMpsWithoutMax2Min:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.AllWithoutMaxAnd2Min);
                case DryingAssistantMpSetting.AllMpsWithoutMaxMin:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.AllWithoutMaxAndMin);
                case DryingAssistantMpSetting.AllMpsWithout2Max2Min:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.AllWithOut2MaxAnd2Min);
                case DryingAssistantMpSetting.Median2:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.Median2);
                case DryingAssistantMpSetting.The2MoistestMps:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.The2WettestMPs);
                case DryingAssistantMpSetting.The3MoistestMps:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.The3WettestMPs);
                case DryingAssistantMpSetting.The4MoistestMps:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.The4WettestMPs);
                case DryingAssistantMpSetting.TheMoistestMp:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.TheWettestMP);
                case DryingAssistantMpSetting.Custom:
                    return LanguageProvider.Instance.GetText(DryingAssistantSettingScreen.Custom);
                // Settings without a text fall back to the type name.
                default:
                    return base.ToString();
            }
        }
    }

    /// <summary>
    /// Preview values for the EFK and TRF series; each single preview is null when none is
    /// available.
    /// </summary>
    public class DryingAssistantPreview
    {
        public double? EFKPreview;

        /// <summary>
        /// Neither list has an initializer, so EFKValues and TRFValues stay null until a caller
        /// assigns them; readers should not assume an empty list.
        /// </summary>
        public List<double> EFKValues;

        public double? TRFPreview;

        public List<double> TRFValues;
    }

    /// <summary>
    /// Drying assistant configuration. The custom measuring point lists go with the Custom setting
    /// of EFK or TRF.
    /// </summary>
    public class DryingAssistantSettings
    {
        #region Public Properties

        /// <summary>
        /// Like the TRF list, this has no initializer, so it is null on a new instance until it is
        /// assigned.
        /// </summary>
        public List<int> DryingAssistantEFKCustomMPs { get; set; }

        public DryingAssistantMpSetting DryingAssistantEFKSetting { get; set; }

        public bool DryingAssistantEnabled { get; set; }

        public double DryingAssistantMax { get; set; }

        public double DryingAssistantMin { get; set; }

        public List<int> DryingAssistantTRFCustomMPs { get; set; }

        public DryingAssistantMpSetting DryingAssistantTRFSetting { get; set; }

        #endregion
    }
}
