/*
 * Contract for reading a kiln's WoodMoistureInfo and its MP count.
 */
using System;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface IWoodMoistureInfoManager
	{
		int GetCountMPs(Guid kilnId);
		WoodMoistureInfo GetWoodMoisture(Guid kilnId);
	}
}
