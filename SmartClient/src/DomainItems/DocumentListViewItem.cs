/*
 * Holds one document row for a list, with a shortened form of the note so long notes do not fill
 * the row.
 */
using System;
using JetBrains.Annotations;

namespace SmartClient.DomainItems
{
    public class DocumentListViewItem
    {
        #region Public Properties

        [UsedImplicitly]
        public System.Guid DocumentId { get; set; }
        [UsedImplicitly]
        public string Note { get; set; }
        [UsedImplicitly]
        public string Text { get; set; }

        #endregion

        #region Public Constructors

        public DocumentListViewItem(System.Guid documentId, string text, string note)
        {
            DocumentId = documentId;
            Text = text;
            // A null note becomes the empty string, so bindings always get text.
            if (note == null)
            {
                Note = string.Empty;
            }
            else
            {
                // The note is first cut to 150 characters; more than three lines are then cut to
                // the first three with "..." added, for example "a", "b", "c", "d" on separate
                // lines gives "a", "b", "c..." on three lines.
                if (note.Length > 150)
                {
                    note = note.Substring(0, 150);
                }
                // Only Environment.NewLine separates lines here, so other line break forms count
                // as one line.
                string[] split = note.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                if (split.Length > 3)
                {
                    Note = split[0] + Environment.NewLine + split[1] + Environment.NewLine + split[2] + "..." ;
                }
                else
                {
                    Note = note;
                }
            }
        }

        #endregion
    }
}
