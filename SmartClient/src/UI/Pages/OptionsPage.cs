/*
 * Shows the app settings (demo mode, language, trend duration, alarm and page refresh intervals,
 * connection timeout) in a table, loads them from SettingsManager and writes them back when the
 * user confirms. Loading runs as the page's cyclic refresh activity through tryShowOptions and
 * showOptions. While the values are filled in, showInProgress keeps the cells' change events from
 * counting as edits. The first user edit adds the OK toolbar item and sets changeMade, which also
 * blocks the hardware back button. OK runs saveOptions, closes the modal page and may reopen the
 * login; the reset button clears the session, login data and client certificate, then saves with
 * demo mode on.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.Formatters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Seite zur Anzeige der Optionen.
	/// Die Seite arbeitet bereits zyklisch (wenn dies gewünscht wird).
	/// </summary>
	public class OptionsPage : PageBase
	{
		#region constants and fields

		/// <summary>
		/// Added to the menu by GetCustomOptionMenuItems and matched against the chosen action in
		/// OnInfoMenuItemClicked.
		/// </summary>
		private const string LOG_MENU_ENTRY = "Logs";
		/// <summary>
		/// Passed to ShowLogin after this modal page has been popped, so the login returns to the
		/// page that opened the options.
		/// </summary>
		private readonly ContentPage previousPage;
		private ToolbarItem cancelToolbarItem;
		/// <summary>
		/// Set by the first user edit and cleared after a load or a successful save; while it is
		/// true, OnBackButtonPressed consumes back presses.
		/// </summary>
		private bool changeMade;
		private SwitchViewCell demoCell;
		private ChooseEntryViewCell languageCell;
		private ToolbarItem okToolbarItem;
		private ChooseEntryViewCell refreshAlarmsCell;
		private ChooseEntryViewCell refreshPagesCell;
		private ButtonViewCell resetButtonCell;
		/// <summary>
		/// True only while showOptions runs, so that cell events raised by assigning values in code
		/// do not add the OK item.
		/// </summary>
		private bool showInProgress;
		private TableView tableView;
		private ChooseEntryViewCell timeoutCell;
		private ChooseEntryViewCell trendDurationCell;

		#endregion constants and fields

		#region properties

		protected override bool HasOptionsMenuEntry
		{
			get { return false; }
		}

		public override bool AlignToolbarItems
		{
			get { return true; }
		}

		#endregion properties

		#region constructors

		public OptionsPage(ContentPage previousPage)
			: base(false)
		{
			this.previousPage = previousPage;
			RootStackLayout.Padding = new Thickness(0);
			this.createControls();
			this.setLanguageTexts();
			// The base page invokes this delegate for each refresh; onAppearing triggers it on the
			// first appearance.
			this.CyclicRefreshActivity = this.tryShowOptions;
		}

		#endregion constructors

		#region methods

		private void createControls()
		{
			this.tableView = new TableView
			{
				Intent = TableIntent.Settings,
				HasUnevenRows = true,
			};

			this.demoCell = new SwitchViewCell(NamedSize.Small, true, 1.2, 2);
			this.demoCell.SwitchToggled += this.onDemoCellSwitchToggled;

			var demoSection = new TableSection();
			demoSection.Add(this.demoCell);

			this.languageCell = new ChooseEntryViewCell(this, NamedSize.Small, NamedSize.Medium, 1.2, 2, new LanguageEntryFormatter());
			this.languageCell.EntryChosen += this.onLanguageCellEntryChosen;

			var languageSection = new TableSection();
			languageSection.Add(this.languageCell);

			this.trendDurationCell = new ChooseEntryViewCell(this, NamedSize.Small, NamedSize.Medium, 3, 1, new HoursEntryFormatter(1, 120));
			this.trendDurationCell.EntryChosen += this.onTrendDurationCellEntryChosen;

			var trendDurationSection = new TableSection();
			trendDurationSection.Add(this.trendDurationCell);

			// The alarm cell shows the stored interval divided by 60, and saveOptions multiplies
			// the cell value by 60 before storing it.
			this.refreshAlarmsCell = new ChooseEntryViewCell(this, NamedSize.Small, NamedSize.Medium, 3, 1, new MinutesEntryFormatter(1, 90));
			this.refreshAlarmsCell.EntryChosen += this.onRefreshAlarmsCellEntryChosen;
			this.refreshPagesCell = new ChooseEntryViewCell(this, NamedSize.Small, NamedSize.Medium, 3, 1, new SecondsEntryFormatter(5, 120));
			this.refreshPagesCell.EntryChosen += this.onRefreshPagesCellEntryChosen;
			this.timeoutCell = new ChooseEntryViewCell(this, NamedSize.Small, NamedSize.Medium, 3, 1, new SecondsEntryFormatter(5, 120));
			this.timeoutCell.EntryChosen += this.onTimeoutCellEntryChosen;

			var intervalsSection = new TableSection();
			intervalsSection.Add(this.refreshAlarmsCell);
			intervalsSection.Add(this.refreshPagesCell);
			intervalsSection.Add(this.timeoutCell);

			this.resetButtonCell = new ButtonViewCell()
			{
				ButtonText = "Zurücksetzen",
			};
			this.resetButtonCell.ButtonClicked += this.onResetButtonCellButtonClicked;

			var resetSection = new TableSection();
			resetSection.Add(this.resetButtonCell);

			this.tableView.Root = new TableRoot
			{
				demoSection,
				languageSection,
				trendDurationSection,
				intervalsSection,
				resetSection,
			};

			RootStackLayout.Children.Add(this.tableView);

			// Created here but added to ToolbarItems only by showOkToolbarItem, so at first only
			// Cancel is visible.
			this.okToolbarItem = new ToolbarItem
			{
				Text = GetLangText(LanguageItems.Global.Ok),
				Order = ToolbarItemOrder.Primary,
			};
			this.okToolbarItem.Clicked += this.onOkToolbarItemClicked;
			this.cancelToolbarItem = new ExtendedToolbarItem
			{
				Text = GetLangText(LanguageItems.Global.Cancel),
				Order = ToolbarItemOrder.Primary,
				ShowLeftOnToolbar = true,
			};
			this.cancelToolbarItem.Clicked += this.onCancelToolbarItemClicked;
			base.ToolbarItems.Insert(0, this.cancelToolbarItem);
		}

		/// <summary>
		/// Saves the options and, only if that succeeds, pops the modal page and decides whether to
		/// reopen the login. saveOptions shows and logs its own errors and returns false, which
		/// leaves the page open. The catch here handles failures in popping the page or in
		/// ShowLogin. resetSettings is true only when called from resetAndNavigateBack.
		/// </summary>
		private async Task ok(bool resetSettings = false)
		{
			try
			{
				bool demoChanged;
				if (this.saveOptions(out demoChanged, out var isDemo, out var languageChanged))
				{
					await this.Navigation.PopModalAsync();
					// A reset or a change to the demo switch always reopens the login with the
					// previous page; it logs in by itself when the switch is on or after a reset
					// (into the demo). A language change alone reopens the login, which logs in
					// again by itself in the mode that is set.
					if (demoChanged || resetSettings)
					{
						// Example: the switch is turned off, so demoChanged is true and isDemo is
						// false, which gives ShowLogin(previousPage, false). After a reset with
						// the switch already on, demoChanged is false and resetSettings is true,
						// which gives ShowLogin(previousPage, true).
						MainController.Instance.ShowLogin(this.previousPage, isDemo || resetSettings);
					}
					else if (languageChanged)
					{
						MainController.Instance.ShowLogin(this.previousPage, true);
					}
				}
			}
			catch (Exception ex)
			{
				var message = GetLangText(LanguageItems.Global.SaveFailed);
				MBAlertDialog.ShowOkOnlyAsync(this, message, ex);
				SettingsManager.Instance.LogNow(LogEntryType.Error, message, ex);
			}
		}

		private void onAppearing()
		{
			// Options are loaded here only when FirstAppearance is set; other appearances keep the
			// cells as they are.
			if (this.FirstAppearance)
			{
				this.ExecuteCyclicRefreshActivity(true);
			}
		}

		/// <summary>
		/// Writes default values into the cells, then disconnects the device and closes the
		/// session. It clears auto-login, credentials, server and client certificate, and saves
		/// through ok(true). The language cell is left unchanged, so the chosen language is saved
		/// as well. SuspendSetDeviceToken is set before DisconnectDevice and is cleared in finally
		/// even if a step throws. The null check covers an exception thrown before the manager was
		/// fetched.
		/// </summary>
		private async void resetAndNavigateBack()
		{
			ISessionManager sessionManager = null;
			try
			{
				// Defaults: demo on, trend duration 3, alarm interval 1 (stored as 60), page
				// refresh 10, timeout 10.
				this.demoCell.IsToggled = true;
				this.trendDurationCell.Text = 3.ToString();
				this.refreshAlarmsCell.Text = 1.ToString();
				this.refreshPagesCell.Text = 10.ToString();
				this.timeoutCell.Text = 10.ToString();

				sessionManager = ManagerFactory.Instance.SessionManager;
				sessionManager.SuspendSetDeviceToken = true;
				sessionManager.DisconnectDevice();
				sessionManager.CloseSession();

				var settingsManager = SettingsManager.Instance;
				settingsManager.UseAutoLogin = false;
				settingsManager.AutoLoginPassword = null;
				settingsManager.AutoLoginUserName = null;
				settingsManager.Server = null;
				CertManager.Instance.RemoveClientCertificate();

				await this.ok(true);
			}
			catch (Exception ex)
			{
				var message = GetLangText(LanguageItems.Global.SaveFailed);
				MBAlertDialog.ShowOkOnlyAsync(this, message, ex);
				SettingsManager.Instance.LogNow(LogEntryType.Error, message, ex);
			}
			finally
			{
				if (sessionManager != null)
				{
					sessionManager.SuspendSetDeviceToken = false;
				}
			}
		}

		/// <summary>
		/// Copies the cell values into SettingsManager and reports what changed through the out
		/// parameters. These start as false so callers get defined values on failure, and isDemo is
		/// set only once every step has succeeded. If a step fails, the settings assigned before it
		/// stay changed, and the method shows a dialog, logs the error and returns false.
		/// </summary>
		private bool saveOptions(out bool demoChanged, out bool isDemo, out bool languageChanged)
		{
			demoChanged = false;
			isDemo = false;
			languageChanged = false;
			try
			{
				var settingsManager = SettingsManager.Instance;
				if (this.demoCell.IsToggled != settingsManager.IsDemo)
				{
					settingsManager.IsDemo = this.demoCell.IsToggled;
					demoChanged = true;
				}

				// The cell holds the display text written by showOptions. If that text maps to no
				// language, the exception below aborts the save.
				var language = LanguageProvider.Instance.GetLanguageFromFormattedText(this.languageCell.Text);
				if (language == null)
				{
					throw new Exception("Failed to get language.");
				}
				var languageIsoCode = language.IsoCode;
				// The comparison ignores case, so a stored "de" against "DE" is not a change; the
				// code is assigned in either case.
				if (!languageIsoCode.Equals(settingsManager.LanguageIsoCode, StringComparison.CurrentCultureIgnoreCase))
				{
					languageChanged = true;
				}
				settingsManager.LanguageIsoCode = languageIsoCode;

				settingsManager.TrendDuration = Helper.VarToInt(this.trendDurationCell.Text);
				// Minutes to seconds: a cell value of 2 is stored as 120.
				settingsManager.SystemAlarmsIntervall = Helper.VarToInt(this.refreshAlarmsCell.Text) * 60;
				settingsManager.RefreshIntervall = Helper.VarToInt(this.refreshPagesCell.Text);
				settingsManager.ConnectionTimeout = Helper.VarToInt(this.timeoutCell.Text);

				// Runs only after all the settings above have been written.
				ManagerFactory.Instance.KilnAlarmInfoManager.CheckAlarms();

				isDemo = this.demoCell.IsToggled;
				// Cleared so that the back button works again.
				this.changeMade = false;

				return true;
			}
			catch (Exception ex)
			{
				var message = GetLangText(LanguageItems.Global.SaveFailed);
				MBAlertDialog.ShowOkOnlyAsync(this, message, ex);
				SettingsManager.Instance.LogNow(LogEntryType.Error, message, ex);
				return false;
			}
		}

		private void setLanguageTexts()
		{
			SetLanguageText(this.demoCell, LanguageItems.OptionsScreen.DemoVersion);
			SetLanguageText(this.languageCell, LanguageItems.OptionsScreen.Language);
			SetLanguageText(this.trendDurationCell, LanguageItems.OptionsScreen.TrendDuration);
			SetLanguageText(this.refreshAlarmsCell, LanguageItems.OptionsScreen.SystemAlarmsInterval);
			SetLanguageText(this.refreshPagesCell, LanguageItems.OptionsScreen.RefreshInterval);
			SetLanguageText(this.timeoutCell, LanguageItems.OptionsScreen.ConnectionTimeout);
		}

		private void showOkToolbarItem()
		{
			// The OK item is inserted only once; later edits find it already present and do
			// nothing, so changeMade is set by the first edit only.
			if (!this.showInProgress && !base.ToolbarItems.Contains(this.okToolbarItem))
			{
				base.ToolbarItems.Insert(0, this.okToolbarItem);
				this.changeMade = true;
			}
		}

		private void showOptions()
		{
			try
			{
				this.showInProgress = true;
				var settingsManager = SettingsManager.Instance;

				var languages = LanguageProvider.Instance.GetLanguages();
				var languageIsoCode = settingsManager.LanguageIsoCode;
				// This match is ordinal and case-sensitive. If the stored code is not among the
				// available languages, for example a stored "FR" with no such language, "DE" is
				// used instead.
				if (!languages.Any(lang => lang.IsoCode.Equals(languageIsoCode)))
				{
					languageIsoCode = "DE";
				}

				// Only the cell updates and ShowRootControl go through RunOnUIThread; the settings
				// reads above run on the calling thread.
				ScreenHelper.RunOnUIThread(() =>
				{
					this.languageCell.Text = LanguageProvider.Instance.GetLanguageFromIsoCode(languageIsoCode).ToString();
					this.demoCell.IsToggled = settingsManager.IsDemo;
					this.trendDurationCell.Text = settingsManager.TrendDuration.ToString();
					// Seconds back to minutes using integer division: a stored 150 is shown as 2.
					this.refreshAlarmsCell.Text = (settingsManager.SystemAlarmsIntervall / 60).ToString();
					this.refreshPagesCell.Text = settingsManager.RefreshIntervall.ToString();
					this.timeoutCell.Text = settingsManager.ConnectionTimeout.ToString();
					this.ShowRootControl();
				});
			}
			finally
			{
				// RunOnUIThread returns only after the UI-thread delegate has run, so the events
				// it raised have already been ignored.
				this.changeMade = false;
				this.showInProgress = false;
			}
		}

		private void tryShowOptions()
		{
			// Runs showOptions with progress display and the RefreshFailed text, and passes a
			// callback that re-executes the cyclic refresh.
			ScreenHelper.TryRefreshWithProgress(this, this.showOptions, GetLangText(LanguageItems.Global.RefreshFailed), () => this.ExecuteCyclicRefreshActivity(true), true);
		}

		#endregion methods

		#region overrides

		protected override List<string> GetCustomOptionMenuItems()
		{
			return new List<string> { LOG_MENU_ENTRY };
		}

		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.Options);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			this.onAppearing();
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true marks the press as handled, so unsaved edits keep the page open until
			// the user taps OK or Cancel.
			if (this.changeMade)
			{
				return true;
			}
			return base.OnBackButtonPressed();
		}

		protected override void OnInfoMenuItemClicked(string action)
		{
			if (action.Equals(LOG_MENU_ENTRY))
			{
				// The appearing counter is reset before the log page is shown over this page.
				this.ResetAppearingCounter();
				MainController.Instance.ShowLog(this);
			}
			else
			{
				base.OnInfoMenuItemClicked(action);
			}
		}

		#endregion overrides

		#region event handling

		private void onCancelToolbarItemClicked(object sender, EventArgs e)
		{
			// Closes the page without saving; only saveOptions writes to SettingsManager. The
			// returned task is not awaited.
			this.Navigation.PopModalAsync();
		}

		private void onDemoCellSwitchToggled(object sender, EventArgs e)
		{
			this.showOkToolbarItem();
		}

		private void onLanguageCellEntryChosen(object sender, EventArgs e)
		{
			this.showOkToolbarItem();
		}

		private async void onOkToolbarItemClicked(object sender, EventArgs e)
		{
			await this.ok();
		}

		private void onTrendDurationCellEntryChosen(object sender, EventArgs e)
		{
			this.showOkToolbarItem();
		}

		private void onRefreshAlarmsCellEntryChosen(object sender, System.EventArgs e)
		{
			this.showOkToolbarItem();
		}

		private void onRefreshPagesCellEntryChosen(object sender, System.EventArgs e)
		{
			this.showOkToolbarItem();
		}

		private void onResetButtonCellButtonClicked(object sender, System.EventArgs e)
		{
			// The reset runs only through the dialog callback, after the user confirms.
			MBAlertDialog.ShowOkCancelAsync(this, "Zurücksetzen", "Beim Zurücksetzen werden alle Optionen (inkl. Login) zurückgesetzt. Anschließend wird die Demoversion gestartet.", this.resetAndNavigateBack);
		}

		private void onTimeoutCellEntryChosen(object sender, System.EventArgs e)
		{
			this.showOkToolbarItem();
		}

		#endregion event handling
	}
}
