/*
 * Lets the user pick a kiln, shows its current main-net PC status and drying phase, and lists the
 * status changes the server allows next. The periodic refresh `tryShowSelectedKiln` →
 * `showSelectedKiln` fills the chooser once, loads the allowed transitions, the status and the
 * function-test data, then pushes them to the controls through `ScreenHelper.RunOnUIThread`.
 * Selecting a list entry runs the async `changeStatus`, which may first ask for a user group, a
 * phase or a planned drying, then runs the blocking overload inside a progress dialog that polls
 * the kiln for up to about ten seconds. The refresh and the selection handlers share the
 * user-group and function-test fields under their own locks.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.Controls.ListViews;
using SmartClient.UI.ItemTemplates;
using System;
using System.Linq;
using System.Collections.Generic;

using System.Threading;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace SmartClient.UI.Pages
{
    public class KilnStatusChangePage : PageBase
    {
        #region Private Members

        private Label changeStateLabel = null;
        private Chooser<Kiln> kilnChooser = null;
        private ListView newStatusListView = null;
        private Image kilnStatusImage = null;
        private Label kilnStatusLabel = null;
        private Label kilnStatusText = null;
        private StackLayout kilnStatusStackLayout = null;
        private Label phaseLabel = null;
        private Label phaseText = null;
        private StackLayout phaseStackLayout = null;
        private Button functionTestButton = null;
        /// <summary>
        /// Guards `FillKilnChooser` so it runs only on the first refresh; later refreshes keep
        /// whatever kiln the user has chosen.
        /// </summary>
        private bool kilnChooserFilled = false;
        /// <summary>
        /// Loaded lazily on the first refresh with a selected kiln and not reloaded afterwards;
        /// null means not loaded yet, and an empty list makes function-test starts skip the group
        /// prompt.
        /// </summary>
        private IList<UserGroup> userGroupsforFunctionTest = null;
        private object userGroupsforFunctionTestLocker = new object();
        /// <summary>
        /// Holds the function-test data only while the selected kiln is in FunctionTest, otherwise
        /// null; it is written by the refresh and read when a FunctionTestStop is chosen.
        /// </summary>
        private FunctionTestInfo functionTestInfo = null;
        private object functionTestInfoLocker = new object();
        /// <summary>
        /// Handed to `FillKilnChooser` on the first refresh to choose the initially selected kiln.
        /// </summary>
        private string kilnToShowInitially = null;

        #endregion

        #region Private Methods

        /// <summary>
        /// Blocking worker run inside the progress dialog: sends the change request, then polls the
        /// kiln status every two seconds until the expected change shows up or about ten seconds
        /// have passed since `start`. Because the deadline is checked only after each two-second
        /// sleep, a wait allows about five polls. The out flag is true only if the main-net PC
        /// status really changed and the new status is FunctionTest.
        /// </summary>
        private void changeStatus(NextKilnStateListViewItem selectedItem, Guid? userGroupIdForStartFunctionTest, Guid? dryingIdForStart, Guid? phaseForContinue, out bool changedToFunctionTest)
        {
            changedToFunctionTest = false;
            var statusChange = selectedItem.StatusChange;
            var kiln = kilnChooser.SelectedItem;
            var oldStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln.Id);
            var oldPc = oldStatus.StatusMainNetPC;
            var oldPhase = oldStatus.DryingPhase;
            var pc = oldPc;
            var phase = oldPhase;
            var start = DateTime.UtcNow;

            ManagerFactory.Instance.KilnStatusChangeManager.SetNewKilnStatus(kiln.Id, statusChange.NextStatus, userGroupIdForStartFunctionTest, dryingIdForStart, phaseForContinue);

            // Continuing a kiln that is already in StartedContinue does not change the main-net PC
            // status, so only the drying phase is watched in this case.
            if (phaseForContinue.HasValue && oldPc == clsEnumsDryingStatusMainNetPC.StartedContinue)
            {
                while (oldPhase == phase)
                {
                    Helper.Sleep(TimeSpan.FromSeconds(2));
                    phase = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln.Id).DryingPhase;

                    if (oldPhase != phase)
                    {
                        break;
                    }

                    if (DateTime.UtcNow >= start.AddSeconds(10))
                    {
                        break;
                    }
                }
            }
            else
            {
                // Wait until KilnStatus has changed or time runs out
                while (pc == oldPc)
                {
                    Helper.Sleep(TimeSpan.FromSeconds(2));
                    var newStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln.Id);
                    pc = newStatus.StatusMainNetPC;
                    phase = newStatus.DryingPhase;

                    if (DateTime.UtcNow >= start.AddSeconds(10))
                    {
                        break;
                    }
                }

                // The phase wait uses the same ten-second deadline as the status wait. If the
                // status change already used up the time, the phase is not polled again.
                if (phaseForContinue.HasValue)
                {
                    // Wait until the phase has changed or time runs out
                    while (oldPhase == phase && DateTime.UtcNow < start.AddSeconds(10))
                    {
                        Helper.Sleep(TimeSpan.FromSeconds(2));
                        phase = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln.Id).DryingPhase;
                    }
                }
            }
            changedToFunctionTest = pc != oldPc && pc == clsEnumsDryingStatusMainNetPC.FunctionTest;
        }

        /// <summary>
        /// Async entry point for a list selection. It pauses the cyclic refresh while prompts are
        /// open, collects any extra input the chosen transition needs, and aborts on a cancelled
        /// prompt before any request is sent.
        /// </summary>
        private async void changeStatus(NextKilnStateListViewItem selectedItem)
        {
            if (selectedItem != null)
            {
                Guid? userGroupIdForStartFunctionTest = null;
                Guid? phaseIdForContinue = null;
                
                SuspendCyclicRefreshActivity = true;
                // The window handle is taken before any await and is later passed to the progress
                // dialog.
                var windowHandle = MainController.Instance.PlattformManager.GetMainWindowHandle();
                if (selectedItem.NextStatus == KilnStateChangeRequest.FunctionTestStart)
                {
                    // With no user groups loaded, the function test is started with a null group
                    // id instead of prompting.
                    if (userGroupsforFunctionTest != null && userGroupsforFunctionTest.Any())
                    {
                        userGroupIdForStartFunctionTest = await getUserGroupIdForStartFunctionTest();
                        if (userGroupIdForStartFunctionTest == null)
                        {
                            // Clearing the selection lets the same entry be chosen again. The
                            // resulting ItemSelected event with a null item is ignored by the null
                            // check at the top.
                            newStatusListView.SelectedItem = null;
                            SuspendCyclicRefreshActivity = false;
                            return;
                        }                           
                    }

                }
                else if (selectedItem.NextStatus == KilnStateChangeRequest.FunctionTestStop)
                {
                    string errorText = null;
                    // Locked because the refresh may replace `functionTestInfo` at the same time;
                    // only the error text is copied out of the lock.
                    lock(functionTestInfoLocker)
                    {
                        if (functionTestInfo != null &&
                            !functionTestInfo.CanUseAndStopFunctionTest)
                        {
                            errorText = functionTestInfo.CanStopFunctionTestErrorText;
                        }
                    }

                    // Stopping goes ahead when no function-test info is loaded or when stopping is
                    // allowed. Otherwise the refresh resumes once the user confirms the alert.
                    if (!string.IsNullOrWhiteSpace(errorText))
                    {
                        newStatusListView.SelectedItem = null;

                        MBAlertDialog.ShowOkOnlyAsync(this, GetWindowTitle(), errorText, () => 
                        {
                            this.ExecuteCyclicRefreshActivity(true);
                        });
                        return;
                    }
                }
                else if (selectedItem.NextStatus == KilnStateChangeRequest.StartContinueAt)
                {
                    if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 5, 0))
                    {
                        phaseIdForContinue = await getPhaseIdForContinue(kilnChooser.SelectedItem.Id);
                        if(phaseIdForContinue == null)
                        {
                            newStatusListView.SelectedItem = null;
                            SuspendCyclicRefreshActivity = false;
                            return;
                        }
                    }
                }
                
                // Cleared here as well so the entry can be reselected after the change completes.
                newStatusListView.SelectedItem = null;
                PlannedDryingSelection plannedDryingSelection = null;
                // A planned drying is only offered for StartNew when the server has the
                // PlannedDryings module. Skipping the prompt starts the kiln with a null drying
                // id; closing it without a selection aborts.
                if (selectedItem.NextStatus == KilnStateChangeRequest.StartNew &&
                    ManagerFactory.Instance.SessionManager.ServerHasServiceModule(ModuleIds.PlannedDryings))
                {
                    plannedDryingSelection = await getPlannedDryingSelection(kilnChooser.SelectedItem.Id, kilnChooser.SelectedItem.Name);
                    if(plannedDryingSelection.Cancelled)
                    {
                        return;
                    }
                }

                bool changedToFunctionTest = false;
                // `changedToFunctionTest` is a captured local that the work action writes through
                // its out parameter. The completion callback reads it, which depends on that
                // callback running after the work action.
                MainController.Instance.PlattformManager.ShowProgressDialog(
                    GetLangText(LanguageItems.ChangeKilnStatusScreen.ChangingKilnState, ModifyColonType.NoChange),
                    () =>
                    {
                        changeStatus(selectedItem, userGroupIdForStartFunctionTest, plannedDryingSelection?.SelectedId, phaseIdForContinue, out changedToFunctionTest);
                    },
                    null,
                    (ex) => 
                    {
                        // A failed request is reported with the exception message as the alert
                        // text.
                        MBAlertDialog.ShowOkOnly(this, GetLangText(LanguageItems.Global.FailedToChangeKilnState, ModifyColonType.NoChange), ex.Message);
                    },
                    (wasSuccessfull)=>
                    {
                        finishChangeStatus(changedToFunctionTest);
                    }, windowHandle);
            }
        }

        /// <summary>
        /// Builds the page top to bottom: kiln chooser, status row, phase row, change-state label,
        /// transition list. The function-test button is created but not added; `showSelectedKiln`
        /// inserts or removes it depending on the kiln status.
        /// </summary>
        private void createControls()
        {
            StackLayout layout;
            CreateChooser<Kiln>(LanguageItems.Global.ChooseKiln, onKilnChooserEntryChosen, out layout, out kilnChooser);
            RootStackLayout.Children.Add(layout);

            kilnStatusLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            kilnStatusImage = new Image { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.CenterAndExpand };
            kilnStatusText = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };

            kilnStatusStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            kilnStatusStackLayout.Children.Add(kilnStatusLabel);
            kilnStatusStackLayout.Children.Add(kilnStatusImage);
            kilnStatusStackLayout.Children.Add(kilnStatusText);
            RootStackLayout.Children.Add(kilnStatusStackLayout);

            phaseLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            phaseText = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };
            phaseStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            phaseStackLayout.Children.Add(phaseLabel);
            phaseStackLayout.Children.Add(phaseText);
            RootStackLayout.Children.Add(phaseStackLayout);

            functionTestButton = new Button();
            functionTestButton.Clicked += onFunctionTestButtonClicked;

            changeStateLabel = new Label();
            RootStackLayout.Children.Add(changeStateLabel);
            // Starts with an empty list, so the view has a valid source before the first refresh
            // replaces it.
            newStatusListView = new ListView { ItemsSource = new List<NextKilnStateListViewItem>(), HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(KilnStatusChangeListViewItemTemplate)) };
            newStatusListView.ItemSelected += onNewStatusListViewItemSelected;
            RootStackLayout.Children.Add(newStatusListView);
        }

        /// <summary>
        /// After a change into FunctionTest, opens the function-test screen instead of refreshing
        /// this page; in every other case it triggers an immediate refresh.
        /// </summary>
        private void finishChangeStatus(bool changedToFunctionTest)
        {
            if (changedToFunctionTest)
            {
                showFunctionTest();
            }
            else
            {
                this.ExecuteCyclicRefreshActivity(true);
            }
        }

        private string getInfo(KilnStateChangeRequest nextStatus)
        {
            return Helper.GetTextToStateChange(nextStatus);
        }

        /// <summary>
        /// Returns null when the server offers no continue phases or the user cancels; the caller
        /// treats null as "abort". The choice is matched back by `LangText`, so if two phases share
        /// a text, the first one wins.
        /// </summary>
        private async Task<Guid?> getPhaseIdForContinue(Guid kilnId)
        {
            var phases = ManagerFactory.Instance.KilnStatusChangeManager.GetPhasesForContinue(kilnId);
            if(phases == null || !phases.Any())
            {
                return null;
            }

            var strings = phases.Select(phase => phase.LangText).ToList();
            var cancelText = LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel);

            // The prompt text has any "&" characters removed before it is shown as the
            // action-sheet title.
            var text = GetLangText(LanguageItems.Global.NextKilnStates.ContinueAtPhase, ModifyColonType.NoChange).Replace("&", "");
            var selectedText = await ScreenHelper.DisplayActionSheet(this, text, cancelText, strings.ToArray());


            if (selectedText.Equals(cancelText))
            {
                return null;
            }

            var selectedPhase = phases.FirstOrDefault(phase => phase.LangText.Equals(selectedText));
            return selectedPhase?.Id;
        }
        /// <summary>
        /// Shows `PlannedDryingSelectionPage` modally and waits until that page is popped, then
        /// returns the outcome. Skipped gives `Cancelled` false with a null id; closing without a
        /// selected drying gives `Cancelled` true; a selection gives its id with `Cancelled` false.
        /// </summary>
        private async Task<PlannedDryingSelection> getPlannedDryingSelection(Guid kilnId, string kilnAlias)
        {
            var selection = new PlannedDryingSelection();

            AutoResetEvent navigationPopped = new AutoResetEvent(false);

            var plannedDryingSelectionPage = new PlannedDryingSelectionPage(kilnId, kilnAlias);

            EventHandler<ModalPoppedEventArgs> modalPopped = (s, e) =>
            {
                // `ModalPopped` is an application-wide event, so pops of any other modal page are
                // ignored here.
                if (e.Modal is NavigationPage && (e.Modal as NavigationPage).CurrentPage == plannedDryingSelectionPage)
                {
                    if (plannedDryingSelectionPage.Skipped)
                    {
                        selection.SelectedId = null;
                        selection.Cancelled = false;
                    }
                    else if(!plannedDryingSelectionPage.SelectedDryingId.HasValue)
                    {
                        selection.Cancelled = true;
                    }
                    else
                    {
                        selection.SelectedId = plannedDryingSelectionPage.SelectedDryingId.Value;
                        selection.Cancelled = false;
                    }
                    navigationPopped.Set();
                }
            };

            // The handler is attached before the push so the pop cannot be missed.
            Application.Current.ModalPopped += modalPopped;

            await this.Navigation.PushModalAsync(new NavigationPage(plannedDryingSelectionPage));

            // The blocking `WaitOne` runs on a pool task so the UI thread stays free to run the
            // modal page. The handler is detached once the pop has been seen.
            await Task.Factory.StartNew(() =>
            {
                navigationPopped.WaitOne();
                Application.Current.ModalPopped -= modalPopped;
            });

            return selection;
        }

        /// <summary>
        /// Offers the cached user-group names in an action sheet and maps the chosen name back to
        /// its id. It returns null on cancel, which the caller treats as aborting the function-test
        /// start; duplicate names resolve to the first group.
        /// </summary>
        private async Task<Guid?> getUserGroupIdForStartFunctionTest()
        {
            var userGroupNames = userGroupsforFunctionTest.Select(group => group.Name).ToList();
            var cancelText = LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel);

            var text = GetLangText(LanguageItems.ChangeKilnStatusScreen.SelectUserGroupText, ModifyColonType.NoChange);
            var selectedText = await ScreenHelper.DisplayActionSheet(this, text, cancelText, userGroupNames.ToArray());


            if (selectedText.Equals(cancelText))
            {
                return null;
            }

            var selectedUserGroup = userGroupsforFunctionTest.FirstOrDefault(group => group.Name.Equals(selectedText));
            return selectedUserGroup?.Id;
        }

        /// <summary>
        /// Language texts are applied only on the first appearance, but every appearance forces an
        /// immediate refresh.
        /// </summary>
        private void onAppearing()
        {
            if (FirstAppearance)
            {
                setLanguageTexts();
            }
            this.ExecuteCyclicRefreshActivity(true);
        }

        private void setLanguageTexts()
        {
            SetLanguageText(kilnStatusLabel, LanguageItems.ChangeKilnStatusScreen.CurrentState, ModifyColonType.Colon);
            SetLanguageText(phaseLabel, LanguageItems.KilnStatusScreen.PhaseLabel, ModifyColonType.Colon);
            SetLanguageText(changeStateLabel, LanguageItems.ChangeKilnStatusScreen.ChangeState, ModifyColonType.Colon);
            SetLanguageText(functionTestButton, LanguageItems.KilnStatusScreen.Functiontest);
        }

        private void showFunctionTest()
        {
            var kiln = kilnChooser.SelectedItem;
            if (kiln != null)
            {
                MainController.Instance.ShowFunctionTest(this, kiln);
            }
        }

        /// <summary>
        /// Refresh body. It loads data first and then updates every control in one UI-thread
        /// callback. With no kiln selected, it shows an empty transition list and clears the
        /// status, image and phase.
        /// </summary>
        private void showSelectedKiln()
        {
            if (!kilnChooserFilled)
            {
                FillKilnChooser(kilnChooser, kilnToShowInitially);
                kilnChooserFilled = true;
            }
            var kiln = kilnChooser.SelectedItem;
            var newStates = kiln != null ? ManagerFactory.Instance.KilnStatusChangeManager.GetKilnStatusChange(kiln.Id) : new List<KilnStatusChange>();

            KilnStatusInfo statusInfo = null;
            if (kiln != null)
            {
                // The lock keeps a concurrent selection handler from seeing a half-assigned list;
                // the groups are fetched at most once per page instance.
                lock(userGroupsforFunctionTestLocker)
                {
                    if (userGroupsforFunctionTest == null)
                    {
                        userGroupsforFunctionTest = ManagerFactory.Instance.FunctionTestManager.GetUserGroupsForStartFunctionTest();
                    }
                }

                statusInfo = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kiln.Id);
                // Function-test info is fetched only while the kiln is in FunctionTest; otherwise
                // it is reset, so a stale stop check cannot block a later stop.
                if (statusInfo.StatusMainNetPC == clsEnumsDryingStatusMainNetPC.FunctionTest)
                {
                    lock(functionTestInfoLocker)
                    {
                        functionTestInfo = ManagerFactory.Instance.FunctionTestManager.GetFunctionTestInfo(kiln.Id);
                    }
                }
                else
                {
                    lock(functionTestInfoLocker)
                    {
                        functionTestInfo = null;
                    }
                }

            }

            // The list items, including their description texts, are built before switching to the
            // UI thread.
            var nextStatusList = newStates.Select(info => new NextKilnStateListViewItem(info, info.NextStatus, getInfo(info.NextStatus))).ToList();
            ScreenHelper.RunOnUIThread(() =>
            {
                newStatusListView.ItemsSource = nextStatusList;

                if (statusInfo != null && statusInfo.StatusMainNetPC == clsEnumsDryingStatusMainNetPC.FunctionTest)
                {
                    // The button is inserted at the change-state label's index, placing it just
                    // above that label. The `Contains` check stops repeated refreshes from
                    // inserting it twice.
                    if (!RootStackLayout.Children.Contains(functionTestButton))
                    {
                        RootStackLayout.Children.Insert(RootStackLayout.Children.IndexOf(changeStateLabel), functionTestButton);
                    }
                }
                else
                {
                    if (RootStackLayout.Children.Contains(functionTestButton))
                    {
                        RootStackLayout.Children.Remove(functionTestButton);
                    }
                }

                if (statusInfo == null)
                {
                    kilnStatusText.Text = string.Empty;
                    kilnStatusImage.Source = null;
                    phaseText.Text = string.Empty;
                }
                else
                {
                    kilnStatusText.Text = Helper.GetTextToDryingStatusMainNetPC(statusInfo.StatusMainNetPC);
                    kilnStatusImage.Source = RessourceProvider.Instance.GetKilnStatusImage(statusInfo.StatusMainNetPC);
                    phaseText.Text = statusInfo.DryingPhase;
                }
                // Reveals the page content once the first data has been applied.
                ShowRootControl();
            });
        }

        /// <summary>
        /// Runs the refresh through `ScreenHelper.TryRefresh` with a "refresh failed" message and a
        /// callback that requests another immediate refresh.
        /// </summary>
        private void tryShowSelectedKiln()
        {
            ScreenHelper.TryRefresh(this, () =>
            {
                showSelectedKiln();
            }, GetLangText(LanguageItems.Global.RefreshFailed, ModifyColonType.NoChange), () =>
            {
                this.ExecuteCyclicRefreshActivity(true);
            });
        }

        #endregion

        #region Protected Methods

        protected override String GetWindowTitle()
        {
            return GetLangText(LanguageItems.ActivityTitles.KilnStatusChange, ModifyColonType.NoChange);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            onAppearing();
        }

        #endregion

        #region Event Handler

        private void onFunctionTestButtonClicked(object sender, EventArgs e)
        {
            showFunctionTest();
        }

        /// <summary>
        /// Changing the kiln triggers a refresh unless one is already in progress, which avoids
        /// running two refreshes at once.
        /// </summary>
        private void onKilnChooserEntryChosen(object sender, EventArgs e)
        {
            if (!CyclicRefreshActivityInProgress)
            {
                ExecuteCyclicRefreshActivity();
            }
        }

        private void onNewStatusListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A cleared selection arrives as null, which `changeStatus` ignores.
            changeStatus(e.SelectedItem as NextKilnStateListViewItem);
        }
        /// <summary>
        /// Result of the planned-drying prompt. It defaults to cancelled, so a result the modal
        /// handler never filled in aborts the start.
        /// </summary>
        class PlannedDryingSelection
        {
            public bool Cancelled { get; set; }
            public Guid? SelectedId { get; set; }

            public PlannedDryingSelection()
            {
                Cancelled = true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Controls are created before the refresh delegate is assigned, because the refresh writes
        /// to them.
        /// </summary>
        public KilnStatusChangePage(string kilnToShowInitially) : base(false)
        {
            this.kilnToShowInitially = kilnToShowInitially;
            createControls();
            CyclicRefreshActivity = tryShowSelectedKiln;
        }

        #endregion

    }
}
