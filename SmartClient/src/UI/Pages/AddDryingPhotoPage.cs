/*
 * Photo page whose saved document becomes the shown kiln's current drying document.
 */
using System;
using Plugin.Media.Abstractions;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;

namespace SmartClient.UI.Pages
{
    public class AddDryingPhotoPage : AddPhotoPage
    {
        public AddDryingPhotoPage(Kiln kilnToShow, MediaFile mediaFile, Guid newDocumentId) : base(kilnToShow, mediaFile, newDocumentId)
        {
        }

        /// <summary>
        /// Stores the given document under the Id of the kiln this page shows, through the document
        /// manager.
        /// </summary>
        protected override void SaveDocument(DocumentIn documentIn)
        {
            ManagerFactory.Instance.DocumentManager.SetCurrentDryingDocument(KilnToShow.Id, documentIn);
        }
    }
}
