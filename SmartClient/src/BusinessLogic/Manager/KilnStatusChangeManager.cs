/*
 * Turns kiln status requests into REST calls whose URLs are built from the current session id and
 * the kiln id. These calls list the status changes a kiln allows, read and lift gates, load the
 * phases a run can continue at, and send a new kiln state. Several of these calls first call
 * ServerHasMinimumVersion, so the same request can go to different endpoints or be cut down. The
 * set of kilns with a gate lift is fetched once, on first use, and kept in this instance after
 * that.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using webaccess = SmartClient.Core.webaccess;
using SYSAVIA.Shared.Core.DomainItems;
using SmartClient.DomainItems;


namespace SmartClient.BusinessLogic.Manager
{
    internal class KilnStatusChangeManager : IKilnStatusChangeManager
    {

        /// <summary>
        /// Stays null until the first HasGateLift call. It is only assigned while still null, so
        /// once loaded it is never refreshed from the server.
        /// </summary>
        private List<Guid> gateLiftKilns;
        private readonly object gateLiftKilnsLocker = new object();

        /// <summary>
        /// new Guid throws if phase.Id is null or is not a valid GUID string.
        /// </summary>
        private Phase fromWebAccess(webaccess.Phase phase)
        {
            return new Phase() { Id = new Guid(phase.Id), LangText = phase.LangText };
        }


        private webaccess.KilnStateChangeRequest toWebAccess(SmartClient.DomainItems.KilnStateChangeRequest request)
        {
            return (webaccess.KilnStateChangeRequest)request;
        }


        public List<KilnStatusChange> GetKilnStatusChange(Guid kilnId)
        {
            // The list is built locally from the kiln's current status. Only the continue option
            // depends on the server.
            List<KilnStatusChange> result = Helper.GetPossibleStatusChanges(ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId));
            if (!ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 5, 0))
            {
                result.RemoveAll(change => change.NextStatus == KilnStateChangeRequest.StartContinueAt);
            }
            return result;
        }


        public bool HasGateLift(Guid kilnId)
        {
            // The serverlist of gate lifts is read if it is needed first time
            if (gateLiftKilns == null)
            {
                // This is a double-checked load. The second null test stops a thread that waited
                // on the lock from fetching the list again after another thread has filled it.
                lock (gateLiftKilnsLocker)
                {
                    if (gateLiftKilns == null)
                    {
                        var kilnSpecifications = JsonConvert.DeserializeObject<List<KilnSpecification>>(
                            Helper.FireRESTWebAccessGET("kilnSpecifications/" + ManagerFactory.Instance.SessionManager.SessionId, null));

                        // A JSON null body is cached as an empty list. No later call retries, and
                        // every kiln then reports no gate lift.
                        if (kilnSpecifications == null)
                            gateLiftKilns = new List<Guid>();
                        else
                            gateLiftKilns = kilnSpecifications.Where(s => s.HasGateLift).Select(s => s.KilnId).ToList();
                    }
                }
            }

            return gateLiftKilns != null && gateLiftKilns.Contains(kilnId);
        }

        public void LiftGate(Guid kilnId)
        {
            // The kiln id in the URL carries the whole request, so the body is an empty string.
            Helper.FireRESTWebAccessPUT("liftGate/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId, "");
        }


        public List<Phase> GetPhasesForContinue(Guid kilnId)
        {
            if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 5, 0))
            {
                string resultJson = Helper.FireRESTWebAccessGET("phasesForContinue/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId);

                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    List<webaccess.Phase> phases = JsonConvert.DeserializeObject<List<webaccess.Phase>>(resultJson);

                    // Each phase id goes through new Guid, so one malformed id makes the whole
                    // call throw.
                    return phases == null ? null : phases.Select(fromWebAccess).ToList();
                }
            }
            // Callers get null, not an empty list, for an older server, a blank body or a JSON
            // null body.
            return null;
        }


        public void SetNewKilnStatus(Guid kilnId, DomainItems.KilnStateChangeRequest request, Guid? userGroupIdForStartFunctionTest, Guid? dryingIdForStart, Guid? phaseForContinue)
        {
            // The body is serialized once and sent unchanged to whichever endpoint is picked
            // below.
            var serializedRequest = JsonConvert.SerializeObject(toWebAccess(request));

            if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 4, 0, 0) &&  userGroupIdForStartFunctionTest != null)
            {
                Helper.FireRESTWebAccessPUT("kilnStateWithUserGroupId/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId + "/" + userGroupIdForStartFunctionTest.Value, serializedRequest);
            }
            else if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 3, 0) && dryingIdForStart != null)
            {
                Helper.FireRESTWebAccessPUT("kilnStateWithDryingId/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId + "/" + dryingIdForStart.Value, serializedRequest);
            }
            else if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 5, 0) && phaseForContinue != null)
            {
                Helper.FireRESTWebAccessPUT("kilnStateWithPhaseId/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId + "/" + phaseForContinue.Value, serializedRequest);
            }
            else
                Helper.FireRESTWebAccessPUT("kilnState/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId, serializedRequest);
        }
    }
}
