/*
 * Reads the current drying of a kiln and the planned dryings from the server through REST GET
 * calls keyed by the session id. The JSON Drying objects are turned into ChargeInfo and
 * PlannedDrying items. Each call first checks that the server version meets a minimum, and returns
 * null if it does not or if the response is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.Core.webaccess;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    class ChargeInfoManager : IChargeInfoManager {
        /// <summary>
        /// Fields that are not flagged as specified fall back to defaults. Thickness and volume
        /// become 0, final moisture becomes the formatted 0, and the process number becomes null. A
        /// null drying gives null.
        /// </summary>
        private static ChargeInfo fromWebAccess(Drying drying) {
            if(drying != null) {
                var customer = drying.Customer;
                var order = drying.Order;
                var charge = drying.Charge;
                var dimension = drying.Dimension;
                var woodKind = drying.WoodKind;
                var woodThickness = drying.WoodThicknessSpecified? drying.WoodThickness: default(float);
                var volume = drying.VolumeSpecified? drying.Volume: default(float);
                var finalMoisture = drying.FinalMoistureSpecified? Helper.FormatNumber(drying.FinalMoisture): Helper.FormatNumber(default(double));
                var notes = drying.Notes;
                int? processNumber = drying.ProcessNumberSpecified? drying.ProcessNumber: default(int?);

                return new ChargeInfo(customer, order, charge, dimension, woodKind, woodThickness, volume, finalMoisture, notes, processNumber);
            }

            return null;
        }

        private static List<PlannedDrying> fromWebAccess(List<Drying> dryings) {
            if(dryings != null) {
                // Null entries are dropped before mapping, so the result can be shorter than the
                // server's list.
                return dryings.Where(drying => drying != null).Select(drying => getPlannedDrying(fromWebAccess(drying), drying)).ToList();
            }

            return null;
        }

        /// <summary>
        /// The kiln name is looked up among the KilnManager's kilns by the parsed KilnId. It stays
        /// an empty string when no kiln matches. Both Id and KilnId must be valid GUID strings, or
        /// the Guid constructor throws.
        /// </summary>
        private static PlannedDrying getPlannedDrying(ChargeInfo chargeInfo, Drying drying) {
            if(chargeInfo != null) {
                var kilnName = string.Empty;
                var kilnId = new Guid(drying.KilnId);
                var kiln = ManagerFactory.Instance.KilnManager.GetKilns().FirstOrDefault(k => k.Id.Equals(new Guid(drying.KilnId)));

                if(kiln != null) {
                    kilnName = kiln.Name;
                }

                return new PlannedDrying(new Guid(drying.Id), kilnId, kilnName, drying.Description, drying.DryingProgramName, chargeInfo);
            }

            return null;
        }

        public ChargeInfo GetChargeInfo(Guid kilnId) {
            ChargeInfo result = null;

            if(ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 4, 0)) {
                var output = Helper.FireRESTWebAccessGET($"currentDrying/{ManagerFactory.Instance.SessionManager.SessionId}/{kilnId}");

                if(!string.IsNullOrWhiteSpace(output)) {
                    result = fromWebAccess(JsonConvert.DeserializeObject<Drying>(output));
                }
            }

            return result;
        }

        private List<PlannedDrying> getPlannedDryings(Guid? kilnId) {
            List<PlannedDrying> result = null;

            if(ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 2, 0)) {
                var url = $"plannedDryings/{ManagerFactory.Instance.SessionManager.SessionId}";

                if(kilnId.HasValue) {
                    url += $"/{kilnId}";
                }

                var output = Helper.FireRESTWebAccessGET(url);

                if(!string.IsNullOrWhiteSpace(output)) {
                    result = fromWebAccess(JsonConvert.DeserializeObject<List<Drying>>(output));
                }
            }

            return result;
        }

        public List<PlannedDrying> GetPlannedDryings() => getPlannedDryings(null);

        public List<PlannedDrying> GetPlannedDryings(Guid kilnId) => getPlannedDryings(kilnId);
    }
}
