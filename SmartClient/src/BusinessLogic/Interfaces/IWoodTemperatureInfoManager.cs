/*
 * Contract for reading the WoodTemperatureInfo of a kiln by its id.
 */
using System;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IWoodTemperatureInfoManager
    {
        WoodTemperatureInfo GetWoodTemperature(Guid kilnId);
    }
}
