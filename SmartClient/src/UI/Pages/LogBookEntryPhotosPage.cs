/*
 * Lets the user edit a log book entry's photo documents on working copies rather than on the
 * caller's collections. The constructor clones the caller's document list and copies the content
 * dictionary into temporary fields. Those temporaries are what the page displays, what content
 * lookups read first, and what the add-photo flow receives. The caller's list and dictionary
 * change only in OnOkClicked, which copies the temporaries back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Media.Abstractions;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;

namespace SmartClient.UI.Pages
{
    public class LogBookEntryPhotosPage : PhotosPageBase<LogBookEntryDocumentOut>
    {
        #region Private Fields

        /// <summary>
        /// Caller-owned list; it is refilled in place on OK, so the caller's own reference sees the
        /// result.
        /// </summary>
        private readonly List<LogBookEntryDocumentOut> documents;
        /// <summary>
        /// Working copy that the page shows and that the add-photo flow edits.
        /// </summary>
        private readonly List<LogBookEntryDocumentOut> documentsTemp;
        /// <summary>
        /// Caller-owned content bytes of new or changed documents, keyed by document id.
        /// </summary>
        private readonly Dictionary<Guid, byte[]> newOrChangedContentByDocumentId;
        private readonly Dictionary<Guid, byte[]> newOrChangedContentByDocumentIdTemp;
        /// <summary>
        /// Caller callback, invoked after each added photo.
        /// </summary>
        private readonly Action onChangeMade;

        #endregion

        #region Public Constructors

        public LogBookEntryPhotosPage(Kiln kilnToShow, LogBookEntryIn logBookEntryToShow,
            bool isModalPage, List<LogBookEntryDocumentOut> documents, Dictionary<Guid, byte[]> newOrChangedContentByDocumentId,
            Action onChangeMade) : base(kilnToShow, logBookEntryToShow, isModalPage)
        {
            this.documents = documents;
            this.newOrChangedContentByDocumentId = newOrChangedContentByDocumentId;
            this.onChangeMade = onChangeMade;
            // Cloning each document keeps edits made through the page off the caller's objects
            // until OK.
            documentsTemp = documents.Select(d => d.Clone()).ToList();
            newOrChangedContentByDocumentIdTemp = new Dictionary<Guid, byte[]>();
            // Entries are copied one by one, but each byte array is a shared reference and is not
            // duplicated.
            foreach (Guid currentKey in newOrChangedContentByDocumentId.Keys)
            {
                newOrChangedContentByDocumentIdTemp.Add(currentKey, 
                    newOrChangedContentByDocumentId[currentKey]);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Completion callback for the add-photo flow: it reveals the OK toolbar item so the edit
        /// can be committed, then notifies the caller.
        /// </summary>
        private void onPhotoAdded()
        {
            ShowOkToolbarItem();
            onChangeMade();
        }

        #endregion

        #region Protected Methods

        protected override List<byte> GetDocumentContent(Guid documentId)
        {
            // A key that is present but maps to null returns null and does not fall through to the
            // DocumentManager; only ids missing from the map are loaded from there.
            if (newOrChangedContentByDocumentIdTemp.TryGetValue(documentId, out byte[] content))
            {
                if (content != null)
                {
                    return content.ToList();
                }
                return null;
            }
            return ManagerFactory.Instance.DocumentManager.GetDocumentContent(documentId);
        }

        protected override List<LogBookEntryDocumentOut> GetDocuments()
        {
            return documentsTemp;
        }

        protected override bool OnOkClicked()
        {
            // The list is cleared and refilled because the field is readonly and the caller holds
            // the same instance; cloning again keeps later page edits out of it.
            documents.Clear();
            foreach (LogBookEntryDocumentOut current in documentsTemp)
            {
                documents.Add(current.Clone());
            }
            newOrChangedContentByDocumentId.Clear();
            foreach (Guid currentKey in newOrChangedContentByDocumentIdTemp.Keys)
            {
                newOrChangedContentByDocumentId.Add(currentKey, 
                    newOrChangedContentByDocumentIdTemp[currentKey]);
            }
            return base.OnOkClicked();
        }

        protected override void ShowAddPhoto(MediaFile mediaFile)
        {
            // Without a media file nothing is opened.
            if (mediaFile != null)
            {
                MainController.Instance.ShowAddLogBookEntryPhoto(this, KilnToShow, LogBookEntryToShow, 
                    mediaFile, documentsTemp, newOrChangedContentByDocumentIdTemp, onPhotoAdded);
            }
        }

        #endregion
    }
}
