/*
 * Abstract base for the app's content pages. The constructor sets padding by device and modal
 * flag, installs a hidden vertical root layout for subclasses to fill and show, and adds a toolbar
 * item that opens an action-sheet menu. Each appearance sets the title and starts a background
 * worker that runs the subclass's CyclicRefreshActivity once per configured interval, or earlier
 * when woken through ExecuteCyclicRefreshActivity. Each disappearance cancels and wakes that
 * worker and hides the root layout again. Size changes call OrientationChanged only when the page
 * flips between landscape and portrait, and helpers build choosers and apply localized texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
	public abstract class PageBase : ContentPage
	{
		#region private fields

		private readonly bool isModalPage;
		/// <summary>
		/// OnAppearing increments this; ResetAppearingCounter sets it to 0 so that the next
		/// appearance counts as a first one again.
		/// </summary>
		private int appearingCounter;
		/// <summary>
		/// Token source of the most recently started worker; stopCyclicRefreshActivity cancels it.
		/// </summary>
		private CancellationTokenSource cancelRefreshActivity;
		private Action cyclicRefreshActivityBF;
		/// <summary>
		/// Set on the first assignment to CyclicRefreshActivity, including an assignment of null,
		/// and never cleared.
		/// </summary>
		private bool cyclicRefreshActivitySet;
		/// <summary>
		/// Null until the first SizeChanged, which only records the orientation.
		/// </summary>
		private bool? lastOrientationWasLandscape;
		/// <summary>
		/// Null means no worker exists; startCyclicRefreshThread creates one only in that state.
		/// </summary>
		private Task refreshThread;

		/// <summary>
		/// The worker waits on this with the refresh interval as timeout; a Set wakes it early, and
		/// the event resets itself after releasing one wait.
		/// </summary>
		private AutoResetEvent startCyclicRefreshActivityEvent;

		#endregion


		#region protected fields

		protected readonly Guid PageId;
		protected readonly StackLayout RootStackLayout;

		#endregion


		#region private properties

		private bool isOrientationLandscape
		{
			// A square page counts as portrait.
			get { return Width > Height; }
		}

		#endregion


		#region protected properties

		protected bool FirstAppearance
		{
			// With the counter incremented in OnAppearing, an override that checks this after
			// base.OnAppearing sees true on the first appearance (counter 1) and false on the
			// second (counter 2).
			get { return appearingCounter <= 1; }
		}

		protected virtual bool HasLoginMenuEntry
		{
			get { return true; }
		}

		protected virtual bool HasOptionsMenuEntry
		{
			get { return true; }
		}

		/// <summary>
		/// May be assigned once; a second assignment throws, even with the same value. Only this
		/// class can read it, and a null activity means no worker is ever started.
		/// </summary>
		protected Action CyclicRefreshActivity
		{
			private get { return cyclicRefreshActivityBF; }
			set
			{
				if (cyclicRefreshActivitySet)
				{
					throw new InvalidOperationException("CyclicRefreshActivity darf nicht geändert werden.");
				}

				cyclicRefreshActivityBF = value;
				cyclicRefreshActivitySet = true;
			}
		}

		/// <summary>
		/// Written by the worker thread around each run of the activity, so readers on other
		/// threads see it change asynchronously.
		/// </summary>
		protected bool CyclicRefreshActivityInProgress { get; private set; }

		#endregion


		#region public properties

		public virtual bool AlignToolbarItems
		{
			get { return false; }
		}

		public bool CanNavigateBack
		{
			// A modal page can always pop itself; a pushed page needs at least one page beneath it
			// on the stack.
			get
			{
				if (isModalPage)
				{
					return true;
				}
				return Navigation.NavigationStack.Count > 1;
			}
		}

		/// <summary>
		/// While true the worker still wakes on schedule but only logs a pause instead of running
		/// the activity.
		/// </summary>
		public bool SuspendCyclicRefreshActivity { get; set; }

		#endregion


		#region constructors

		/// <summary>
		/// Modal pages get 20 units of top padding on iOS and none elsewhere; other pages get 5.
		/// GetWindowTitle is called here through setBackButtonTitle, before the subclass
		/// constructor body has run, so it must not depend on fields that body sets.
		/// </summary>
		protected PageBase(bool isModalPage = false)
		{
			this.isModalPage = isModalPage;
			appearingCounter = 0;
			PageId = Guid.NewGuid();
			if (isModalPage)
			{
				if (Helper.CurrentDevice == CurrentDevice.iOS)
				{
					Padding = new Thickness(0d, 20d, 0d, 0d);
				}
				else
				{
					Padding = new Thickness(0d);
				}
			}
			else
			{
				Padding = new Thickness(0, 5, 0, 0);
			}
			// Starts hidden; subclasses call ShowRootControl once their content is ready.
			RootStackLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				Spacing = 15,
				IsVisible = false,
				Padding = ScreenHelper.GetPadding()
			};
			Content = RootStackLayout;
			ToolbarItem toolbarItem = new ToolbarItem
			{
				Text = "...",
				Order = ToolbarItemOrder.Primary
			};
			if (Helper.CurrentDevice == CurrentDevice.iOS)
			{
				toolbarItem.IconImageSource = ImageSource.FromFile("Settings24x24.png");
			}
			else if (Helper.CurrentDevice == CurrentDevice.Android)
			{
				toolbarItem.IconImageSource = ImageSource.FromFile("Settings24x24white.png");
			}
			else
			{
				toolbarItem.IconImageSource = ImageSource.FromFile("");
			}
			toolbarItem.Clicked += onInfoToolBarItemClicked;
			ToolbarItems.Add(toolbarItem);
			setBackButtonTitle();
			SizeChanged += onPageBaseSizeChanged;
		}

		#endregion


		#region public methods

		public void HideRootControl()
		{
			RootStackLayout.IsVisible = false;
		}

		public bool NavigateBack()
		{
			if (!CanNavigateBack)
			{
				return false;
			}
			if (isModalPage)
			{
				Navigation.PopModalAsync();
				return true;
			}
			// The pop is not awaited; true only means the pop was requested.
			Navigation.PopAsync();
			return true;
		}

		#endregion


		#region private methods

		private string getGCMenuText()
		{
			return "GC";
		}

		private string getInfoText()
		{
			return GetLangText(LanguageItems.About.Info);
		}

		private string getLoginMenuText()
		{
			return GetLangText(LanguageItems.ActivityTitles.Login);
		}

		private string getOptionsMenuText()
		{
			return GetLangText(LanguageItems.ActivityTitles.Options);
		}

		private void setBackButtonTitle()
		{
			// Uses the plain window title, without the demo suffix that setWindowTitle adds.
			NavigationPage.SetBackButtonTitle(this, GetWindowTitle());
		}

		private void setWindowTitle()
		{
			if (SettingsManager.Instance.IsDemo)
			{
				Title = GetWindowTitle() + " (Demo)";
				return;
			}
			Title = GetWindowTitle();
		}

		/// <summary>
		/// Does nothing without an activity or while a worker already exists, so repeated
		/// appearances reuse the running worker.
		/// </summary>
		private void startCyclicRefreshThread()
		{
			if (CyclicRefreshActivity == null)
			{
				return;
			}
			if (refreshThread == null)
			{
				startCyclicRefreshActivityEvent = new AutoResetEvent(false);
				// Each worker has its own cancel flag, so a worker stopped while its pass still
				// runs exits after that pass even when the page appears again meanwhile.
				var cancel = new CancellationTokenSource();
				refreshThread = new Task(delegate
				{
					ISettingsManager settingsManager = SettingsManager.Instance;
					IPlattformManager plattformManager = MainController.Instance.PlattformManager;
					try
					{
						while (!cancel.IsCancellationRequested)
						{
							// The interval is read on every pass, so a changed setting applies
							// from the next wait on. A timeout and an early Set both lead to one
							// pass.
							startCyclicRefreshActivityEvent.WaitOne(TimeSpan.FromSeconds(settingsManager.RefreshIntervall));
							if (!SuspendCyclicRefreshActivity)
							{
								// The platform background task brackets only the activity. If the
								// activity throws, the task is still ended and the exception ends
								// the loop through the outer catch.
								int backgroundTaskId = plattformManager.BeginBackgroundTask("PageRefresh");
								// Once started, the activity runs on a thread-pool thread, not the
								// UI thread.
								settingsManager.LogNow(LogEntryType.Debug, "Starting cyclic activity in page '" + GetWindowTitle() + "' (Id='" + PageId.ToString() + "')...");
								CyclicRefreshActivityInProgress = true;
								try
								{
									CyclicRefreshActivity();
								}
								finally
								{
									CyclicRefreshActivityInProgress = false;
									plattformManager.EndBackgroundTask(backgroundTaskId);
								}
								settingsManager.LogNow(LogEntryType.Debug, "...Finished cyclic activity in page '" + GetWindowTitle() + "' (Id='" + PageId.ToString() + "')");
							}
							else
							{
								settingsManager.LogNow(LogEntryType.Debug, "Paused cyclic activity in page '" + GetWindowTitle() + "' (Id='" + PageId.ToString() + "')");
							}
						}
					}
					catch (Exception ex)
					{
						// Any exception from the activity, the logging or the platform calls ends
						// the loop for good. refreshThread stays set, so no new worker starts
						// until stopCyclicRefreshActivity has run.
						settingsManager.LogNow(LogEntryType.Error, "Cyclic activity in page '" + GetWindowTitle() + "' terminated.", ex);
					}
				});
				cancelRefreshActivity = cancel;
				refreshThread.Start();
			}
		}

		private void stopCyclicRefreshActivity()
		{
			cancelRefreshActivity?.Cancel();
			// The wake-up stops the worker from waiting out the full interval. It also sends the
			// loop through one more pass before the flag is checked, so unless suspended the
			// activity runs a final time. If no worker was ever started, both calls do nothing.
			ExecuteCyclicRefreshActivity();
			// Clearing the reference lets the next OnAppearing create a fresh worker. The old task
			// may still be finishing its last pass, so two workers can briefly overlap; the old
			// one then exits.
			refreshThread = null;
		}

		#endregion


		#region protected methods

		/// <summary>
		/// The wrapper is a horizontal stack whose only child is the chooser; padding and
		/// background are applied only when given. A right-to-left swipe selects the next entry and
		/// a left-to-right swipe the previous one, acting on the control that raised the swipe.
		/// </summary>
		protected void CreateChooser<T>(LanguageItem titleItem, EventHandler onEntryChosen, out StackLayout wrapper, out Chooser<T> chooser, Thickness? wrapperPadding = null, Color? wrapperBackgroundColor = null)
		{
			chooser = new Chooser<T>(this, GetLangText(titleItem))
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			if (onEntryChosen != null)
			{
				chooser.EntryChosen += onEntryChosen;
			}
			SwipeListener swipeListener = new SwipeListener(chooser);
			swipeListener.SwipedFromRightToLeft += delegate(object sender, SwipeEventArgs args)
			{
				(args.Control as Chooser<T>)?.ChooseNextEntry();
			};
			swipeListener.SwipedFromLeftToRight += delegate(object sender, SwipeEventArgs args)
			{
				(args.Control as Chooser<T>)?.ChoosePreviousEntry();
			};
			wrapper = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			if (wrapperPadding.HasValue)
			{
				wrapper.Padding = wrapperPadding.Value;
			}
			if (wrapperBackgroundColor.HasValue)
			{
				wrapper.BackgroundColor = wrapperBackgroundColor.Value;
			}
			wrapper.Children.Add(chooser);
		}

		protected void ExecuteCyclicRefreshActivity()
		{
			ExecuteCyclicRefreshActivity(removeSuspend: false);
		}

		/// <summary>
		/// Clearing the suspend flag first makes the woken pass run the activity rather than log a
		/// pause. If the worker is mid-pass, the event stays signalled, so its next wait returns at
		/// once and it runs one extra pass.
		/// </summary>
		protected void ExecuteCyclicRefreshActivity(bool removeSuspend)
		{
			if (removeSuspend)
			{
				SuspendCyclicRefreshActivity = false;
			}
			if (startCyclicRefreshActivityEvent != null)
			{
				startCyclicRefreshActivityEvent.Set();
			}
		}

		protected void FillBlockChooser(Chooser<Block> blockChooser, Guid? blockToSelect = null)
		{
			// Loaded on the calling thread; only SetEntries is marshalled to the UI thread.
			List<Block> blocks = ManagerFactory.Instance.BlockManager.GetBlocks().ToList();
			ScreenHelper.RunOnUIThread(delegate
			{
				if (!blockToSelect.HasValue)
				{
					blockChooser.SetEntries(blocks);
				}
				else
				{
					blockChooser.SetEntries(blocks, (Block block) => block.Id == blockToSelect.Value);
				}
			});
		}

		protected void FillKilnChooser(Chooser<Kiln> kilnChooser, string kilnToSelect, Func<Kiln, bool> predicate = null)
		{
			List<Kiln> kilns = ManagerFactory.Instance.KilnManager.GetKilns().ToList();
			if (predicate != null)
			{
				kilns = kilns.Where(predicate).ToList();
			}
			ScreenHelper.RunOnUIThread(delegate
			{
				// A kiln is selected when its name matches ignoring case under the current
				// culture; a null kilnToSelect matches none.
				kilnChooser.SetEntries(kilns, (Kiln kiln) => kiln.Name.Equals(kilnToSelect, StringComparison.CurrentCultureIgnoreCase));
			});
		}

		protected virtual List<string> GetCustomOptionMenuItems()
		{
			return new List<string>();
		}

		protected string GetLangText(LanguageItem text, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			return Helper.GetLangText(text, colonType);
		}

		protected override void OnAppearing()
		{
			SettingsManager.Instance.LogNow(LogEntryType.Debug, "OnAppearing called, Page '" + GetWindowTitle() + "' (Id='" + PageId.ToString() + "') is appearing");
			// Order matters: the counter rises before the title is set and the worker starts, so
			// FirstAppearance is already current for that appearance.
			base.OnAppearing();
			appearingCounter++;
			setWindowTitle();
			startCyclicRefreshThread();
		}

		protected override void OnDisappearing()
		{
			SettingsManager.Instance.LogNow(LogEntryType.Debug, "OnDisappearing called, Page '" + GetWindowTitle() + "' (Id='" + PageId.ToString() + "') is disappearing");
			stopCyclicRefreshActivity();
			// The root layout is hidden on every disappearance, so a page must call
			// ShowRootControl again when it reappears.
			HideRootControl();
			base.OnDisappearing();
		}

		protected virtual void OnInfoMenuItemClicked(string action)
		{
			// Compared against the same localized texts used to build the menu. The GC entry is
			// never added by the toolbar handler itself, so it is reachable only when
			// GetCustomOptionMenuItems returns "GC". Other custom entries fall through here, for
			// overrides to handle.
			if (action.Equals(getOptionsMenuText()))
			{
				MainController.Instance.ShowOptions(this);
			}
			else if (action.Equals(getLoginMenuText()) && !SettingsManager.Instance.IsDemo)
			{
				MainController.Instance.ShowLogin(this, false, true);
			}
			else if (action.Equals(getGCMenuText()))
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			else if (action.Equals(getInfoText()))
			{
				MainController.Instance.ShowAbout(this);
			}
		}

		protected abstract string GetWindowTitle();

		protected virtual void OrientationChanged()
		{
		}

		protected void ResetAppearingCounter()
		{
			appearingCounter = 0;
		}

		protected void SetLanguageText(ChooseEntryViewCell chooseEntryViewCell, LanguageItem langItem, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			ScreenHelper.SetLanguageText(chooseEntryViewCell, GetLangText(langItem, colonType));
		}

		protected void SetLanguageText(ButtonViewCell viewCell, LanguageItem langItem)
		{
			ScreenHelper.SetLanguageText(viewCell, GetLangText(langItem));
		}

		protected void SetLanguageText(SwitchViewCell switchViewCell, LanguageItem langItem, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			ScreenHelper.SetLanguageText(switchViewCell, GetLangText(langItem, colonType));
		}

		protected void SetLanguageText(Label label, LanguageItem langItem, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			ScreenHelper.SetLanguageText(label, GetLangText(langItem, colonType));
		}

		protected void SetLanguageText(Button button, LanguageItem langItem)
		{
			ScreenHelper.SetLanguageText(button, GetLangText(langItem));
		}

		protected void SetLanguageText(TableSection section, LanguageItem langItem)
		{
			ScreenHelper.SetLanguageText(section, GetLangText(langItem));
		}

		protected void SetLanguageText(StatusIconAndNameViewCell viewCell, LanguageItem langItem, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			ScreenHelper.SetLanguageText(viewCell, GetLangText(langItem, colonType));
		}

		protected void SetLanguageText(TwoColViewCell viewCell, LanguageItem langItem, ModifyColonType colonType = ModifyColonType.NoChange)
		{
			ScreenHelper.SetLanguageText(viewCell, GetLangText(langItem, colonType));
		}

		protected void ShowRootControl()
		{
			RootStackLayout.IsVisible = true;
		}

		#endregion


		#region event handlers

		/// <summary>
		/// Menu order is options, login (omitted in demo mode), custom items, then info; the cancel
		/// button is labelled with the Ok text.
		/// </summary>
		private async void onInfoToolBarItemClicked(object sender, EventArgs e)
		{
			string cancelText = GetLangText(LanguageItems.Global.Ok);
			List<string> items = new List<string>();
			if (HasOptionsMenuEntry)
			{
				items.Add(getOptionsMenuText());
			}
			if (HasLoginMenuEntry && !SettingsManager.Instance.IsDemo)
			{
				items.Add(getLoginMenuText());
			}
			GetCustomOptionMenuItems().ForEach(delegate(string i)
			{
				items.Add(i);
			});
			items.Add(getInfoText());
			string text = await ScreenHelper.DisplayActionSheet(this, Helper.GetAppTitle(), cancelText, items.ToArray());
			// A null or blank result, as when no entry was picked, triggers nothing.
			if (!string.IsNullOrWhiteSpace(text))
			{
				OnInfoMenuItemClicked(text);
			}
		}

		/// <summary>
		/// Example: a first size of 400x800 stores portrait without a callback. A change to 800x400
		/// flips it and calls OrientationChanged, and a later 810x400 calls nothing.
		/// </summary>
		private void onPageBaseSizeChanged(object sender, EventArgs e)
		{
			if (!lastOrientationWasLandscape.HasValue)
			{
				lastOrientationWasLandscape = this.isOrientationLandscape;
				return;
			}
			bool lastWasLandscape = lastOrientationWasLandscape.GetValueOrDefault();
			bool isOrientationLandscape = this.isOrientationLandscape;
			if (lastWasLandscape != isOrientationLandscape || !lastOrientationWasLandscape.HasValue)
			{
				lastOrientationWasLandscape = this.isOrientationLandscape;
				OrientationChanged();
			}
		}

		#endregion
	}
}
