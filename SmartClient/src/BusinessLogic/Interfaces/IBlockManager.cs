/*
 * Contract for fetching all Block items as a list.
 */
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IBlockManager
	{
		IList<Block> GetBlocks();
	}
}
