/*
 * Shows the live state of one kiln, picked from a chooser, as a Xamarin.Forms TableView made of
 * sections. The constructor builds every cell, section and section helper once and registers
 * tryShowSelectedKiln as the page's cyclic refresh activity. OnAppearing sets the language texts
 * on the first appearance and then starts a refresh. Each refresh fills the chooser once and
 * fetches status, wood moisture, wood temperature, charge info and server capability flags before
 * switching to the UI thread. On the UI thread it writes values into cells and inserts or removes
 * cells and sections to match that data. Cell taps and buttons open other screens for the selected
 * kiln through MainController, switch a display format that is kept in SettingsManager, or send a
 * gate-lift request behind a progress dialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using SmartClient.DomainItems;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.UI.Controls;

namespace SmartClient.UI.Pages
{
	public class KilnStatusPage : PageBase
	{
		/// <summary>
		/// Handed to FillKilnChooser on the first refresh only; after that the chooser's own
		/// selection decides which kiln is shown.
		/// </summary>
		readonly string kilnToShowInitially;

		#region Enums
		/// <summary>
		/// The nullable backing field caches the setting: the first get reads SettingsManager and
		/// stores the value, later gets return the cached value, and the setter writes both so that
		/// a toggle is persisted and the cache stays in step.
		/// </summary>
		SmartClient.DomainItems.DryingTimeForecastShowType dryingTimeForecastShowType
		{
			get
			{
				if (dryingTimeForecastShowTypeBF == null)
				{
					dryingTimeForecastShowTypeBF = SettingsManager.Instance.DryingTimeForecastShowType;
					return dryingTimeForecastShowTypeBF.Value;
				}
				else
					return dryingTimeForecastShowTypeBF.Value;
			}
			set
			{
				SettingsManager.Instance.DryingTimeForecastShowType = value;
				this.dryingTimeForecastShowTypeBF = value;
			}
		}

		/// <summary>
		/// Same lazy caching as dryingTimeForecastShowType, using its own nullable backing field
		/// and its own SettingsManager setting.
		/// </summary>
		SmartClient.DomainItems.ProcessDurationShowType processDurationShowType
		{
			get
			{
				if (processDurationShowTypeBF == null)
				{
					processDurationShowTypeBF = SettingsManager.Instance.ProcessDurationShowType;
					return processDurationShowTypeBF.Value;
				}
				else
					return processDurationShowTypeBF.Value;
			}
			set
			{
				SettingsManager.Instance.ProcessDurationShowType = value;
				this.processDurationShowTypeBF = value;
			}
		}
		#endregion

		#region Eigenschaften
		TableView tableView;
		SmartClient.UI.Controls.StatusIconAndNameViewCell statusCell;
		SmartClient.UI.Controls.TwoColViewCell dryingProgramCell;
		SmartClient.UI.Controls.TwoColViewCell phaseCell;
		SmartClient.UI.Controls.SwitchableTwoColViewCell<SmartClient.DomainItems.ProcessDurationShowType> processDurationCell;
		/// <summary>
		/// Null until the processDurationShowType getter first reads the stored setting.
		/// </summary>
		SmartClient.DomainItems.ProcessDurationShowType? processDurationShowTypeBF = null;
		/// <summary>
		/// Inserted directly after processDurationCell only while the status info carries a
		/// non-blank remaining process duration.
		/// </summary>
		SmartClient.UI.Controls.SwitchableTwoColViewCell<SmartClient.DomainItems.DryingTimeForecastShowType> dryingTimeForecastCell;
		SmartClient.DomainItems.DryingTimeForecastShowType? dryingTimeForecastShowTypeBF = null;
		SmartClient.UI.Controls.TwoColViewCell elEnergyCell;
		SmartClient.UI.Controls.TwoColViewCell thEnergyCell;
		SmartClient.UI.Controls.TwoColViewCell elPowerCell;
		SmartClient.UI.Controls.TwoColViewCell thPowerCell;
		SmartClient.UI.Controls.TwoColViewCell nomFinalMoistureCell;
		SmartClient.UI.Controls.ButtonViewCell kilnAlarmsCell;
		SmartClient.UI.Controls.ButtonViewCell kilnTrendGraphicCell;
		SmartClient.UI.Controls.ButtonViewCell kilnTrendTableCell;
		SmartClient.UI.Controls.ButtonViewCell dryingPhotosCell;
		SmartClient.UI.Controls.ButtonViewCell logBookEntriesCell;
		SmartClient.UI.Controls.ButtonViewCell changeKilnStatusCell;
		SmartClient.UI.Controls.ButtonViewCell liftGateCell;
		SmartClient.UI.Controls.ButtonViewCell functionTestCell;

		/// <summary>
		/// Ensures the chooser is filled only once, so later cyclic refreshes do not reset what the
		/// user picked.
		/// </summary>
		bool kilnChooserFilled;
		SmartClient.UI.Controls.Chooser<SmartClient.DomainItems.Kiln> kilnChooser;
		Xamarin.Forms.TableSection statusSection;
		ChargeInfoSectionHelper chargeInfoSectionHelper;
		Xamarin.Forms.TableSection chargeInfoSection;
		TempClimateTableSectionHelper tempClimateTableSectionHelper;
		Xamarin.Forms.TableSection tempClimateSection;
		WoodMoistureTableSectionHelper woodMoistureSectionHelper;
		Xamarin.Forms.TableSection woodMoistureSection;
		WoodTemperatureTableSectionHelper woodTemperatureSectionHelper;
		Xamarin.Forms.TableSection woodTemperatureSection;
		HeatingTableSectionHelper heatingTableSectionHelper;
		Xamarin.Forms.TableSection heatingSection;
		HumificationTableSectionHelper humificationTableSectionHelper;
		Xamarin.Forms.TableSection humificationSection;
		DehumificationTableSectionHelper dehumificationTableSectionHelper;
		/// <summary>
		/// Holds the cells that the dehumidification helper fills; like the other three climate
		/// sections, it stays in the table root permanently.
		/// </summary>
		Xamarin.Forms.TableSection flapsSection;
		/// <summary>
		/// Recomputed on every refresh that has a selected kiln. It gates the process duration and
		/// forecast cells and whether tapping the nominal final moisture value opens the change
		/// screen.
		/// </summary>
		bool serverHasMinimumVersionForNomFinalMoisture = false;
		#endregion

		#region Konstruktor
		/// <summary>
		/// createControls has to run before the refresh activity is registered, because
		/// tryShowSelectedKiln writes into the cells and sections it creates.
		/// </summary>
		public KilnStatusPage(string kilnToShowInitially) : base(false)
		{
			// Standard Padding für gesamte Page wird hier nicht gesetzt
			this.RootStackLayout.Padding = new Thickness(0);

			this.kilnToShowInitially = kilnToShowInitially;

			createControls();

			// ExecuteCyclicRefreshActivity runs this delegate, both from onAppearing and when a
			// different kiln is chosen.
			this.CyclicRefreshActivity = tryShowSelectedKiln;
		}
		#endregion

		#region Instanzmethoden

		#region private
		/// <summary>
		/// The chooser layout is added to RootStackLayout before the table, so it appears above it.
		/// The charge info, wood moisture and wood temperature sections are created here but left
		/// out of the initial root; a refresh inserts them only when there is data for them.
		/// </summary>
		void createControls()
		{

			statusCell = new StatusIconAndNameViewCell();
			dryingProgramCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			phaseCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			this.processDurationCell = new SwitchableTwoColViewCell<ProcessDurationShowType>(NamedSize.Small, NamedSize.Medium, false)
			{
				IsEnabled = true
			};
			this.dryingTimeForecastCell = new SwitchableTwoColViewCell<DryingTimeForecastShowType>(NamedSize.Small, NamedSize.Medium, false)
			{
				IsEnabled = true
			};
			this.elEnergyCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			thEnergyCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			elPowerCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			thPowerCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false);
			nomFinalMoistureCell = new TwoColViewCell(NamedSize.Small, NamedSize.Medium, false)
			{
				IsEnabled = true
			};

			changeKilnStatusCell = new ButtonViewCell();
			kilnAlarmsCell = new ButtonViewCell();
			kilnTrendGraphicCell = new ButtonViewCell();
			kilnTrendTableCell = new ButtonViewCell();
			dryingPhotosCell = new ButtonViewCell();
			logBookEntriesCell = new ButtonViewCell();
			this.liftGateCell = new ButtonViewCell();
			this.functionTestCell = new ButtonViewCell();
			// This handler is wired here rather than in createStatusSection because the function
			// test cell is not in the initial status cell list; a refresh appends it only while
			// the kiln reports the FunctionTest status.
			this.functionTestCell.ButtonClicked += onFunctionTestButtonClicked;

			StackLayout chooserStackLayout;
			// CreateChooser returns both the layout and the chooser through out parameters;
			// choosing an entry calls onKilnChooserEntryChosen, which triggers a refresh.
			this.CreateChooser<Kiln>(LanguageItems.Global.ChooseKiln, onKilnChooserEntryChosen, out chooserStackLayout, out this.kilnChooser);
			chooserStackLayout.Padding = ScreenHelper.GetPadding();
			RootStackLayout.Children.Add(chooserStackLayout);

			tableView = new TableView
			{
				Intent = TableIntent.Settings,
				HasUnevenRows = true,
			};
			// createStatusSection must run before the TableRoot below is built, since that is
			// where statusSection is assigned.
			createStatusSection();
			createChargeInfoSection();
			createWoodMoistureSection();
			createWoodTemperatureSection();
			// Each helper receives its own section and fills that section's cells itself.
			this.tempClimateSection = new Xamarin.Forms.TableSection();
			this.tempClimateTableSectionHelper = new TempClimateTableSectionHelper(tempClimateSection);
			this.heatingSection = new Xamarin.Forms.TableSection();
			this.heatingTableSectionHelper = new HeatingTableSectionHelper(heatingSection);
			this.humificationSection = new Xamarin.Forms.TableSection();
			this.humificationTableSectionHelper = new HumificationTableSectionHelper(humificationSection);
			this.flapsSection = new Xamarin.Forms.TableSection();
			this.dehumificationTableSectionHelper = new DehumificationTableSectionHelper(flapsSection);
			// Initial order is status, temperature/climate, heating, humidification and flaps; the
			// other sections are later inserted relative to statusSection.
			this.tableView.Root = new TableRoot
			{
				statusSection,
				this.tempClimateSection,
				this.heatingSection,
				this.humificationSection,
				this.flapsSection
			};

			RootStackLayout.Children.Add(tableView);
		}

		/// <summary>
		/// The status cell and the phase cell both open the kiln status change screen. The wood
		/// moisture helper's nominal final moisture cell shares a handler with
		/// nomFinalMoistureCell.
		/// </summary>
		void createStatusSection()
		{
			kilnAlarmsCell.ButtonClicked += onKilnAlarmsButtonClicked;
			changeKilnStatusCell.ButtonClicked += onChangeKilnStatusCellButtonClicked;
			statusCell.Tapped += onStatusCellTapped;
			phaseCell.Tapped += onPhaseCellTapped;
			kilnTrendGraphicCell.ButtonClicked += onKilnTrendGraphicButtonClicked;
			kilnTrendTableCell.ButtonClicked += onKilnTrendTableButtonClicked;
			dryingPhotosCell.ButtonClicked += onDryingPhotosCellButtonClicked;
			logBookEntriesCell.ButtonClicked += onLogBookEntriesCellButtonClicked;
			liftGateCell.ButtonClicked += onLiftGateCellButtonClicked;
			nomFinalMoistureCell.Tapped += onNomFinalMoistureCellTapped;
			this.processDurationCell.Tapped += onProcessDurationCellTapped;
			this.dryingTimeForecastCell.Tapped += onDryingTimeForecastCellTapped;

			// The trend, photo, logbook, gate-lift and function-test cells are left out of this
			// list and added by the refresh. The order here matters, because the refresh inserts
			// cells relative to phaseCell, processDurationCell and kilnAlarmsCell.
			List<Cell> statusCells = new List<Cell> { statusCell, dryingProgramCell, phaseCell, processDurationCell, dryingTimeForecastCell, elEnergyCell, thEnergyCell, elPowerCell, thPowerCell, nomFinalMoistureCell, changeKilnStatusCell, kilnAlarmsCell };
			statusSection = new Xamarin.Forms.TableSection("Status");
			statusSection.Add(statusCells);
		}

		/// <summary>
		/// The progress dialog runs liftGate with the main window handle. When it fails, an OK-only
		/// alert shows the exception message on this page.
		/// </summary>
		void onLiftGateCellButtonClicked(object sender, EventArgs e)
		{
			var mainWindowHandle = MainController.Instance.PlattformManager.GetMainWindowHandle();
			MainController.Instance.PlattformManager.ShowProgressDialog("Sende Anforderung...", liftGate, null, ex => { MBAlertDialog.ShowOkOnly(this, "Anforderung fehlgeschlagen", ex.Message); }, null, mainWindowHandle);
		}

		/// <summary>
		/// Reads the chooser selection at the moment the dialog runs the action and asks
		/// KilnStatusChangeManager to lift the gate for that kiln's Id.
		/// </summary>
		void liftGate()
		{
			Kiln selectedKiln = this.kilnChooser.SelectedItem;
			ManagerFactory.Instance.KilnStatusChangeManager.LiftGate(selectedKiln.Id);
		}

		/// <summary>
		/// The drying assistant button and a tap on a helper cell both open the drying assistant;
		/// the helper's nominal final moisture cell reuses the handler of nomFinalMoistureCell.
		/// </summary>
		void createWoodMoistureSection()
		{
			this.woodMoistureSection = new Xamarin.Forms.TableSection();
			this.woodMoistureSectionHelper = new WoodMoistureTableSectionHelper(woodMoistureSection);
			this.woodMoistureSectionHelper.DryingAssistantButtonClicked += onShowDryingAssistantButtonClicked;
			this.woodMoistureSectionHelper.CellTapped += onDryingAssistantCellTapped;
			this.woodMoistureSectionHelper.FinalMoistureNomCellTapped += onNomFinalMoistureCellTapped;
		}

		void createWoodTemperatureSection()
		{
			this.woodTemperatureSection = new Xamarin.Forms.TableSection();
			this.woodTemperatureSectionHelper = new WoodTemperatureTableSectionHelper(woodTemperatureSection);
		}

		void createChargeInfoSection()
		{
			this.chargeInfoSection = new Xamarin.Forms.TableSection();
			this.chargeInfoSectionHelper = new ChargeInfoSectionHelper(chargeInfoSection);
		}

		/// <summary>
		/// Texts are set only on the first appearance because the cells and sections persist for
		/// the page's lifetime. Each appearance then starts a refresh with true.
		/// </summary>
		void onAppearing()
		{
			if (this.FirstAppearance)
				setLanguageTexts();

			ExecuteCyclicRefreshActivity(true);
		}

		/// <summary>
		/// The headers of the helper sections and of the charge info section are set here even
		/// while those sections are not in the table root, so they are already labelled when a
		/// refresh inserts them.
		/// </summary>
		void setLanguageTexts()
		{
			this.SetLanguageText(statusSection, LanguageItems.KilnStatusScreen.StatusHeader);
			this.SetLanguageText(statusCell, LanguageItems.KilnStatusScreen.StatusLabel, DomainItems.ModifyColonType.Colon);
			this.SetLanguageText(dryingProgramCell, LanguageItems.KilnStatusScreen.DryingProgramLabel, DomainItems.ModifyColonType.Colon);
			this.SetLanguageText(phaseCell, LanguageItems.KilnStatusScreen.PhaseLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(this.elEnergyCell, LanguageItems.KilnStatusScreen.ElEnergyLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(this.thEnergyCell, LanguageItems.KilnStatusScreen.ThEnergyLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(this.elPowerCell, LanguageItems.KilnStatusScreen.ElPowerLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(this.thPowerCell, LanguageItems.KilnStatusScreen.ThPowerLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(this.nomFinalMoistureCell, LanguageItems.KilnStatusScreen.NomEFKLabel, DomainItems.ModifyColonType.Colon);
			SetLanguageText(changeKilnStatusCell, LanguageItems.KilnStatusScreen.ChangeKilnState);
			SetLanguageText(kilnAlarmsCell, LanguageItems.KilnStatusScreen.ShowKilnAlarms);
			this.SetLanguageText(this.functionTestCell, LanguageItems.KilnStatusScreen.Functiontest);
			var showKilnTrendText = this.GetLangText(LanguageItems.KilnStatusScreen.ShowKilnTrend);
			// Both trend buttons share the base trend text and differ only in the suffix inside
			// the parentheses, formatted as "{0} ({1})".
			this.kilnTrendGraphicCell.ButtonText = string.Format("{0} ({1})", showKilnTrendText, GetLangText(LanguageItems.KilnStatusScreen.Graphic));
			this.kilnTrendTableCell.ButtonText   = string.Format("{0} ({1})", showKilnTrendText, GetLangText(LanguageItems.KilnStatusScreen.Table));
			SetLanguageText(this.dryingPhotosCell, LanguageItems.KilnStatusScreen.ShowPhotos);
			SetLanguageText(this.logBookEntriesCell, LanguageItems.KilnStatusScreen.ShowLogBookEntries);
			this.liftGateCell.ButtonText = "Tor anheben";

			this.SetLanguageText(this.chargeInfoSection, LanguageItems.KilnStatusScreen.ChargeInfoHeader);
			this.chargeInfoSectionHelper.SetLanguageTexts();

			this.woodMoistureSectionHelper.SetLanguageTexts();
			this.woodTemperatureSectionHelper.SetLanguageTexts();

			this.tempClimateTableSectionHelper.SetLanguageTexts();
			this.heatingTableSectionHelper.SetLanguageTexts();
			this.humificationTableSectionHelper.SetLanguageTexts();
			this.dehumificationTableSectionHelper.SetLanguageTexts();
		}

		/// <summary>
		/// Relies on the version flag from the last refresh and passes the currently displayed
		/// value of nomFinalMoistureCell to the change screen.
		/// </summary>
		void showChangeNomFinalMoisture()
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null && serverHasMinimumVersionForNomFinalMoisture)
				MainController.Instance.ShowChangeNomFinalMoisture(this, selectedKiln, this.nomFinalMoistureCell.Col2Text);
		}

		void showDryingAssistant()
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowDryingAssistant(this, selectedKiln);
		}

		void showFunctionTest()
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowFunctionTest(this, selectedKiln);
		}

		void showKilnStatusChange()
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowKilnStatusChange(this, selectedKiln.Name);
		}

		/// <summary>
		/// First loads every piece of data for the selected kiln and then applies it in a single
		/// UI-thread callback. If no kiln is selected, nothing is fetched and ShowRootControl is
		/// not called.
		/// </summary>
		void showSelectedKiln()
		{
			// Runs on the first refresh only, using kilnToShowInitially; kilnChooserFilled is set
			// afterwards so later refreshes skip this step.
			if (!this.kilnChooserFilled)
			{
				FillKilnChooser(this.kilnChooser, kilnToShowInitially, null);
				this.kilnChooserFilled = true;
			}
			var selectedKiln = kilnChooser.SelectedItem;

			if (selectedKiln != null)
			{
				var kilnId = selectedKiln.Id;

				// Info-Objekte vor RunOnUIThread holen, da Speichern in Cache evtl. zu Fehler
				// UI kann so flüssiger dargestellt werden, wenn die Info aus dem Cache gelesen wird
				var statusInfo = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);
				var woodMoistureInfo = ManagerFactory.Instance.WoodMoistureInfoManager.GetWoodMoisture(kilnId);
				var woodTempInfo = ManagerFactory.Instance.WoodTemperatureInfoManager.GetWoodTemperature(kilnId);
				var serverHasMinimumVersion65 = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(6, 5, 0, 0);
				var serverHasLogBook = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(13, 5, 0, 0)
										 && ManagerFactory.Instance.SessionManager.ServerHasServiceModule(ModuleIds.LogBook);
				var serverHasDocumentManagement = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(12, 5, 0, 0)
										 && ManagerFactory.Instance.SessionManager.ServerHasServiceModule(ModuleIds.DocumentManagement);
				var serverHasGateLift = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(13, 5, 0, 0)
										 && ManagerFactory.Instance.KilnStatusChangeManager.HasGateLift(kilnId);
				// Stored in a field rather than a local because showChangeNomFinalMoisture reads
				// it later, outside this refresh.
				this.serverHasMinimumVersionForNomFinalMoisture = ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 4, 6);
				var chargeInfo = ManagerFactory.Instance.ChargeInfoManager.GetChargeInfo(kilnId);

				// Every cell and section change happens inside this callback; the values it uses
				// were all captured above.
				ScreenHelper.RunOnUIThread(() =>
				{
					// When no status info is returned, the cells keep the values from the previous
					// refresh and only ShowRootControl runs.
					if (statusInfo != null)
					{
						this.statusCell.Text = Helper.GetTextToDryingStatusMainNetPC(statusInfo.StatusMainNetPC);
						this.statusCell.Image = RessourceProvider.Instance.GetKilnStatusImage(statusInfo.StatusMainNetPC);
						this.dryingProgramCell.Col2Text = statusInfo.DryingProgram;
						this.phaseCell.Col2Text = statusInfo.DryingPhase;
						if (this.serverHasMinimumVersionForNomFinalMoisture)
						{
							// The Contains check keeps cyclic refreshes from inserting the same
							// cell twice; insertion at IndexOf(phaseCell) + 1 puts the duration
							// right after the phase.
							if (!this.statusSection.Contains(processDurationCell))
								this.statusSection.Insert(this.statusSection.IndexOf(phaseCell) + 1, this.processDurationCell);

							var dryingText = GetLangText(LanguageItems.KilnStatusScreen.Drying, ModifyColonType.Colon);
							// Both show types get the same label; only the values differ, total
							// hours versus days/hours/minutes. Because both are stored, a tap can
							// switch the view without fetching again.
							this.processDurationCell.AddOrUpdateCol1Text(ProcessDurationShowType.TotalHours, dryingText);
							this.processDurationCell.AddOrUpdateCol1Text(ProcessDurationShowType.DaysHoursMinutes, dryingText);
							this.processDurationCell.AddOrUpdateCol2Text(ProcessDurationShowType.TotalHours, statusInfo.ProcessDurationHours);
							this.processDurationCell.AddOrUpdateCol2Text(ProcessDurationShowType.DaysHoursMinutes, statusInfo.ProcessDuration);
							// Shows the texts stored for the show type currently kept in settings.
							this.processDurationCell.TryShowTexts(this.processDurationShowType);

							// The forecast cell exists only while a remaining duration is
							// reported. It is placed after processDurationCell, which the code
							// above has just ensured is present.
							if (!string.IsNullOrWhiteSpace(statusInfo.RemainingProcessDuration))
							{
								if (!this.statusSection.Contains(this.dryingTimeForecastCell))
									this.statusSection.Insert(this.statusSection.IndexOf(this.processDurationCell) + 1, this.dryingTimeForecastCell);

								// Stores a label and a value for both the finished date and the
								// remaining time, so the tap handler can switch between them on
								// the spot.
								this.dryingTimeForecastCell.AddOrUpdateCol1Text(DryingTimeForecastShowType.FinishedDate, GetLangText(LanguageItems.KilnStatusScreen.FinishedOn, ModifyColonType.Colon));
								this.dryingTimeForecastCell.AddOrUpdateCol1Text(DryingTimeForecastShowType.RemainingTime, GetLangText(LanguageItems.KilnStatusScreen.RemainingTime, ModifyColonType.Colon));
								this.dryingTimeForecastCell.AddOrUpdateCol2Text(DryingTimeForecastShowType.FinishedDate, statusInfo.FinishedDate);
								this.dryingTimeForecastCell.AddOrUpdateCol2Text(DryingTimeForecastShowType.RemainingTime, statusInfo.RemainingProcessDuration);
								this.dryingTimeForecastCell.TryShowTexts(this.dryingTimeForecastShowType);
							}
							else
								this.statusSection.Remove(this.dryingTimeForecastCell);
						}
						else
						{
							this.statusSection.Remove(this.processDurationCell);
							this.statusSection.Remove(this.dryingTimeForecastCell);
						}
						// These energy, power and nominal final moisture values are written
						// whenever status info exists, whatever the server version.
						this.elEnergyCell.Col2Text = statusInfo.ElectricEnergy;
						this.thEnergyCell.Col2Text = statusInfo.ThermicEnergy;
						this.elPowerCell.Col2Text = statusInfo.ElectricPower;
						this.thPowerCell.Col2Text = statusInfo.ThermicPower;
						this.nomFinalMoistureCell.Col2Text = statusInfo.NominalFinalHumidityControlValue;
						// The graphic trend button goes right after kilnAlarmsCell and the table
						// trend button right after the graphic one, so the two always stay in that
						// order.
						if (serverHasMinimumVersion65)
						{
							if (!this.statusSection.Contains(this.kilnTrendGraphicCell))
								this.statusSection.Insert(this.statusSection.IndexOf(this.kilnAlarmsCell) + 1, this.kilnTrendGraphicCell);

							if (!this.statusSection.Contains(this.kilnTrendTableCell))
								this.statusSection.Insert(this.statusSection.IndexOf(this.kilnTrendGraphicCell) + 1, this.kilnTrendTableCell);
						}
						// The function test button is appended to the end of the section when the
						// kiln reports the FunctionTest status.
						if (statusInfo.StatusMainNetPC == clsEnumsDryingStatusMainNetPC.FunctionTest)
						{
							if (!this.statusSection.Contains(this.functionTestCell))
								this.statusSection.Add(this.functionTestCell);
						}
						// Photos, logbook and gate-lift buttons are appended to the end, so their
						// order follows the order in which each first became available; for
						// example, a gate-lift button enabled later lands after an existing
						// logbook button.
						if (serverHasDocumentManagement)
						{
							if (!this.statusSection.Contains(this.dryingPhotosCell))
								this.statusSection.Add(this.dryingPhotosCell);
						}
						// Unlike the photos button, the logbook button is removed again when the
						// server no longer qualifies.
						if (serverHasLogBook)
						{
							if (!this.statusSection.Contains(this.logBookEntriesCell))
								this.statusSection.Add(this.logBookEntriesCell);
						}
						else if (!serverHasLogBook && this.statusSection.Contains(this.logBookEntriesCell))
							this.statusSection.Remove(this.logBookEntriesCell);

						// The gate-lift decision depends on both the server version and the
						// selected kiln, so switching kilns can add or remove this button.
						if (serverHasGateLift)
						{
							if (!this.statusSection.Contains(this.liftGateCell))
								this.statusSection.Add(this.liftGateCell);
						}
						else if (!serverHasGateLift && this.statusSection.Contains(this.liftGateCell))
							this.statusSection.Remove(this.liftGateCell);

						// Charge info gets its own section directly after the status section; a
						// null result removes that section.
						if (chargeInfo == null)
						{
							this.tableView.Root.Remove(this.chargeInfoSection);
						}
						else
						{
							if (!this.tableView.Root.Contains(this.chargeInfoSection))
								this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.statusSection) + 1, this.chargeInfoSection);

							this.chargeInfoSectionHelper.ShowInfo(chargeInfo);
						}
						// Teilbereiche nur anzeigen, wenn Daten auch vorhanden, ansonsten Remove
						if (woodMoistureInfo?.ValueInfos == null || !woodMoistureInfo.ValueInfos.Any())
						{
							this.tableView.Root.Remove(this.woodMoistureSection);
						}
						else
						{
							// The helper is filled before the section is inserted. Insertion goes
							// after charge info when that section is present, otherwise after
							// status, which keeps the order status, charge info, wood moisture.
							this.woodMoistureSectionHelper.ShowInfo(statusInfo, woodMoistureInfo);
							if (!this.tableView.Root.Contains(this.woodMoistureSection))
							{
								if (this.tableView.Root.Contains(this.chargeInfoSection))
									this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.chargeInfoSection) + 1, this.woodMoistureSection);
								else
									this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.statusSection) + 1, this.woodMoistureSection);
							}
						}

						// Like the wood moisture result above, a null wood temperature result is
						// treated like an empty one.
						if (woodTempInfo == null || !woodTempInfo.ValueInfos.Any())
						{
							this.tableView.Root.Remove(this.woodTemperatureSection);
						}
						else
						{
							// The insertion chain keeps the order status, charge info, wood
							// moisture, wood temperature, whichever of the middle sections are
							// currently shown.
							this.woodTemperatureSectionHelper.ShowInfo(woodTempInfo);
							if (!this.tableView.Root.Contains(this.woodTemperatureSection))
							{
								if (this.tableView.Root.Contains(this.woodMoistureSection))
									this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.woodMoistureSection) + 1,
									                           this.woodTemperatureSection);
								else if (this.tableView.Root.Contains(this.chargeInfoSection))
									this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.chargeInfoSection) + 1,
									                           this.woodTemperatureSection);
								else
									this.tableView.Root.Insert(this.tableView.Root.IndexOf(this.statusSection) + 1,
															   this.woodTemperatureSection);
							}
						}

						// These four sections always stay in the root; their helpers refresh their
						// contents from statusInfo on every refresh.
						this.tempClimateTableSectionHelper.ShowInfo(statusInfo);

						this.heatingTableSectionHelper.ShowInfo(statusInfo);

						this.humificationTableSectionHelper.ShowInfo(statusInfo);

						this.dehumificationTableSectionHelper.ShowInfo(statusInfo);
					}

					// Runs whether or not status info came back, so the page content becomes
					// visible after every refresh that has a selected kiln.
					this.ShowRootControl();
				});
			}
		}

		void tryShowSelectedKiln()
		{
			// TryRefresh runs showSelectedKiln, uses the RefreshFailed text when it fails, and
			// receives as its last argument a callback that runs the cyclic refresh with true.
			ScreenHelper.TryRefresh(this, showSelectedKiln,
			                    GetLangText(LanguageItems.Global.RefreshFailed, ModifyColonType.NoChange),
			                    () => this.ExecuteCyclicRefreshActivity(true));
		}

		#region override
		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.KilnStatus);
		}		
		#endregion

		#region Overrides
		/// <summary>
		/// The base implementation runs first, then the page's own first-appearance and refresh
		/// logic.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			this.onAppearing();
		}
		#endregion

		#endregion

		#region Event Handlers
		/// <summary>
		/// Opens the kiln status change screen for the selected kiln's name; the status cell and
		/// the phase cell do the same.
		/// </summary>
		void onChangeKilnStatusCellButtonClicked(object sender, EventArgs e)
		{
			showKilnStatusChange();
		}

		void onDryingAssistantCellTapped(object sender, EventArgs e)
		{
			this.showDryingAssistant();
		}

		/// <summary>
		/// Does nothing when no kiln is selected; otherwise opens the photos screen for the kiln
		/// object.
		/// </summary>
		void onDryingPhotosCellButtonClicked(object sender, EventArgs e)
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowDryingPhotos(this, selectedKiln);
		}

		/// <summary>
		/// Toggles between the two forecast views; any other stored value falls back to
		/// FinishedDate. For example, FinishedDate becomes RemainingTime. The property setter saves
		/// the choice to SettingsManager, and TryShowTexts switches the cell using texts stored by
		/// the last refresh.
		/// </summary>
		void onDryingTimeForecastCellTapped(object sender, EventArgs e)
		{
			var newShowType = DryingTimeForecastShowType.FinishedDate;
			if (this.dryingTimeForecastShowType == DryingTimeForecastShowType.FinishedDate)
				newShowType = DryingTimeForecastShowType.RemainingTime;
			else if (this.dryingTimeForecastShowType == DryingTimeForecastShowType.RemainingTime)
				newShowType = DryingTimeForecastShowType.FinishedDate;

			this.dryingTimeForecastShowType = newShowType;
			this.dryingTimeForecastCell.TryShowTexts(newShowType);
		}

		void onFunctionTestButtonClicked(object sender, EventArgs e)
		{
			this.showFunctionTest();
		}

		/// <summary>
		/// The alarms, trend graphic and trend table screens are opened with the kiln's name; the
		/// logbook, photos and drying assistant screens get the kiln object itself.
		/// </summary>
		void onKilnAlarmsButtonClicked(object sender, EventArgs e)
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowKilnAlarms(this, selectedKiln.Name);
		}

		/// <summary>
		/// When a refresh is already running, choosing another kiln does not start a second one.
		/// </summary>
		void onKilnChooserEntryChosen(object sender, EventArgs e)
		{
			if (!this.CyclicRefreshActivityInProgress)
				this.ExecuteCyclicRefreshActivity();
		}

		void onKilnTrendGraphicButtonClicked(object sender, EventArgs e)
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowKilnTrendGraphic(this, selectedKiln.Name);
		}

		void onKilnTrendTableButtonClicked(object sender, EventArgs e)
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowKilnTrendTable(this, selectedKiln.Name);
		}

		void onLogBookEntriesCellButtonClicked(object sender, EventArgs e)
		{
			var selectedKiln = this.kilnChooser.SelectedItem;
			if (selectedKiln != null)
				MainController.Instance.ShowLogBookEntries(this, selectedKiln);
		}

		/// <summary>
		/// Whether this opens anything depends on the version flag set by the last refresh.
		/// </summary>
		void onNomFinalMoistureCellTapped(object sender, EventArgs e)
		{
			this.showChangeNomFinalMoisture();
		}

		void onPhaseCellTapped(object sender, EventArgs e)
		{
			this.showKilnStatusChange();
		}

		/// <summary>
		/// Toggles between TotalHours and DaysHoursMinutes; any other stored value falls back to
		/// TotalHours. The setter saves the choice, and TryShowTexts switches to the stored texts
		/// without fetching again.
		/// </summary>
		void onProcessDurationCellTapped(object sender, EventArgs e)
		{
			var newShowType = ProcessDurationShowType.TotalHours;
			if (this.processDurationShowType == ProcessDurationShowType.TotalHours)
				newShowType = ProcessDurationShowType.DaysHoursMinutes;
			else if (this.processDurationShowType == ProcessDurationShowType.DaysHoursMinutes)
				newShowType = ProcessDurationShowType.TotalHours;

			this.processDurationShowType = newShowType;
			this.processDurationCell.TryShowTexts(newShowType);
		}

		void onShowDryingAssistantButtonClicked(object sender, EventArgs e)
		{
			this.showDryingAssistant();
		}

		/// <summary>
		/// A tap on the status cell has the same effect as the change kiln status button.
		/// </summary>
		void onStatusCellTapped(object sender, EventArgs e)
		{
			showKilnStatusChange();
		}
		#endregion

		#endregion
	}
}
