/*
 * Contract for listing a kiln's current drying documents, reading one document's content as bytes,
 * and setting a kiln's current document.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface IDocumentManager
	{
		List<DryingDocumentOut> GetCurrentDryingDocuments(Guid kilnId);
		List<byte> GetDocumentContent(Guid documentId);
		void SetCurrentDryingDocument(Guid kilnId, SmartClient.DomainItems.DocumentIn documentIn);
	}
}
