/*
 * Serves charge info and planned dryings in demo mode from two dictionaries filled once in the
 * constructor. The constructor walks the demo kilns, keeps those that have a demo status, and
 * stores a generated ChargeInfo and the kiln under the same kiln id. GetChargeInfo and
 * GetMaxProcessNumber read only the charge map. Planned dryings combine that map with the kiln
 * name and with a drying program that is looked up at call time through the factory's status
 * manager. The code generator prints only an empty method skeleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    internal class DemoChargeInfoManager : IChargeInfoManager {
        /// <summary>
        /// Keyed by kiln id, with entries only for kilns that had a demo status at construction.
        /// </summary>
        private readonly Dictionary<Guid, ChargeInfo> chargeInfoByKilnId;
        /// <summary>
        /// Holds the same keys as chargeInfoByKilnId, so iterating it visits exactly the kilns that
        /// have charge info.
        /// </summary>
        private readonly Dictionary<Guid, Kiln> kilnByKilnId;

        /// <summary>
        /// Only kilns that have demo status get charge info. Process numbers count up from 1000 in
        /// kiln order.
        /// </summary>
        public DemoChargeInfoManager() {
            this.chargeInfoByKilnId = new Dictionary<Guid, ChargeInfo>();
            this.kilnByKilnId = new Dictionary<Guid, Kiln>();
            // These are fresh instances, not the factory's managers, so the statuses read here
            // need not be the same objects that later calls see.
            var kilnStatusInfoManager = new DemoKilnStatusInfoManager();
            var kilnManager = new DemoKilnManager();
            int processNumber = 1000;

            // Dictionary.Add throws if two demo kilns share an id.
            kilnManager.GetKilns().ForEach(kiln => {
                var kilnStatus = kilnStatusInfoManager.GetKilnStatus(kiln.Id);
                if(kilnStatus != null) {
                    this.kilnByKilnId.Add(kiln.Id, kiln);
                    // Only the string lengths are taken, not the texts themselves: a DryingProgram
                    // of "ABC" becomes "3", while null or empty falls back to "123456";
                    // DryingPhase works the same way with "0815". The postfix increment passes the
                    // current number, so the first kiln with a status gets 1000 and the second
                    // 1001. Kilns without a status use up no number.
                    this.chargeInfoByKilnId.Add(kiln.Id, new ChargeInfo(
                                                             string.Empty,
                                                             string.IsNullOrEmpty(kilnStatus.DryingProgram) ? "123456" : kilnStatus.DryingProgram.Length.ToString(),
                                                             string.IsNullOrEmpty(kilnStatus.DryingPhase) ? "0815" : kilnStatus.DryingPhase.Length.ToString(),
                                                             string.Empty,
                                                             "Fi",
                                                             default,
                                                             default,
                                                             kilnStatus.NominalFinalHumidityControlValue,
                                                             string.Empty,
                                                             processNumber++
                        ));
                }
            });
        }

        public static void GenerateDemoCode() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoChargeInfoManager:");
            sb.AppendLine("----------------------------------");
            sb.AppendLine("public ChargeInfo GetChargeInfo(Guid kilnId) {");
            sb.AppendLine("}");
            sb.AppendLine("==================================");
            Console.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Returns 0 when there is no charge info or no entry has a process number.
        /// </summary>
        public int GetMaxProcessNumber() {
            // Null entries and entries without a process number are skipped, so the result is the
            // largest value present.
            int result = 0;

            if(this.chargeInfoByKilnId != null && this.chargeInfoByKilnId.Any()) {
                foreach(var kp in this.chargeInfoByKilnId) {
                    if(kp.Value != null) {
                        if(kp.Value.ProcessNumber.HasValue) {
                            if(kp.Value.ProcessNumber.Value > result) {
                                result = kp.Value.ProcessNumber.Value;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Kilns skipped by the constructor get an empty alias.
        /// </summary>
        private string getKilnAlias(Guid kilnId) {
            if(this.kilnByKilnId.TryGetValue(kilnId, out var kiln)) {
                return kiln.Name;
            }

            return string.Empty;
        }


        private string getKilnDryingProgram(Guid kilnId) {
            // This goes through the factory's current status manager at call time, so a program
            // changed after construction shows up here.
            var kilnStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);

            if(kilnStatus != null) {
                return kilnStatus.DryingProgram;
            }

            return string.Empty;
        }

        public ChargeInfo GetChargeInfo(Guid kilnId) {
            // A kiln that is unknown or has no demo status yields null.
            ManagerFactory.Instance.EnsureIsDemo();

            if(this.chargeInfoByKilnId.TryGetValue(kilnId, out var result)) {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Gives one planned drying per demo kiln with charge info.
        /// </summary>
        public List<PlannedDrying> GetPlannedDryings() {
            List <PlannedDrying> plannedDryings = new List<PlannedDrying>();
            // Because both maps share their keys, every kiln visited here adds exactly one drying.
            this.kilnByKilnId.Keys.ForEach(kilnId => plannedDryings.AddRange(this.GetPlannedDryings(kilnId)));

            return plannedDryings;
        }

        /// <summary>
        /// An unknown kiln gives an empty list rather than null.
        /// </summary>
        public List<PlannedDrying> GetPlannedDryings(Guid kilnId) {
            var list = new List<PlannedDrying>();
            if(this.chargeInfoByKilnId.TryGetValue(kilnId, out var chargeInfo)) {
                // The kiln id also serves as the drying id, so each kiln has exactly one demo
                // planned drying.
                list.Add(new PlannedDrying(kilnId, kilnId, this.getKilnAlias(kilnId), "Demo", this.getKilnDryingProgram(kilnId), chargeInfo));
            }

            return list;
        }
    }
}
