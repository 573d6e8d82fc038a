using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    internal class DryingAssistantManager : IDryingAssistantManager
    {
        public DryingAssistantPreview GetPreview(System.Guid kilnId, DryingAssistantSettings settings)
        {
            return getPreview(kilnId, settings);
        }

        /// <summary>
        /// Maps domain settings to the web-access shape, and maps null to null. Every Specified
        /// flag is set to true, so all scalar values are sent, even false, 0 or the first enum
        /// member. The custom MP lists are copied into arrays, and a null list stays null.
        /// </summary>
        private static SmartClient.Core.webaccess.DryingAssistantSettings toWebAccess(DryingAssistantSettings newSettings)
        {
            if (newSettings != null)
            {
                return new Core.webaccess.DryingAssistantSettings
                {
                    DryingAssistantEFKCustomMPs = newSettings.DryingAssistantEFKCustomMPs?.ToArray(),
                    DryingAssistantEFKSetting = toWebAccess(newSettings.DryingAssistantEFKSetting),
                    DryingAssistantEFKSettingSpecified = true,
                    DryingAssistantEnabled = newSettings.DryingAssistantEnabled,
                    DryingAssistantEnabledSpecified = true,
                    DryingAssistantMax = newSettings.DryingAssistantMax,
                    DryingAssistantMaxSpecified = true,
                    DryingAssistantMin = newSettings.DryingAssistantMin,
                    DryingAssistantMinSpecified = true,
                    DryingAssistantTRFCustomMPs = newSettings.DryingAssistantTRFCustomMPs?.ToArray(),
                    DryingAssistantTRFSetting = toWebAccess(newSettings.DryingAssistantTRFSetting),
                    DryingAssistantTRFSettingSpecified = true,
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Plain enum cast, which depends on both enums using the same numeric values. A value with
        /// no matching member passes through as its number.
        /// </summary>
        private static SmartClient.Core.webaccess.DryingAssistantMpSetting toWebAccess(DryingAssistantMpSetting setting)
        {
            return (SmartClient.Core.webaccess.DryingAssistantMpSetting)setting;
        }

        private void changeSettings(System.Guid kilnId, DryingAssistantSettings newSettings)
        {
            // With null settings the mapper returns null, and Newtonsoft then writes the JSON
            // literal null as the body.
            string newSettingsJson = Newtonsoft.Json.JsonConvert.SerializeObject(toWebAccess(newSettings));
            // The response body of the PUT is ignored.
            Helper.FireRESTWebAccessPUT("dryingAssistantSettings/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), newSettingsJson);
        }

        private DryingAssistantPreview fromWebAccess(Core.webaccess.DryingAssistantPreview preview)
        {
            if (preview != null)
            {
                var info = new DryingAssistantPreview();
                // When the Specified flag is false the preview becomes null rather than 0, so
                // callers can tell a missing preview from a real zero.
                info.EFKPreview = preview.EFKPreviewSpecified ? preview.EFKPreview as double? : null;
                info.TRFPreview = preview.TRFPreviewSpecified ? preview.TRFPreview as double? : null;
                // The arrays are copied into new lists, and a missing array stays null.
                info.EFKValues = preview.EFKValues == null ? null : preview.EFKValues.ToList();
                info.TRFValues = preview.TRFValues == null ? null : preview.TRFValues.ToList();
                return info;
            }
            return null;
        }

        /// <summary>
        /// Defaults fill any field the server did not flag as specified: EFK setting All, enabled
        /// false, max 99, min 1. For example, a reply that carries only DryingAssistantMin=5 gives
        /// min 5 and max 99. The TRF setting is cast as it was deserialized, without looking at its
        /// Specified flag.
        /// </summary>
        private DryingAssistantSettings fromWebAccess(Core.webaccess.DryingAssistantSettings info)
        {
            if (info != null)
            {
                return new DryingAssistantSettings
                {
                    DryingAssistantEFKCustomMPs = info.DryingAssistantEFKCustomMPs?.ToList(),
                    DryingAssistantEFKSetting = info.DryingAssistantEFKSettingSpecified ? fromWebAccess(info.DryingAssistantEFKSetting) : DryingAssistantMpSetting.All,
                    DryingAssistantEnabled = info.DryingAssistantEnabledSpecified ? info.DryingAssistantEnabled : false,
                    DryingAssistantMax = info.DryingAssistantMaxSpecified ? info.DryingAssistantMax : 99,
                    DryingAssistantMin = info.DryingAssistantMinSpecified ? info.DryingAssistantMin : 1,
                    DryingAssistantTRFCustomMPs = info.DryingAssistantTRFCustomMPs?.ToList(),
                    DryingAssistantTRFSetting = fromWebAccess(info.DryingAssistantTRFSetting)
                };
            }
            return null;
        }

        private DryingAssistantMpSetting fromWebAccess(Core.webaccess.DryingAssistantMpSetting setting)
        {
            return (DryingAssistantMpSetting)setting;
        }

        private DryingAssistantPreview getPreview(System.Guid kilnId, DryingAssistantSettings settings)
        {
            if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 4, 0))
            {
                string settingsJson = Newtonsoft.Json.JsonConvert.SerializeObject(toWebAccess(settings));
                // Sends the proposed settings in the PUT body. The reply is the preview JSON
                // itself, not an empty acknowledgement.
                string previewJson = Helper.FireRESTWebAccessPUT("dryingAssistantPreview/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), settingsJson);
                return fromWebAccess(Newtonsoft.Json.JsonConvert.DeserializeObject<Core.webaccess.DryingAssistantPreview>(previewJson));
            }
            return null;
        }

        private DryingAssistantSettings getSettingsInfo(System.Guid kilnId)
        {
            Core.webaccess.DryingAssistantSettings info = null;
            string infoJson = Helper.FireRESTWebAccessGET("dryingAssistantSettings/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString());
            // A blank reply leaves info null, so the mapper returns null instead of a settings
            // object full of defaults.
            if (!string.IsNullOrWhiteSpace(infoJson))
            {
                info = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.webaccess.DryingAssistantSettings>(infoJson);
            }
            return fromWebAccess(info);
        }

        public void ChangeSettings(System.Guid kilnId, DryingAssistantSettings newSettings)
        {
            changeSettings(kilnId, newSettings);
        }

        public DryingAssistantSettings GetSettingsInfo(System.Guid kilnId)
        {
            return getSettingsInfo(kilnId);
        }
    }
}
