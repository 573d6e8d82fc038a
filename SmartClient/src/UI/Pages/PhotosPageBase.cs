/*
 * Shows the photo documents that belong to one kiln, and optionally to one log book entry, and
 * lets the user view them or add new ones from the camera or the gallery. Subclasses supply the
 * document list, the raw bytes of a document, and the handling of a newly taken or picked photo.
 * The base class's cyclic refresh calls tryShowSelectedKiln on every appearance, and that fills
 * the list with only the image documents. Selecting a row loads its bytes inside a progress dialog
 * and opens the photo view. When the page is modal it also gets Cancel and OK toolbar items, and
 * subclasses decide when OK appears.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.ItemTemplates;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
    public abstract class PhotosPageBase<TDocumentOut> : PageBase where TDocumentOut : DocumentOutBase
    {
        #region private fields

        /// <summary>
        /// Decides whether the Cancel and OK toolbar items are created, so okToolbarItem and
        /// cancelToolbarItem stay null on non-modal pages.
        /// </summary>
        private readonly bool isModalPage;

        private ToolbarItem cancelToolbarItem;
        private ListView documentsListView;
        private Label noDocumentsLabel;
        private ToolbarItem okToolbarItem;
        private Button pickPhotoButton;
        /// <summary>
        /// Set while showSelectedKiln loads the documents, so ShowOkToolbarItem does not add OK
        /// during that load.
        /// </summary>
        private bool showInProgress;
        private Button takePhotoButton;

        #endregion private fields

        #region protected fields

        protected readonly Kiln KilnToShow;
        protected readonly LogBookEntryIn LogBookEntryToShow;

        #endregion protected fields

        #region public constructors

        /// <summary>
        /// The fields must be assigned before createControls runs, because it reads KilnToShow.Name
        /// and LogBookEntryToShow.
        /// </summary>
        public PhotosPageBase(Kiln kilnToShow, LogBookEntryIn logBookEntryToShow, bool isModalPage)
            : base(isModalPage)
        {
            KilnToShow = kilnToShow;
            LogBookEntryToShow = logBookEntryToShow;
            this.isModalPage = isModalPage;

            createControls();

            // Hooks the list refresh into the base class's cyclic refresh mechanism, which
            // onAppearing triggers.
            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion public constructors

        #region protected methods

        protected abstract List<byte> GetDocumentContent(Guid documentId);

        protected abstract List<TDocumentOut> GetDocuments();

        /// <summary>
        /// Subclasses return false to keep the modal page open after OK is pressed.
        /// </summary>
        protected virtual bool OnOkClicked()
        {
            return true;
        }

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.Photos);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            onAppearing();
        }

        /// <summary>
        /// Inserting at index 0 places OK before the Cancel item that was inserted earlier, and the
        /// Contains check keeps repeated calls from adding OK twice.
        /// </summary>
        protected void ShowOkToolbarItem()
        {
            if (isModalPage && !showInProgress && !ToolbarItems.Contains(okToolbarItem))
            {
                ToolbarItems.Insert(0, okToolbarItem);
            }
        }

        /// <summary>
        /// Receives the media file as the media plugin returned it, so an implementation may get
        /// null when the user backs out of the camera or gallery.
        /// </summary>
        protected abstract void ShowAddPhoto(MediaFile mediaFile);

        #endregion protected methods

        #region private methods

        /// <summary>
        /// Controls are added top-down to RootStackLayout: kiln name, optional entry text, the two
        /// photo buttons, then the list. noDocumentsLabel is only created here, and
        /// ScreenHelper.ShowOrHideNoDocuments decides later whether it is shown in place of the
        /// list.
        /// </summary>
        private void createControls()
        {
            RootStackLayout.Children.Add(new Label() { Text = KilnToShow.Name });

            // A blank ShortText adds no second label.
            if (LogBookEntryToShow != null && !string.IsNullOrWhiteSpace(LogBookEntryToShow.ShortText))
            {
                RootStackLayout.Children.Add(new Label() { Text = LogBookEntryToShow.ShortText, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });
            }

            takePhotoButton = new Button();
            takePhotoButton.Clicked += onTakePhotoButtonClicked;
            pickPhotoButton = new Button();
            pickPhotoButton.Clicked += onPickPhotoButtonClicked;

            RootStackLayout.Children.Add(takePhotoButton);
            RootStackLayout.Children.Add(pickPhotoButton);

            noDocumentsLabel = new Label()
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };

            documentsListView = new ListView();
            documentsListView.ItemsSource = new List<DocumentListViewItem>();
            documentsListView.HasUnevenRows = true;
            documentsListView.ItemTemplate = new DataTemplate(typeof(DocumentListViewItemTemplate));
            documentsListView.ItemSelected += onDocumentsListViewItemSelected;

            RootStackLayout.Children.Add(documentsListView);

            if (isModalPage)
            {
                okToolbarItem = new ToolbarItem()
                {
                    Text = GetLangText(LanguageItems.Global.Ok),
                    Order = ToolbarItemOrder.Primary
                };
                okToolbarItem.Clicked += onOkToolbarItemClicked;

                cancelToolbarItem = new ExtendedToolbarItem()
                {
                    Text = GetLangText(LanguageItems.Global.Cancel),
                    Order = ToolbarItemOrder.Primary,
                    ShowLeftOnToolbar = true
                };
                cancelToolbarItem.Clicked += onCancelToolbarItemClicked;

                ToolbarItems.Insert(0, cancelToolbarItem);
            }
        }

        private bool isPhoto(TDocumentOut document)
        {
            // Compares the extension without regard to case, so "KILN.JPG" and "a.png" count as
            // photos while "a.jpeg" and a null name do not.
            return document != null
                && !String.IsNullOrWhiteSpace(document.OriginalFileName)
                && (document.OriginalFileName.ToUpperInvariant().EndsWith(".jpg".ToUpperInvariant()) || document.OriginalFileName.ToUpperInvariant().EndsWith(".png".ToUpperInvariant()));
        }

        private void onAppearing()
        {
            // Language texts are set only once, while the list is refreshed on every appearance.
            if (FirstAppearance)
            {
                setLanguageTexts();
            }

            ExecuteCyclicRefreshActivity(true);
        }

        private void setLanguageTexts()
        {
            SetLanguageText(takePhotoButton, LanguageItems.PhotosPage.TakePhoto);
            SetLanguageText(pickPhotoButton, LanguageItems.PhotosPage.PickPhoto);
            noDocumentsLabel.Text = GetLangText(LanguageItems.PhotosPage.NoPhotos);
        }

        private void showPhoto(Guid documentId, string documentName)
        {
            string progressMessage = GetLangText(LanguageItems.ActivityTitles.ShowPhoto);

            // Example: a title of "Show photo" becomes "Show photo...", and a title already ending
            // in "..." is left as it is.
            if (!progressMessage.EndsWith("..."))
            {
                progressMessage += "...";
            }

            ImageSource imageSource = null;

            MainController.Instance.PlattformManager.ShowProgressDialog(progressMessage, () =>
            {
                var content = GetDocumentContent(documentId);
                // The bytes are captured once, and each time the image source is read it gets a
                // fresh MemoryStream over them.
                imageSource = ImageSource.FromStream(() => new MemoryStream(content.ToArray()));
            }, null, ex =>
            {
                MBAlertDialog.ShowOkOnly(this, Title, ex.Message);
            }, wasSuccessfull =>
            {
                // The photo page opens only when loading succeeded; on failure the error callback
                // has already shown the exception message.
                if (wasSuccessfull)
                    MainController.Instance.ShowShowPhoto(this, KilnToShow, documentName, imageSource);
            });
        }

        private void showSelectedKiln()
        {
            List<DocumentListViewItem> itemSource;

            showInProgress = true;

            try
            {
                var documentOutBaseList = GetDocuments();

                // Non-image documents are filtered out and the rest are sorted by name before they
                // become list rows.
                itemSource = documentOutBaseList.Where(isPhoto).OrderBy(info => info.Name)
                   .Select(info => new DocumentListViewItem(info.Id, info.Name, info.Note)).ToList();

                // The documents are loaded off the UI thread, so the ListView and the empty-state
                // label are updated through RunOnUIThread.
                ScreenHelper.RunOnUIThread(() =>
                {
                    documentsListView.ItemsSource = itemSource;
                    ScreenHelper.ShowOrHideNoDocuments(RootStackLayout, documentsListView, noDocumentsLabel, itemSource.Any());
                    ShowRootControl();
                });
            }
            finally
            {
                showInProgress = false;
            }
        }

        /// <summary>
        /// Runs as async void from the button handlers, so every failure must end in the catch
        /// block, which shows the message and logs it. Neither handler can observe an exception.
        /// </summary>
        private async void takeOrPickPhoto(bool takePhoto)
        {
            try
            {
                MediaFile mediaFile = null;
                string photoName;

                if (takePhoto)
                    photoName = takePhotoButton.Text;
                else
                    photoName = pickPhotoButton.Text;

                // The button text plus "..." is stored in photoName.
                if (!photoName.EndsWith("..."))
                    photoName += "...";

                if (!await CrossMedia.Current.Initialize())
                {
                    throw new Exception("Camera initialization failed.");
                }

                // Taking a photo needs both an available camera and take support, while picking
                // checks only pick support.
                if (takePhoto)
                {
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        throw new Exception("No camera available.");
                    }
                }
                else
                {
                    // Picking from the gallery needs no camera.
                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        throw new Exception("No camera available.");
                    }
                }

                string photoCancel = LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel);

                string fullText = LanguageProvider.Instance.GetText(LanguageItems.PhotosPage.MaximumQuality);
                string largeText = LanguageProvider.Instance.GetText(LanguageItems.PhotosPage.LargeQuality);
                string mediumText = LanguageProvider.Instance.GetText(LanguageItems.PhotosPage.MediumQuality);
                string smallText = LanguageProvider.Instance.GetText(LanguageItems.PhotosPage.SmallQuality);

                List<string> buttons = new List<string> { fullText, largeText, mediumText, smallText };

                string title = LanguageProvider.Instance.GetText(LanguageItems.PhotosPage.ChoosePhotoSize);

                string text = await ScreenHelper.DisplayActionSheet(this, title, photoCancel, buttons.ToArray());

                PhotoSize photoSize;

                // The chosen action sheet text is matched back to a PhotoSize. For example,
                // choosing the medium quality text yields PhotoSize.Medium. Cancel, or any text
                // that matches none of the four, returns without adding a photo.
                if (text.Equals(fullText))
                {
                    photoSize = PhotoSize.Full;
                }
                else if (text.Equals(largeText))
                {
                    photoSize = PhotoSize.Large;
                }
                else if (text.Equals(mediumText))
                {
                    photoSize = PhotoSize.Medium;
                }
                else if (text.Equals(smallText))
                {
                    photoSize = PhotoSize.Small;
                }
                else
                {
                    return;
                }

                // Both option objects are built, but only the one that matches takePhoto is used.
                // Only a camera shot is saved to the album.
                var storeOptions = new StoreCameraMediaOptions()
                {
                    SaveToAlbum = true,
                    SaveMetaData = true,
                    PhotoSize = photoSize
                };

                var pickOptions = new PickMediaOptions()
                {
                    SaveMetaData = true,
                    PhotoSize = photoSize
                };

                if (takePhoto)
                {
                    mediaFile = await CrossMedia.Current.TakePhotoAsync(storeOptions);
                }
                else
                {
                    mediaFile = await CrossMedia.Current.PickPhotoAsync(pickOptions);
                }

                ShowAddPhoto(mediaFile);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                MBAlertDialog.ShowOkOnlyAsync(this, "Camera", message, null);
                SettingsManager.Instance.LogNow(LogEntryType.Error, message, ex);
            }
        }

        private void tryShowSelectedKiln()
        {
            // Runs showSelectedKiln through ScreenHelper.TryRefresh, together with the
            // refresh-failed text and a callback that starts the cyclic refresh again.
            ScreenHelper.TryRefresh(this, showSelectedKiln, GetLangText(LanguageItems.Global.RefreshFailed), () =>
            {
                ExecuteCyclicRefreshActivity(true);
            }, true);
        }

        #endregion private methods

        #region event handlers

        private void onCancelToolbarItemClicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        private void onDocumentsListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as DocumentListViewItem;

            if (item != null)
            {
                // Clearing the selection lets the same row be tapped again. The ItemSelected event
                // that this raises carries a null item, which the check above ignores.
                documentsListView.SelectedItem = null;

                showPhoto(item.DocumentId, item.Text);
            }
        }

        private void onOkToolbarItemClicked(object sender, EventArgs e)
        {
            // The page stays open when the subclass's OnOkClicked returns false.
            if (OnOkClicked())
                NavigateBack();
        }

        private void onPickPhotoButtonClicked(object sender, EventArgs e)
        {
            takeOrPickPhoto(false);
        }

        private void onTakePhotoButtonClicked(object sender, EventArgs e)
        {
            takeOrPickPhoto(true);
        }

        #endregion event handlers
    }
}
