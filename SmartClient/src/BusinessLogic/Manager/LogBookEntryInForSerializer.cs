using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    /// <summary>
    /// This class is only for internal use in data layer to serialize a LogBookEntryIn e.g. for webservice calls.
    /// It is a workaround to change the JSON property name "NewOrChangedDocuments" to "UploadedDocuments".
    /// Web service dev guys decided to change the name but let the structure as it is. With help of this class
    /// we don't have to rework the whole app to the new naming.
    /// </summary>
    class LogBookEntryInForSerializer : LogBookEntryIn
    {
        /// <summary>
        /// Hides the base property so JSON writes this list under UploadedDocuments, the name the
        /// web service expects.
        /// </summary>
        [JsonProperty(PropertyName = "UploadedDocuments")]
        public new List<DocumentInForSerializer> NewOrChangedDocuments { get; set; }

        public static LogBookEntryInForSerializer FromLogBookEntryIn(LogBookEntryIn entryIn)
        {
            // Null in gives null out, and then the request body serializes as JSON null.
            if (entryIn == null)
                return null;

            // Copies every base field except the document list, which needs converting to its own
            // serializer type below.
            LogBookEntryInForSerializer entryInForSerializer = new LogBookEntryInForSerializer()
            {
                Id = entryIn.Id,
                DeletedDocumentIds = entryIn.DeletedDocumentIds,
                Priority = entryIn.Priority,
                ShortText = entryIn.ShortText,
                StateId = entryIn.StateId,
                Text = entryIn.Text,
                TypeId = entryIn.TypeId
            };

            // Null is kept rather than turned into an empty list, so "no document list" and "empty
            // list" stay distinct on the wire.
            if (entryIn.NewOrChangedDocuments == null)
                entryInForSerializer.NewOrChangedDocuments = null;
            else
                entryInForSerializer.NewOrChangedDocuments = entryIn.NewOrChangedDocuments.Select(DocumentInForSerializer.FromDocumentIn).ToList();

            return entryInForSerializer;
        }
    }
}
