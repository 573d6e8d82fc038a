/*
 * Feeds the photos base page with the current drying documents of the given kiln and loads each
 * document's content by id. For a captured media file it opens the add-drying-photo page; a null
 * file is ignored.
 */
using System;
using System.Collections.Generic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using Plugin.Media.Abstractions;

namespace SmartClient.UI.Pages
{
   public class DryingPhotosPage : PhotosPageBase<DryingDocumentOut>
   {
      public DryingPhotosPage(Kiln kilnToShow, bool isModalPage)
         : base(kilnToShow, null, isModalPage)
      {
      }

      protected override List<byte> GetDocumentContent(Guid documentId)
      {
         return ManagerFactory.Instance.DocumentManager.GetDocumentContent(documentId);
      }

      protected override List<DryingDocumentOut> GetDocuments()
      {
         return ManagerFactory.Instance.DocumentManager.GetCurrentDryingDocuments(KilnToShow.Id);
      }

      protected override void ShowAddPhoto(MediaFile mediaFile)
      {
         if (mediaFile != null)
            MainController.Instance.ShowAddDryingPhoto(this, KilnToShow, mediaFile);
      }
   }
}
