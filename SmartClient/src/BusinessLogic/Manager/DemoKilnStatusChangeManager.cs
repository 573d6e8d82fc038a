/*
 * Simulates kiln state changes for demo mode. SetNewKilnStatus runs the demo check and hands the
 * request to a background task. That task waits two seconds and then writes the mapped status into
 * the DemoKilnStatusInfoManager held by ManagerFactory. For StartNew, it also copies data from the
 * chosen planned drying into the kiln's charge info and assigns the next process number. The
 * allowed changes come from Helper.GetPossibleStatusChanges applied to the current status. The
 * five phases built in the constructor are both returned to callers and searched when a
 * continue-at request arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    internal class DemoKilnStatusChangeManager : IKilnStatusChangeManager
    {
        /// <summary>
        /// Phase ids are new random Guids for each instance, so a phase id only resolves against
        /// the same instance that handed it out.
        /// </summary>
        private readonly List<Phase> phases;

        public DemoKilnStatusChangeManager()
        {
            this.phases = new List<Phase>();
            // Adding one to i makes the phase texts run from "Demo 1" to "Demo 5".
            for (int i = 0; i < 5; i++)
            {
                this.phases.Add( new Phase() { Id = Guid.NewGuid(), LangText = "Demo " + (i+1) });
            }
        }

        /// <summary>
        /// Runs on the task started by SetNewKilnStatus. Request values without a case in the
        /// switch change nothing.
        /// </summary>
        private void setNewKilnStatus(Guid kilnId, KilnStateChangeRequest request, Guid? userGroupIdForStartFunctionTest, Guid? dryingIdForStart, Guid? phaseIdForContinue)
        {
            Thread.Sleep(2000);
            // The `as` cast yields null when the factory holds a status manager of another type,
            // and the method then does nothing beyond the two-second wait.
            var demoMgr = ManagerFactory.Instance.KilnStatusInfoManager as DemoKilnStatusInfoManager;
            if (demoMgr != null)
            {
                switch (request)
                {
                    case KilnStateChangeRequest.StartContinue:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StartedContinue, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.StartContinueAt:
                        // The phase name stays empty when no id is given or when the id matches
                        // none of this instance's phases.
                        string phaseName = String.Empty;
                        if (phaseIdForContinue.HasValue)
                        {
                            var phase = this.phases.FirstOrDefault(p => p.Id.Equals(phaseIdForContinue.Value));
                            if (phase != null)
                                phaseName = phase.LangText;
                        }
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StartedContinue, userGroupIdForStartFunctionTest: null, phaseForContinue: phaseName);
                        break;

                    case KilnStateChangeRequest.StopFinish:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StoppedFinish, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.StopBreak:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StoppedBreak, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.FunctionTestStart:
                        // FunctionTestStart is the only case that forwards the user group id;
                        // every other case passes null.
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.FunctionTest, userGroupIdForStartFunctionTest: userGroupIdForStartFunctionTest);
                        break;

                    case KilnStateChangeRequest.FunctionTestStop:
                        // Stopping a function test uses the same StoppedBreak status as StopBreak.
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StoppedBreak, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.LogisticKilnDoingEmpty:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.LogisticKilnDoingFill:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.LogisticKilnEmpty:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.LogisticKilnFill:
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.LogisticKilnFill, userGroupIdForStartFunctionTest: null);
                        break;

                    case KilnStateChangeRequest.StartNew:

                        // The status is set first. The charge data below is written only
                        // afterwards.
                        demoMgr.SetKilnStatus(kilnId, clsEnumsDryingStatusMainNetPC.StartedNew, userGroupIdForStartFunctionTest: null);


                        // When the factory's charge info manager is not the demo type, chargeInfo
                        // stays null and no charge data or process number is written.
                        var chargeInfoManager = ManagerFactory.Instance.ChargeInfoManager as DemoChargeInfoManager;
                        ChargeInfo chargeInfo = null;
                        if (chargeInfoManager != null)
                        {
                            chargeInfo = chargeInfoManager.GetChargeInfo(kilnId);
                        }

                        if (dryingIdForStart.HasValue && chargeInfoManager != null)
                        {
                            // If the id matches no planned drying, the program name and charge
                            // fields stay unchanged, but the process number below is still
                            // assigned.
                            var drying = chargeInfoManager.GetPlannedDryings().FirstOrDefault(plannedDrying => plannedDrying.Id.Equals(dryingIdForStart.Value));
                            if (drying != null)
                            {
                                demoMgr.GetKilnStatus(kilnId).DryingProgram = drying.DryingProgramName;
                                if (chargeInfo != null)
                                {
                                    // Eight fields are copied from the planned drying.
                                    // ProcessNumber is set separately below.
                                    chargeInfo.ChargeNumber = drying.ChargeInfo.ChargeNumber;
                                    chargeInfo.OrderNumber = drying.ChargeInfo.OrderNumber;
                                    chargeInfo.CustomerName = drying.ChargeInfo.CustomerName;
                                    chargeInfo.Dimension = drying.ChargeInfo.Dimension;
                                    chargeInfo.FinalMoisture = drying.ChargeInfo.FinalMoisture;
                                    chargeInfo.Volume = drying.ChargeInfo.Volume;
                                    chargeInfo.WoodKind = drying.ChargeInfo.WoodKind;
                                    chargeInfo.WoodThickness = drying.ChargeInfo.WoodThickness;
                                }
                            }
                        }

                        // chargeInfo can only be non-null when chargeInfoManager was non-null, so
                        // the dereference below always has a manager. For example, if the highest
                        // process number is 41, this kiln gets 42.
                        if (chargeInfo != null)
                        {
                            chargeInfo.ProcessNumber = chargeInfoManager.GetMaxProcessNumber() + 1;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the current status through the factory's manager without the demo-type cast and
        /// derives the allowed changes from it.
        /// </summary>
        public List<KilnStatusChange> GetKilnStatusChange(Guid kilnId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            var current = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);
            return Helper.GetPossibleStatusChanges(current);
        }

        /// <summary>
        /// Ignores kilnId and returns the same list instance each time, so any change a caller
        /// makes to it also affects later calls and the StartContinueAt lookup.
        /// </summary>
        public List<Phase> GetPhasesForContinue(Guid kilnId)
        {
            return this.phases;
        }

        /// <summary>
        /// The demo kilns report no gate lift, and LiftGate below has an empty body.
        /// </summary>
        public bool HasGateLift(Guid kilnId)
        {
            return false;
        }

        public void LiftGate(Guid kilnId)
        {
        }

        /// <summary>
        /// Returns as soon as the task is queued; the new status appears about two seconds later.
        /// The phaseForContinue parameter is passed on as the phase id.
        /// </summary>
        public void SetNewKilnStatus(Guid kilnId, KilnStateChangeRequest request, Guid? userGroupIdForStartFunctionTest, Guid? dryingIdForStart, Guid? phaseForContinue)
        {
            ManagerFactory.Instance.EnsureIsDemo();

            // The started task is not kept, so the caller can neither wait for it nor observe an
            // exception it throws.
            Task.Factory.StartNew(() => setNewKilnStatus(kilnId, request, userGroupIdForStartFunctionTest, dryingIdForStart, phaseForContinue));
        }
    }
}
