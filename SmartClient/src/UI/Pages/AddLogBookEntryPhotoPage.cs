/*
 * Stores a photo document from the AddPhotoPage base into the in-memory state of a log book entry.
 * The constructor receives the document list and the content dictionary owned by the calling entry
 * page, so SaveDocument writes straight into them. The entry page later reads both back when it
 * saves. After each save, onChangeMade runs on the UI thread so the caller can show its OK button.
 */
using Plugin.Media.Abstractions;
using SmartClient.DomainItems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.UI.Pages
{
    public class AddLogBookEntryPhotoPage : AddPhotoPage
    {
        private readonly SmartClient.DomainItems.LogBookEntryIn logBookEntryToShow;

        private readonly List<LogBookEntryDocumentOut> documents;

        private readonly Dictionary<Guid, byte[]> newOrChangedContentByDocumentId;

        private readonly Action onChangeMade;

        public AddLogBookEntryPhotoPage(Kiln kilnToShow, LogBookEntryIn logBookEntryToShow, MediaFile mediaFile, Guid newDocumentId,
            List<LogBookEntryDocumentOut> documents, Dictionary<Guid, byte[]> newOrChangedContentByDocumentId, Action onChangeMade) : base(kilnToShow, mediaFile, newDocumentId)
        {
            this.documents = documents;
            this.newOrChangedContentByDocumentId = newOrChangedContentByDocumentId;
            this.logBookEntryToShow = logBookEntryToShow;
            this.onChangeMade = onChangeMade;
        }

        protected override void SaveDocument(DocumentIn documentIn)
        {
            // A document with the same id is updated in place; otherwise a new one is appended to
            // the shared list.
            LogBookEntryDocumentOut logBookEntryDocumentToUpdate = documents.FirstOrDefault(d => d.Id.Equals(documentIn.Id));
            if (logBookEntryDocumentToUpdate == null)
            {
                logBookEntryDocumentToUpdate = new LogBookEntryDocumentOut();
                documents.Add(logBookEntryDocumentToUpdate);
            }

            logBookEntryDocumentToUpdate.LogBookEntryId = logBookEntryToShow.Id;
            logBookEntryDocumentToUpdate.Id = NewDocumentId;
            logBookEntryDocumentToUpdate.Name = documentIn.Name;
            logBookEntryDocumentToUpdate.Note = documentIn.Note;
            logBookEntryDocumentToUpdate.OriginalFileName = documentIn.OriginalFileName;

            // Dictionary.Add throws when the key is already present, so any content stored under
            // the document's id is dropped first.
            newOrChangedContentByDocumentId.Remove(logBookEntryDocumentToUpdate.Id);
            newOrChangedContentByDocumentId.Add(documentIn.Id, documentIn.Content);

            ScreenHelper.RunOnUIThread(onChangeMade);
        }
    }
}
