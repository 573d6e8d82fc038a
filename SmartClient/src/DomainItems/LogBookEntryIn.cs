using System;
using System.Collections.Generic;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// A log book entry as the app sends it: its fields, the ids of removed documents and the new
    /// or changed documents with their content.
    /// </summary>
    public class LogBookEntryIn
    {
        #region Public Properties

        public List<Guid> DeletedDocumentIds { get; set; }

        public Guid Id { get; set; }

        public List<DocumentIn> NewOrChangedDocuments { get; set; }

        public EnumLogBookPriority Priority { get; set; }

        public string ShortText { get; set; }

        public Guid StateId { get; set; }

        public string Text { get; set; }

        public Guid TypeId { get; set; }

        #endregion
    }
}
