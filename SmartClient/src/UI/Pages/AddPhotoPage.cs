/*
 * Lets the user name and annotate a photo that has already been captured as a MediaFile, then
 * reads its bytes into a DocumentIn and hands that to the subclass's SaveDocument. The constructor
 * builds the controls and sets tryShowSelectedKiln as the cyclic refresh activity, and onAppearing
 * requests it through ExecuteCyclicRefreshActivity. That refresh clears the name entry while
 * showInProgress is set. Any edit of either field inserts the OK toolbar item once and sets
 * changeMade, which blocks the hardware back button. OK passes saveDocument to a progress dialog,
 * which alerts with the exception message on failure and navigates back only on success.
 */
using System;
using System.IO;
using Plugin.Media.Abstractions;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
    /// <summary>
    /// Subclasses implement only SaveDocument; KilnToShow and NewDocumentId are protected so that
    /// implementation can use them.
    /// </summary>
    public abstract class AddPhotoPage : PageBase
    {
        #region Fields

        protected readonly Kiln KilnToShow;
        private readonly MediaFile mediaFile;
        /// <summary>
        /// Id written into every DocumentIn this page builds; it is fixed per page instance, so
        /// repeated OK presses save under the same id.
        /// </summary>
        protected readonly Guid NewDocumentId;

        private ToolbarItem cancelToolbarItem;

        /// <summary>
        /// Set when the OK item is first inserted and cleared only after SaveDocument returns
        /// without throwing; while true, OnBackButtonPressed returns true and consumes the press.
        /// </summary>
        private bool changeMade = false;
        private Entry nameEntry;
        private Label nameLabel;
        private Editor noteEditor;
        private Label noteLabel;
        private ToolbarItem okToolbarItem;
        /// <summary>
        /// True while showSelectedKiln resets the name entry, so the TextChanged raised by that
        /// reset is not counted as a user edit.
        /// </summary>
        private bool showInProgress = false;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The base call marks the page modal, which matches the PopModalAsync used by the cancel
        /// handler.
        /// </summary>
        public AddPhotoPage(Kiln kilnToShow, MediaFile mediaFile, Guid newDocumentId)
            : base(isModalPage: true)
        {
            KilnToShow = kilnToShow;
            this.mediaFile = mediaFile;
            NewDocumentId = newDocumentId;

            createControls();

            // Set after createControls because showSelectedKiln uses nameEntry.
            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion Constructors

        #region Properties

        public override bool AlignToolbarItems { get { return true; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Runs inside the progress dialog's work via saveDocument; an exception thrown here
        /// reaches the dialog's error callback and its Message is shown in an alert.
        /// </summary>
        protected abstract void SaveDocument(DocumentIn documentIn);

        /// <summary>
        /// Passes saveDocument to ShowProgressDialog with the sending text, an error callback that
        /// shows the exception message in an OK-only alert, and a completion callback that
        /// navigates back only when wasSuccessful is true.
        /// </summary>
        private void changeSetting()
        {
            MainController.Instance
                .PlattformManager
                .ShowProgressDialog(GetLangText(LanguageItems.AddPhotoScreen.SendingPhoto) + "...",
                              saveDocument,
                              null,
                              ex => MBAlertDialog.ShowOkOnly(this,
                                          GetLangText(LanguageItems.AddPhotoScreen.FailedToSendPhoto),
                                          ex.Message,
                                          null),
                              wasSuccessful => navigateBackIfSuccessful(wasSuccessful));
        }

        private void createControls()
        {
            var stackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            nameLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            nameEntry = new Entry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry)),
                Keyboard = Keyboard.Text
            };
            // Entry and editor share the same two handlers, so editing or completing either field
            // enables OK.
            nameEntry.TextChanged += onNameOrNoteTextChanged;
            nameEntry.Completed += onNameOrNoteCompleted;
            noteLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            noteEditor = new Editor
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry)),
                Keyboard = Keyboard.Text,
                HeightRequest = 100
            };
            noteEditor.TextChanged += onNameOrNoteTextChanged;
            noteEditor.Completed += onNameOrNoteCompleted;

            stackLayout.Children.Add(nameLabel);
            stackLayout.Children.Add(nameEntry);
            stackLayout.Children.Add(noteLabel);
            stackLayout.Children.Add(noteEditor);
            RootStackLayout.Children.Add(stackLayout);

            // Created but not added here; showOkToolbarItem inserts it on the first edit.
            okToolbarItem = new ToolbarItem
            {
                Text = GetLangText(LanguageItems.Global.Ok),
                Order = ToolbarItemOrder.Secondary
            };
            okToolbarItem.Clicked += onOkToolbarItemClicked;

            cancelToolbarItem = new ExtendedToolbarItem
            {
                Text = GetLangText(LanguageItems.Global.Cancel),
                Order = ToolbarItemOrder.Secondary,
                ShowLeftOnToolbar = true
            };
            cancelToolbarItem.Clicked += onCancelToolbarItemClicked;
            // Index 0 puts cancel at the front; a later OK insert at index 0 lands ahead of it.
            ToolbarItems.Insert(0, cancelToolbarItem);
        }

        private void hideKeyboard()
        {
            // Only nameEntry is unfocused, even if the note editor holds focus.
            nameEntry.Unfocus();
        }

        private void navigateBackIfSuccessful(bool wasSuccessful)
        {
            if (wasSuccessful)
                NavigateBack();
        }

        private void onAppearing()
        {
            // Labels get their texts only on first appearance; every appearance asks for a refresh
            // with the true argument.
            if (FirstAppearance) setLanguageTexts();
            ExecuteCyclicRefreshActivity(true);
        }

        private void saveDocument()
        {
            // A blank or whitespace-only name throws before the photo stream is opened, and this
            // message becomes the error alert's text.
            if (String.IsNullOrWhiteSpace(nameEntry.Text))
                throw new Exception("Name must not be empty.");

            byte[] fileBytes;
            // The length is cast to int, so the read assumes a photo smaller than 2 GB.
            using (Stream stream = mediaFile.GetStream())
                fileBytes = new BinaryReader(stream).ReadBytes((int) stream.Length);
            var documentIn =
                new DocumentIn
                {
                    Content = fileBytes,
                    Id = NewDocumentId,
                    Name = nameEntry.Text,
                    Note = noteEditor.Text,
                    OriginalFileName = mediaFile.Path
                };

            // The abstract save runs before changeMade is cleared, so if it throws, the flag stays
            // set and back stays blocked.
            SaveDocument(documentIn);
            changeMade = false;
        }

        private void setLanguageTexts()
        {
            SetLanguageText(nameLabel, LanguageItems.Global.Name, ModifyColonType.Colon);
            SetLanguageText(noteLabel, LanguageItems.Global.Note, ModifyColonType.Colon);
        }

        private void showOkToolbarItem()
        {
            // Contains keeps repeated TextChanged and Completed events from inserting OK twice;
            // showInProgress keeps the programmatic reset from counting as an edit.
            if (!showInProgress && !ToolbarItems.Contains(okToolbarItem))
            {
                ToolbarItems.Insert(0, okToolbarItem);
                changeMade = true;
            }
        }

        private void showSelectedKiln()
        {
            // RunOnUIThread returns only after the reset has run, so the finally block clears
            // this flag after the events it raised.
            showInProgress = true;
            try
            {
                // RunOnUIThread gets the reset, the focus move and ShowRootControl; the name is
                // cleared on every refresh, not only the first.
                ScreenHelper.RunOnUIThread(() =>
                {
                    nameEntry.Text = string.Empty;
                    nameEntry.Focus();
                    ShowRootControl();
                });
            }
            finally
            {
                showInProgress = false;
            }
        }

        private void tryShowSelectedKiln()
        {
            // Wraps showSelectedKiln with the refresh-failed text and a callback that requests
            // another refresh with true; this page also passes suspendIsPermanent: true.
            ScreenHelper.TryRefresh(this,
                                     showSelectedKiln,
                                     GetLangText(LanguageItems.Global.RefreshFailed),
                                     () => ExecuteCyclicRefreshActivity(true),
                                     suspendIsPermanent: true);
        }

        #region Overrides of PageBase

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.AddPhoto);
        }

        #region Overrides of Page

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        #region Overrides of Page

        /// <summary>
        /// Returning true while changeMade is set consumes the back press instead of leaving the
        /// page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (changeMade)
                return true;
            return base.OnBackButtonPressed();
        }

        #endregion Overrides of Page

        #endregion Overrides of Page

        #endregion Overrides of PageBase

        #region Events receivers

        private void onCancelToolbarItemClicked(object sender, EventArgs e)
        {
            hideKeyboard();
            // Cancel pops the modal without saving and without checking changeMade.
            Navigation.PopModalAsync();
        }

        private void onNameOrNoteCompleted(object sender, EventArgs e)
        {
            showOkToolbarItem();
        }

        private void onNameOrNoteTextChanged(object sender, TextChangedEventArgs e)
        {
            showOkToolbarItem();
        }

        private void onOkToolbarItemClicked(object sender, EventArgs e)
        {
            hideKeyboard();
            changeSetting();
        }

        #endregion Events receivers

        #endregion Methods
    }
}
