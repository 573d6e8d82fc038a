/*
 * Contract for reading KilnStatusInfo for one kiln by id, or as a list for a Block.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IKilnStatusInfoManager
    {
        KilnStatusInfo GetKilnStatus(Guid kilnId);
        List<KilnStatusInfo> GetKilnStatus(Block block);
    }
}
