/*
 * Contract for changing a kiln's status: listing its possible status changes and phases to
 * continue from, checking for and lifting a gate, and submitting a change request with optional
 * function-test group, drying and phase ids.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IKilnStatusChangeManager
	{
        List<Phase> GetPhasesForContinue(Guid kilnId);
		List<KilnStatusChange> GetKilnStatusChange(Guid kilnId);
		bool HasGateLift(Guid kilnId);
		void LiftGate(Guid kilnId);
		void SetNewKilnStatus(Guid kilnId, KilnStateChangeRequest request, Guid? userGroupIdForStartFunctionTest, Guid? dryingIdForStart, Guid? phaseForContinue);
	}
}
