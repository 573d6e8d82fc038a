/*
 * Edits a new or an existing open log book entry of one kiln in a modal form and stores it through
 * the log book manager. On first appearance the cyclic refresh runs showLogBookEntry, which loads
 * or creates the entry and reads the priorities, types and type-state pairs. It then fills the
 * choosers and text fields on the UI thread. Any edit, chooser pick or photo change inserts the OK
 * toolbar item and sets changeMade. OK runs saveLogBookEntry under a progress dialog and navigates
 * back on success. Photo content lives in newOrChangedContentByDocumentId and the documents list,
 * which are handed to the photo pages and read back when saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.BusinessLogic;

namespace SmartClient.UI.Pages
{
    public class AddOrUpdateLogBookEntryPage : PageBase
    {
        private readonly Kiln kilnToShow;

        /// <summary>
        /// Null when a new entry is being added; otherwise the id of the open entry that
        /// showLogBookEntry loads for editing.
        /// </summary>
        private readonly Guid? logBookEntryIdForUpdate;

        /// <summary>
        /// The key is the id of the document, the value the content.
        /// </summary>
        private readonly Dictionary<Guid, byte[]> newOrChangedContentByDocumentId;

        ToolbarItem cancelToolbarItem;

        /// <summary>
        /// Set when the OK item first appears and cleared after a successful save; while true,
        /// OnBackButtonPressed swallows the hardware back button.
        /// </summary>
        bool changeMade;

        /// <summary>
        /// Working copy edited through the controls; it is only written to the manager in
        /// saveLogBookEntry.
        /// </summary>
        LogBookEntryIn logBookEntry;

        /// <summary>
        /// Document metadata of the entry, passed to the photo pages, which add or update items in
        /// this same list.
        /// </summary>
        List<LogBookEntryDocumentOut> documents;

        ToolbarItem okToolbarItem;

        Button photosButton;

        Chooser<LogBookPriority> priorityChooser;

        Label priorityLabel;

        Entry shortTextEntry;

        Label shortTextLabel;

        /// <summary>
        /// True while showLogBookEntry runs; during that time showOkToolbarItem does nothing.
        /// </summary>
        bool showInProgress;

        Chooser<LogBookState> stateChooser;

        Label stateLabel;

        Editor textEditor;

        Label textLabel;

        Chooser<LogBookType> typeChooser;

        Label typeLabel;

        /// <summary>
        /// All type-state pairs from the manager; fillStates narrows them to the selected type.
        /// </summary>
        List<LogBookTypeState> typeStates;

        public override bool AlignToolbarItems
        {
            get { return true; }
        }

        /// <summary>
        /// The cyclic refresh activity is the loader of the entry, so each
        /// ExecuteCyclicRefreshActivity call reloads the form from the manager.
        /// </summary>
        public AddOrUpdateLogBookEntryPage(Kiln kilnToShow, Guid? logBookEntryIdForUpdate = null) : base(true)
        {
            this.kilnToShow = kilnToShow;
            this.logBookEntryIdForUpdate = logBookEntryIdForUpdate;

            newOrChangedContentByDocumentId = new Dictionary<Guid, byte[]>();
            createControls();

            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        /// <summary>
        /// Failures, including the empty short text exception from saveLogBookEntry, appear as an
        /// alert with the exception message. The page only navigates back when saving succeeded.
        /// </summary>
        void changeSetting()
        {
            MainController.Instance.PlattformManager.ShowProgressDialog(GetLangText(LanguageItems.Global.Saving) + "...", saveLogBookEntry, null,
                ex => { MBAlertDialog.ShowOkOnly(this, GetLangText(LanguageItems.Global.SaveFailed), ex.Message); }, navigateBackIfSuccessful);
        }

        void createControls()
        {
            RootStackLayout.Children.Add(new Label { Text = kilnToShow.Name });

            var contentStackLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            priorityLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            // Priority and state picks only show the OK item, while a type pick also refills the
            // states.
            CreateChooser(LanguageItems.LogBookEntryPage.Priority, onChooserEntryChosen, out StackLayout priorityStackLayout, out priorityChooser);

            typeLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            CreateChooser(LanguageItems.LogBookEntryPage.Type, onTypeChooserEntryChosen, out StackLayout typeStackLayout, out typeChooser);

            stateLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            CreateChooser(LanguageItems.LogBookEntryPage.State, onChooserEntryChosen, out StackLayout stateStackLayout, out stateChooser);

            shortTextLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            shortTextEntry = new Entry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Text,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry))
            };
            shortTextEntry.TextChanged += onShortTextOrTextTextChanged;
            shortTextEntry.Completed += onShortTextOrTextCompleted;

            textLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)) };
            textEditor = new Editor
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Text,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry)),
                HeightRequest = 100
            };
            textEditor.TextChanged += onShortTextOrTextTextChanged;
            textEditor.Completed += onShortTextOrTextCompleted;

            photosButton = new Button { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, };
            photosButton.Clicked += onPhotosButtonClicked;

            contentStackLayout.Children.Add(priorityLabel);
            contentStackLayout.Children.Add(priorityStackLayout);
            contentStackLayout.Children.Add(typeLabel);
            contentStackLayout.Children.Add(typeStackLayout);
            contentStackLayout.Children.Add(stateLabel);
            contentStackLayout.Children.Add(stateStackLayout);
            contentStackLayout.Children.Add(shortTextLabel);
            contentStackLayout.Children.Add(shortTextEntry);
            contentStackLayout.Children.Add(textLabel);
            contentStackLayout.Children.Add(textEditor);
            contentStackLayout.Children.Add(photosButton);

            var scrollView = new ScrollView { Content = contentStackLayout };
            RootStackLayout.Children.Add(scrollView);

            okToolbarItem = new ToolbarItem { Text = GetLangText(LanguageItems.Global.Ok), Order = ToolbarItemOrder.Primary };
            okToolbarItem.Clicked += onOkToolbarItemClicked;
            cancelToolbarItem = new ExtendedToolbarItem { Text = GetLangText(LanguageItems.Global.Cancel), Order = ToolbarItemOrder.Primary, ShowLeftOnToolbar = true };
            cancelToolbarItem.Clicked += onCancelToolbarItemClicked;
            // Only Cancel is on the toolbar at first; OK is inserted at the front once something
            // changes.
            ToolbarItems.Insert(0, cancelToolbarItem);
        }

        /// <summary>
        /// Rebuilds the state chooser from the type-state pairs whose TypeId matches the selected
        /// type and selects the state whose id equals stateIdToSelect. For example, a type with two
        /// pairs yields two LogBookState entries.
        /// </summary>
        void fillStates(Guid stateIdToSelect)
        {
            Guid typeId = typeChooser.SelectedItem.ID;
            stateChooser.SetEntries(typeStates.Where(s => s.TypeId.Equals(typeId)).Select(state => new LogBookState(state.ID, state.Name, state.LanguageId)).ToList(),
                state => state.ID.Equals(stateIdToSelect));
        }

        /// <summary>
        /// Hide the softkeyboard, if present.
        /// </summary>
        void hideKeyboard()
        {
            shortTextEntry.Unfocus();
        }

        void navigateBackIfSuccessful(bool wasSuccessful)
        {
            if (wasSuccessful)
            {
                NavigateBack();
            }
        }

        /// <summary>
        /// Only the first appearance loads data. Returning from the photo page just shows the root
        /// control, so unsaved edits in the fields stay.
        /// </summary>
        void onAppearing()
        {
            if (FirstAppearance)
            {
                setLanguageTexts();
                ExecuteCyclicRefreshActivity(true);
            }
            else
            {
                ShowRootControl();
            }
        }

        /// <summary>
        /// Runs inside the progress dialog; throwing here aborts the save before anything reaches
        /// the manager.
        /// </summary>
        void saveLogBookEntry()
        {
            if (string.IsNullOrWhiteSpace(shortTextEntry.Text))
            {
                throw new Exception(GetLangText(LanguageItems.LogBookEntryPage.EmptyShortTextError));
            }

            setEntryProperties();
            // The document lists are rebuilt on each save, and no deleted ids are sent from this
            // page.
            logBookEntry.DeletedDocumentIds = new List<Guid>();
            logBookEntry.NewOrChangedDocuments = new List<DocumentIn>();

            // Content without a matching document in the list is skipped, so only documents that
            // have both metadata and content are sent.
            foreach (var pair in newOrChangedContentByDocumentId)
            {
                LogBookEntryDocumentOut logEntryDocumentToSave = documents.FirstOrDefault(d => d.Id.Equals(pair.Key));
                if (logEntryDocumentToSave != null)
                {
                    var documentIn = new DocumentIn
                    {
                        Id = pair.Key,
                        Content = pair.Value,
                        Name = logEntryDocumentToSave.Name,
                        Note = logEntryDocumentToSave.Note,
                        OriginalFileName = logEntryDocumentToSave.OriginalFileName
                    };
                    logBookEntry.NewOrChangedDocuments.Add(documentIn);
                }
            }
            ManagerFactory.Instance.LogBookManager.AddOrUpdateOpenLogBookEntry(kilnToShow.Id, logBookEntry);
            // Clearing the flag lets the back button work again after the save.
            changeMade = false;
        }

        /// <summary>
        /// If a chooser has no selected item, reading its value throws; onPhotosButtonClicked
        /// catches that case.
        /// </summary>
        void setEntryProperties()
        {
            logBookEntry.Priority = priorityChooser.SelectedItem.Priority;
            logBookEntry.TypeId = typeChooser.SelectedItem.ID;
            logBookEntry.StateId = stateChooser.SelectedItem.ID;
            logBookEntry.ShortText = shortTextEntry.Text;
            logBookEntry.Text = textEditor.Text;
        }

        void setLanguageTexts()
        {
            SetLanguageText(priorityLabel, LanguageItems.LogBookEntryPage.Priority, ModifyColonType.Colon);
            SetLanguageText(typeLabel, LanguageItems.LogBookEntryPage.Type, ModifyColonType.Colon);
            SetLanguageText(stateLabel, LanguageItems.LogBookEntryPage.State, ModifyColonType.Colon);
            SetLanguageText(shortTextLabel, LanguageItems.LogBookEntryPage.ShortText, ModifyColonType.Colon);
            SetLanguageText(textLabel, LanguageItems.LogBookEntryPage.Text, ModifyColonType.Colon);
            photosButton.Text = GetLangText(LanguageItems.KilnStatusScreen.ShowPhotos);
        }

        void showLogBookEntry()
        {
            showInProgress = true;
            try
            {
                LogBookEntyEnabledStates enabledStates;
                // A new entry starts with normal priority, Guid.Empty type and state ids, and an
                // empty document list.
                if (logBookEntryIdForUpdate == null)
                {
                    enabledStates = ManagerFactory.Instance.LogBookManager.GetEnabledStatesNewLogBookEntry(kilnToShow.Id);
                    // Prepare entry for adding.
                    logBookEntry = new LogBookEntryIn
                    {
                        Id = Guid.NewGuid(),
                        Priority = EnumLogBookPriority.Normal,
                        ShortText = string.Empty,
                        Text = string.Empty,
                        TypeId = Guid.Empty,
                        StateId = Guid.Empty
                    };
                    documents = new List<LogBookEntryDocumentOut>();
                }
                else
                {
                    LogBookEntryOut existingLogBookEntry = ManagerFactory.Instance.LogBookManager.GetOpenLogBookEntry(kilnToShow.Id, logBookEntryIdForUpdate.Value);
                    // An entry that the manager no longer returns as open cannot be edited; the
                    // exception goes to TryRefresh.
                    if (existingLogBookEntry == null)
                    {
                        throw new Exception("The logbook entry is no longer open.");
                    }
                    enabledStates = existingLogBookEntry.EnabledStates;

                    // Copy entry for updating, otherwise a opened logbook will change if the user don't click ok and goes back.
                    logBookEntry = new LogBookEntryIn
                    {
                        Id = existingLogBookEntry.Id,
                        Priority = existingLogBookEntry.Priority.Priority,
                        ShortText = existingLogBookEntry.ShortText,
                        Text = existingLogBookEntry.Text,
                        TypeId = existingLogBookEntry.Type.ID,
                        StateId = existingLogBookEntry.State.ID
                    };

                    documents = existingLogBookEntry.Documents;
                }

                // Both paths need the enabled states to decide which controls are editable.
                if (enabledStates == null)
                {
                    throw new Exception("The logbook enabled states have not been set by the server.");
                }

                // Documents are only supported from a minimum server version. For older servers
                // the document list can stay null and the photos button is hidden.
                bool serverHasLogBookDocuments = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(13, 5, 4, 5);
                if (serverHasLogBookDocuments && documents == null)
                {
                    documents = new List<LogBookEntryDocumentOut>();
                }

                List<LogBookPriority> priorities = ManagerFactory.Instance.LogBookManager.GetPriorities();
                List<LogBookType> types = ManagerFactory.Instance.LogBookManager.GetTypes();
                typeStates = ManagerFactory.Instance.LogBookManager.GetTypeStates();

                // All control updates are posted to the UI thread. Types are set before fillStates
                // because it reads the selected type.
                ScreenHelper.RunOnUIThread(() =>
                {
                    priorityChooser.SetEntries(priorities, priority => priority.Priority == logBookEntry.Priority);
                    typeChooser.SetEntries(types, type => type.ID.Equals(logBookEntry.TypeId));
                    fillStates(logBookEntry.StateId);

                    shortTextEntry.Text = logBookEntry.ShortText;
                    textEditor.Text = logBookEntry.Text;

                    priorityChooser.IsEnabled = enabledStates.PriorityEnabled;
                    typeChooser.IsEnabled = enabledStates.TypeEnabled;
                    stateChooser.IsEnabled = enabledStates.StateEnabled;
                    shortTextEntry.IsEnabled = enabledStates.ShortTextEnabled;
                    textEditor.IsEnabled = enabledStates.TextEnabled;

                    photosButton.IsVisible = serverHasLogBookDocuments;

                    ShowRootControl();
                });
            }
            finally
            {
                showInProgress = false;
            }
        }

        /// <summary>
        /// The Contains check inserts the OK item at most once, and inserting it also marks the
        /// page as changed.
        /// </summary>
        void showOkToolbarItem()
        {
            if (!showInProgress && !ToolbarItems.Contains(okToolbarItem))
            {
                ToolbarItems.Insert(0, okToolbarItem);
                changeMade = true;
            }
        }

        /// <summary>
        /// TryRefresh runs showLogBookEntry with the failure text, and its callback restarts the
        /// cyclic refresh.
        /// </summary>
        void tryShowSelectedKiln()
        {
            ScreenHelper.TryRefresh(this, showLogBookEntry, GetLangText(LanguageItems.Global.RefreshFailed), () =>
            {
                ExecuteCyclicRefreshActivity(true);
            },
            true);
        }

        protected override string GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.LogBook);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            onAppearing();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page stays open while changes are
        /// unsaved.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (changeMade)
            {
                return true;
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Leaves without saving, so the working copy is not sent to the manager.
        /// </summary>
        void onCancelToolbarItemClicked(object sender, EventArgs e)
        {
            hideKeyboard();
            Navigation.PopModalAsync();
        }

        void onChooserEntryChosen(object sender, EventArgs e)
        {
            showOkToolbarItem();
        }

        void onOkToolbarItemClicked(object sender, EventArgs e)
        {
            hideKeyboard();
            changeSetting();
        }

        /// <summary>
        /// Control values are copied into the working entry first so the photo page sees the
        /// current edits. The shared document list, content dictionary and onChangeMade let that
        /// page report photo changes back.
        /// </summary>
        void onPhotosButtonClicked(object sender, EventArgs e)
        {
            try
            {
                setEntryProperties();
            }
            catch (Exception ex)
            {
                SettingsManager.Instance.LogNow(LogEntryType.Error, "Failed to set properties.", ex);
                MBAlertDialog.ShowOkOnlyAsync(this, GetWindowTitle(), "Failed to set properties.", null);
                return;
            }

            MainController.Instance.ShowLogBookEntryPhotosModal(this, kilnToShow, logBookEntry, documents, newOrChangedContentByDocumentId, onChangeMade);
        }

        void onChangeMade()
        {
            showOkToolbarItem();
        }

        void onShortTextOrTextCompleted(object sender, EventArgs e)
        {
            showOkToolbarItem();
        }

        void onShortTextOrTextTextChanged(object sender, TextChangedEventArgs e)
        {
            showOkToolbarItem();
        }

        void onTypeChooserEntryChosen(object sender, EventArgs e)
        {
            // Refills the states for the newly chosen type before marking the page changed.
            fillStates(typeChooser.SelectedItem.ID);
            showOkToolbarItem();
        }
    }
}
