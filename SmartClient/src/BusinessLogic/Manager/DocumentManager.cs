/*
 * Reads and writes a kiln's current drying documents over REST, with the session id and a kiln or
 * document id as path segments. Json.NET handles the payloads.
 */
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.Core;
using SmartClient.DomainItems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.BusinessLogic.Manager
{
    /// <summary>
    /// Redeclares Content with ByteArrayConverter, so serializing this type controls how the bytes
    /// are written. FromDocumentIn copies the fields across and returns null for null input.
    /// </summary>
    public class DocumentInForSerializer: DocumentIn
    {
        /// <value>
        /// Der Inhalt des Dokuments.
        /// </value>
        [JsonConverter(typeof(ByteArrayConverter))]
        public Byte[] Content { get; set; }

        public static DocumentInForSerializer FromDocumentIn(DocumentIn documentIn)
        {
            if (documentIn != null)
            {
                return new DocumentInForSerializer
                {
                    Id = documentIn.Id,
                    Content = documentIn.Content,
                    OriginalFileName = documentIn.OriginalFileName,
                    Name = documentIn.Name,
                    Note = documentIn.Note
                };
            }
            return null;
        }
    }

    class DocumentManager: IDocumentManager
    {
        public List<DryingDocumentOut> GetCurrentDryingDocuments(Guid kilnId)
        {
			var returnJson = Helper.FireRESTWebAccessGET("currentDryingDocuments/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString());
            // A blank response yields an empty list rather than null.
            if(!String.IsNullOrWhiteSpace(returnJson))
            {
                return JsonConvert.DeserializeObject<List<DryingDocumentOut>>(returnJson).ToList();
			}
			return new List<DryingDocumentOut>();
		}

        /// <summary>
        /// The content arrives as a JSON array of byte values.
        /// </summary>
        public List<byte> GetDocumentContent(Guid documentId)
        {
			var returnJson = Helper.FireRESTWebAccessGET("documentContent/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + documentId.ToString());
            if(!String.IsNullOrWhiteSpace(returnJson))
            {
                return JsonConvert.DeserializeObject<List<byte>>(returnJson).ToList();
			}
			// Unlike the document list call, a blank response here yields null.
			return null;
		}

        public void SetCurrentDryingDocument(Guid kilnId, DocumentIn documentIn)
        {
            // A null documentIn serializes to the JSON text "null", which is still sent.
            string jsonDocument = JsonConvert.SerializeObject(DocumentInForSerializer.FromDocumentIn(documentIn));
			Helper.FireRESTWebAccessPUT("currentDryingDocuments/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), jsonDocument);
		}
    }
}
