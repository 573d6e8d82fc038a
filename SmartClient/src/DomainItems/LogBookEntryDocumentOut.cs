using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Outgoing document tied to a log book entry by LogBookEntryId.
    /// </summary>
    public class LogBookEntryDocumentOut : DocumentOutBase
    {
        #region Public Properties

        public Guid LogBookEntryId { get; set; }

        #endregion

        #region Public Methods

        public LogBookEntryDocumentOut Clone()
        {
            return (LogBookEntryDocumentOut)MemberwiseClone();
        }

        /// <summary>
        /// Null input gives null. The content is not carried over.
        /// </summary>
        public static LogBookEntryDocumentOut FromDocumentIn(DocumentIn documentIn, Guid logBookEntryId)
        {
            if (documentIn == null)
                return null;
            return new LogBookEntryDocumentOut
            {
                Id = documentIn.Id,
                LogBookEntryId = logBookEntryId,
                Name = documentIn.Name,
                Note = documentIn.Note,
                OriginalFileName = documentIn.OriginalFileName
            };
        }

        #endregion
    }
}
