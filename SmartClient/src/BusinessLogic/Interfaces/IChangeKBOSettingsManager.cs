/*
 * Contract for setting the NomFinalMoisture value of the kiln with the given id.
 */
using System;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface IChangeKBOSettingsManager
	{
		void ChangeNomFinalMoisture(Guid kilnId, double newValue);
	}
}
