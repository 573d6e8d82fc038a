/*
 * Carries one open log book entry as the app receives it: plain fields, the localized priority,
 * state and type objects, the entry's documents and the flags that decide what the user may
 * change.
 */
using System;
using System.Collections.Generic;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// An open log book entry as the server gives it.
    /// </summary>
    public class LogBookEntryOut
    {
        #region Public Properties

        public string ChangedByUser { get; set; }

        /// <summary>
        /// Nullable, so an entry can come without a change date.
        /// </summary>
        public DateTime? ChangedDate { get; set; }

        /// <summary>
        /// Built by LogBookEntryDocumentOut.FromDocumentIn, which carries no content.
        /// </summary>
        public List<LogBookEntryDocumentOut> Documents { get; set; }

        public LogBookEntyEnabledStates EnabledStates { get; set; }

        public Guid Id { get; set; }

        public int Number { get; set; }

        public LogBookPriority Priority { get; set; }

        /// <summary>
        /// Kept apart from Priority.
        /// </summary>
        public int PriorityColor { get; set; }

        public string ShortText { get; set; }

        public LogBookState State { get; set; }

        public string Text { get; set; }

        public LogBookType Type { get; set; }

        #endregion
    }
}
