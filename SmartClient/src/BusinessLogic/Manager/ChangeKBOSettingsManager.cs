/*
 * Sends a new nominal final moisture for one kiln to the server. The value is wrapped in a
 * web-access settings object and PUT as JSON to a URL built from the session id and the kiln id.
 */
using System;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    public class ChangeKBOSettingsManager : IChangeKBOSettingsManager {
        /// <summary>
        /// Marks FinalMoisture as specified so the value is sent with the request. A null input
        /// gives null.
        /// </summary>
        private static Core.webaccess.KBOSettings toWebAccess(KBOSettings newSettings) {
            if(newSettings != null) {
                return new Core.webaccess.KBOSettings {
                    FinalMoistureSpecified = true,
                    FinalMoisture = newSettings.FinalMoisture,
                };
            }

            return null;
        }

        public void ChangeNomFinalMoisture(Guid kilnId, double newValue) {
            var input = JsonConvert.SerializeObject(toWebAccess(new KBOSettings { FinalMoisture = newValue }));
            Helper.FireRESTWebAccessPUT($"kboSettings/{ManagerFactory.Instance.SessionManager.SessionId}/{kilnId}", input);
        }
    }
}
