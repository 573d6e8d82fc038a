/*
 * Contract for reading a kiln's ChargeInfo and its planned dryings, either for all kilns or for
 * one kiln id.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IChargeInfoManager
    {
        ChargeInfo GetChargeInfo(Guid kilnId);
        List<PlannedDrying> GetPlannedDryings();
        List<PlannedDrying> GetPlannedDryings(Guid kilnId);
    }
}
