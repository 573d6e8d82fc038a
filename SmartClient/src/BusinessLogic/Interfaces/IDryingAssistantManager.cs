/*
 * Contract for reading and changing a kiln's drying assistant settings, and getting a
 * DryingAssistantPreview for a given settings object.
 */
using System;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface IDryingAssistantManager
	{
		void ChangeSettings(Guid kilnId, DryingAssistantSettings newSettings);
		DryingAssistantPreview GetPreview(Guid kilnId, DryingAssistantSettings settings);
		DryingAssistantSettings GetSettingsInfo(Guid kilnId);
	}
}
