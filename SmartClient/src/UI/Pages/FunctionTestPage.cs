/*
 * Runs a kiln's function test from a form of switch and value cells, grouped into general,
 * heating, fan, dehumidification and humidification sections. Each cell shows the target value
 * from the function test manager next to the actual reading from the kiln status. The cyclic
 * refresh, set to tryShowSelectedKiln, reloads both sources and leaves the page once the kiln is
 * no longer in function test. It then redraws only the groups whose values differ from the
 * previous snapshot. User changes take the other path: each cell event builds a
 * FunctionTestRequest through setTest, which sends it under a progress dialog and then starts a
 * new refresh. The refreshInProgress flag makes setTest ignore events raised while a refresh
 * writes values into the cells.
 */
using System;
using Xamarin.Forms;
using OxyPlot.Xamarin.Forms;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using SmartClient.DomainItems;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.UI.Controls;
using Plugin.Media;
using SmartClient.UI.Formatters;
namespace SmartClient.UI.Pages{
	public class FunctionTestPage : PageBase
	{
		/// <summary>
		/// Every cell is created once in the constructor and kept for the page's lifetime. Their
		/// SwitchToggled or EntryChosen events are the only callers of setTest.
		/// </summary>
		readonly FunctionTestSwitchViewCell alarmLampCell;
		readonly FunctionTestChooseEntryViewCell dehumValueCell;
		readonly FunctionTestChooseEntryViewCell fanAirDirectionCell;
		readonly FunctionTestChooseEntryViewCell fanValueCell;
		readonly FunctionTestSwitchViewCell heatPumpCell;
		readonly FunctionTestChooseEntryViewCell hum1ValueCell;
		readonly FunctionTestChooseEntryViewCell hum2ValueCell;
		readonly FunctionTestChooseEntryViewCell humAValueCell;
		/// <summary>
		/// Kiln given to the constructor. Its Id keys every status, function test and request call,
		/// and its Name labels the page and the leave-page alert.
		/// </summary>
		readonly Kiln selectedKilnInKilnStatus;
		readonly FunctionTestSwitchViewCell specificAlarmCell;
		readonly FunctionTestSwitchViewCell startLampCell;
		readonly FunctionTestSwitchViewCell steamBasinCell;
		readonly FunctionTestChooseEntryViewCell valvePositionCell;
		/// <summary>
		/// Snapshots from the previous refresh that showFunctionTestValue compares new data
		/// against. A null in either one forces the groups that check it to redraw.
		/// </summary>
		FunctionTestInfo currentFunctionTest;
		KilnStatusInfo currentKilnStatusInfo;
		TableSection dehumSection;
		TableSection generalSection;
		/// <summary>
		/// Set while runOnUiThreadIf runs ScreenHelper.RunOnUIThread. setTest returns at once while
		/// it is true.
		/// </summary>
		bool refreshInProgress;
		TableSection heatingSection;
		TableSection humSection;
		readonly StackLayout kilnStackLayout;
		TableView tableView;
		TableSection ventilationSection;
		/// <summary>
		/// Cells must exist and have their handlers attached before createControls places them into
		/// sections. The refresh activity is only registered here and is first run from
		/// onAppearing.
		/// </summary>
		public FunctionTestPage (Kiln selectedKilnInKilnStatus) : base (false)
		{
			RootStackLayout.Padding = new Thickness (0);
			this.selectedKilnInKilnStatus = selectedKilnInKilnStatus;

			// One percent formatter instance is shared by all six percentage cells; only the air
			// direction cell gets a different formatter.
			IEntryFormatter percentageEntryFormatter = new PercentEntryFormatter ();
			var kilnLabel = new Label () {
				Text = selectedKilnInKilnStatus.Name
			};
			kilnStackLayout = new StackLayout () {
				Padding = ScreenHelper.GetPadding ()
			};
			kilnStackLayout.Children.Add (kilnLabel);

			startLampCell = new FunctionTestSwitchViewCell (NamedSize.Small, NamedSize.Medium);
			alarmLampCell = new FunctionTestSwitchViewCell (NamedSize.Small, NamedSize.Medium);
			specificAlarmCell = new FunctionTestSwitchViewCell (NamedSize.Small, NamedSize.Medium);
			steamBasinCell = new FunctionTestSwitchViewCell (NamedSize.Small, NamedSize.Medium);
			startLampCell.SwitchToggled += onStartLampCellSwitchToggled;
			alarmLampCell.SwitchToggled += onAlarmLampCellSwitchToggled;
			specificAlarmCell.SwitchToggled += onSpecificAlarmCellSwitchToggled;
			steamBasinCell.SwitchToggled += onSteamBasinCellSwitchToggled;

			valvePositionCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			heatPumpCell = new FunctionTestSwitchViewCell (NamedSize.Small, NamedSize.Medium);

			heatPumpCell.SwitchToggled += onHeatPumpCellSwitchToggled;
			valvePositionCell.EntryChosen += onValvePositionCellEntryChosen;

			fanValueCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			fanAirDirectionCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, new AirDirectionEntryFormatter ());
			fanValueCell.EntryChosen += onFanValueCellEntryChosen;
			fanAirDirectionCell.EntryChosen += onFanAirDirectionCellEntryChosen;

			dehumValueCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			dehumValueCell.EntryChosen += onDehumValueCellEntryChosen;

			hum1ValueCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			hum2ValueCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			humAValueCell = new FunctionTestChooseEntryViewCell (this, NamedSize.Small, NamedSize.Medium, percentageEntryFormatter);
			hum1ValueCell.EntryChosen += onHum1ValueCellEntryChosen;
			hum2ValueCell.EntryChosen += onHum2ValueCellEntryChosen;
			humAValueCell.EntryChosen += onHumAValueCellEntryChosen;
			createControls ();
			// Every cyclic refresh runs tryShowSelectedKiln, which wraps showSelectedKiln in
			// ScreenHelper.TryRefresh.
			CyclicRefreshActivity = tryShowSelectedKiln;
		}

		/// <summary>
		/// The kiln name label goes above the table. The order of sections in TableRoot is the
		/// order they appear on screen.
		/// </summary>
		void createControls ()
		{
			RootStackLayout.Children.Add (kilnStackLayout);
			tableView = new TableView {
				Intent = TableIntent.Form,
				HasUnevenRows = true
			};
			createGeneralSection ();
			createHeatingSection ();
			createFanSection ();
			createDehumSection ();
			createHumSection ();
			tableView.Root = new TableRoot {
				generalSection,
				heatingSection,
				ventilationSection,
				dehumSection,
				humSection
			};

			RootStackLayout.Children.Add (tableView);
		}

		void createDehumSection ()
		{
			// These literal section titles are replaced by localized texts in setLanguageTexts on
			// the first appearance.
			dehumSection = new TableSection ("Entfeuchtung") {
				dehumValueCell
			};
		}

		void createFanSection ()
		{
			ventilationSection = new TableSection ("Ventilatoren") {
				fanValueCell,
				fanAirDirectionCell
			};
		}

		void createGeneralSection ()
		{
			generalSection = new TableSection ("Allgemeine Funktionen") {
				startLampCell,
				alarmLampCell,
				specificAlarmCell,
				steamBasinCell
			};
		}

		void createHeatingSection ()
		{
			heatingSection = new TableSection ("Heizung") {
				valvePositionCell,
				heatPumpCell
			};
		}

		void createHumSection ()
		{
			humSection = new TableSection ("Befeuchtung") {
				hum1ValueCell,
				hum2ValueCell,
				humAValueCell
			};
		}

		/// <summary>
		/// Maps the reported direction to text: VntDir 1 gives the AirDirection1 text, 2 gives
		/// AirDirection2, and any other number gives an empty string. It returns null when the info
		/// is missing, VntDirSpecified is false or VntDir is null. The null and empty results count
		/// as different in the change checks of showFunctionTestValue.
		/// </summary>
		string getFanAirDirectionActual (KilnStateVntInfo vntInfo)
		{
			if (vntInfo != null && vntInfo.VntDirSpecified) {
				if (vntInfo.VntDir != null) {
					if (vntInfo.VntDir == 1) {
						return Helper.GetLangText (LanguageItems.FunctionTestScreen.AirDirection1);
					} else if (vntInfo.VntDir == 2) {
						return Helper.GetLangText (LanguageItems.FunctionTestScreen.AirDirection2);
					} else {
						return string.Empty;
					}
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// Returns null when the info is missing, the Specified flag is false or the value is null;
		/// otherwise it returns the value's ToString. The hum and valve getters below follow the
		/// same pattern, so two missing readings compare as equal in showFunctionTestValue.
		/// </summary>
		string getFanValueActual (KilnStateVntInfo vntInfo)
		{
			if (vntInfo != null && vntInfo.Vnt1ActSpecified) {
				if (vntInfo.Vnt1Act != null) {
					return vntInfo.Vnt1Act.ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// Unlike the other getters, this one floors the flap value before converting it. For
		/// example, 37.8 becomes "37" and -0.5 becomes "-1", so changes within a whole unit do not
		/// trigger a redraw.
		/// </summary>
		string getFlapActual (KilnStateDehumInfo dehumInfo)
		{
			if (dehumInfo != null && dehumInfo.Flap1ActSpecified) {
				if (dehumInfo.Flap1Act != null) {
					return ((int)Math.Floor (dehumInfo.Flap1Act.Value)).ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// Reads Hum1Act under Hum1ActSpecified; it follows the null rules of getFanValueActual.
		/// </summary>
		string getHum1ActValue (KilnStateHumInfo humInfo)
		{
			if (humInfo != null && humInfo.Hum1ActSpecified) {
				if (humInfo.Hum1Act != null) {
					return humInfo.Hum1Act.ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		string getHum2ActValue (KilnStateHumInfo humInfo)
		{
			if (humInfo != null && humInfo.Hum2ActSpecified) {
				if (humInfo.Hum2Act != null) {
					return humInfo.Hum2Act.ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		string getHumAActValue (KilnStateHumInfo humInfo)
		{
			if (humInfo != null && humInfo.HumAActSpecified) {
				if (humInfo.HumAAct != null) {
					return humInfo.HumAAct.ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// The valve position's actual value comes from Heating1 of the heating info, not from any
		/// field named after the valve.
		/// </summary>
		string getValvePositionActual (KilnStateHeatingInfo heatingInfo)
		{
			if (heatingInfo != null && heatingInfo.Heating1Specified) {
				if (heatingInfo.Heating1 != null) {
					return heatingInfo.Heating1.ToString ();
				} else {
					return null;
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// Language texts are set only on the first appearance. Every appearance runs the refresh
		/// immediately, passing true.
		/// </summary>
		void onAppearing ()
		{
			if (FirstAppearance) {
				setLanguageTexts ();
			}
			ExecuteCyclicRefreshActivity (true);
		}

		/// <summary>
		/// The flag is set before the action is handed to the UI thread and cleared in finally, so
		/// it is reset even if RunOnUIThread throws. When condition is false, neither the flag nor
		/// the cells are touched.
		/// </summary>
		void runOnUiThreadIf (bool condition, Action action)
		{
			if (condition) {
				try {
					refreshInProgress = true;
					ScreenHelper.RunOnUIThread (action);
				} finally {
					refreshInProgress = false;
				}
			}
		}

		/// <summary>
		/// Cell labels are passed ModifyColonType.Colon and section headers are not; each cell and
		/// section here receives its text this way.
		/// </summary>
		void setLanguageTexts ()
		{
			SetLanguageText (generalSection, LanguageItems.FunctionTestScreen.GeneralFunctions);
			SetLanguageText (
				startLampCell, LanguageItems.FunctionTestScreen.StartLamp, ModifyColonType.Colon);
			SetLanguageText (
				alarmLampCell, LanguageItems.FunctionTestScreen.AlarmLamp, ModifyColonType.Colon);
			SetLanguageText (
				specificAlarmCell, LanguageItems.FunctionTestScreen.SpecAlarm, ModifyColonType.Colon);
			SetLanguageText (
				steamBasinCell, LanguageItems.FunctionTestScreen.SteamBasin, ModifyColonType.Colon);
			SetLanguageText (heatingSection, LanguageItems.FunctionTestScreen.Heating);
			SetLanguageText (
				valvePositionCell,
				LanguageItems.FunctionTestScreen.ValvePosition,
				ModifyColonType.Colon);
			SetLanguageText (
				heatPumpCell, LanguageItems.FunctionTestScreen.HeatPump, ModifyColonType.Colon);
			SetLanguageText (ventilationSection, LanguageItems.FunctionTestScreen.Fans);
			SetLanguageText (
				fanValueCell, LanguageItems.FunctionTestScreen.FanSpeed, ModifyColonType.Colon);
			SetLanguageText (
				fanAirDirectionCell,
				LanguageItems.FunctionTestScreen.AirDirection,
				ModifyColonType.Colon);
			SetLanguageText (dehumSection, LanguageItems.FunctionTestScreen.Dehumidification);
			SetLanguageText (
				dehumValueCell,
				LanguageItems.FunctionTestScreen.VentOpening,
				ModifyColonType.Colon);
			SetLanguageText (humSection, LanguageItems.FunctionTestScreen.Humidification);
			SetLanguageText (
				hum1ValueCell,
				LanguageItems.FunctionTestScreen.Humidification1,
				ModifyColonType.Colon);
			SetLanguageText (
				hum2ValueCell,
				LanguageItems.FunctionTestScreen.Humidification2,
				ModifyColonType.Colon);
			SetLanguageText (
				humAValueCell,
				LanguageItems.FunctionTestScreen.HumidificationA,
				ModifyColonType.Colon);
		}

		/// <summary>
		/// Shared path for every user change. setValue fills only the one property the handler
		/// changed on a fresh FunctionTestRequest. Calls made while a refresh is writing to the
		/// cells are dropped, so values pushed by the server are not echoed back.
		/// </summary>
		void setTest( Action<FunctionTestRequest> setValue)
		{
			if (refreshInProgress) {
				return;
			}
			// Used only by the catch block; the dialog's own error callback repeats the same
			// literal.
			var errorMsg = "Failed to change value.";
			try {
				// The cyclic refresh is held off while the request is being started, and is
				// released in finally once ShowProgressDialog returns.
				SuspendCyclicRefreshActivity = true;
				var test = new FunctionTestRequest ();
				setValue.Invoke (test);
				MainController.Instance.PlattformManager.ShowProgressDialog (
					"",
					() => {
						// The request is sent for the selected kiln's Id inside the progress
						// dialog's work action.
						ManagerFactory.Instance.FunctionTestManager.SetFunctionTest (
							selectedKilnInKilnStatus.Id,
							test);
					},
					null,
					ex => {
						// An exception raised while sending is reported to the user in an OK-only
						// dialog with the exception message.
						MBAlertDialog.ShowOkOnly (
							this,
							"Failed to change value.",
							ex.Message);
					},
					wasSuccessfull => {
						// The refresh runs whether or not the call succeeded. On failure this
						// restores the cells to the kiln's real values instead of leaving the
						// user's edit on screen.
						ExecuteCyclicRefreshActivity (true);
					});
			} catch (Exception ex) {
				// Covers exceptions thrown while building the request or starting the dialog. They
				// are both shown and logged.
				MBAlertDialog.ShowOkOnlyAsync (this, errorMsg, ex);
				SettingsManager.Instance.LogNow (LogEntryType.Error, errorMsg, ex);
			} finally {
				SuspendCyclicRefreshActivity = false;
			}
		}

		/// <summary>
		/// Redraws five cell groups, each only when its own inputs changed. For example, if only
		/// FanValue moves from 40 to 60, just the ventilation group's condition is true and the
		/// other four groups are left alone. A change in CanUseAndStopFunctionTest redraws every
		/// group, because each one sets IsEnabled from it.
		/// </summary>
		void showFunctionTestValue (FunctionTestInfo functionTestInfo, KilnStatusInfo kilnStatusInfo)
		{
			// The general switches depend only on the function test info, so this group does not
			// check currentKilnStatusInfo.
			runOnUiThreadIf (
				currentFunctionTest == null
				|| currentFunctionTest.CanUseAndStopFunctionTest != functionTestInfo.CanUseAndStopFunctionTest
				|| currentFunctionTest.StartLamp != functionTestInfo.StartLamp
				|| currentFunctionTest.AlarmLamp != functionTestInfo.AlarmLamp
				|| currentFunctionTest.SteamBasin != functionTestInfo.SteamBasin
				|| currentFunctionTest.SpecificAlarm != functionTestInfo.SpecificAlarm,
				() => {
					startLampCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					startLampCell.IsToggled = functionTestInfo.StartLamp;

					alarmLampCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					alarmLampCell.IsToggled = functionTestInfo.AlarmLamp;

					specificAlarmCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					specificAlarmCell.IsToggled = functionTestInfo.SpecificAlarm;

					steamBasinCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					steamBasinCell.IsToggled = functionTestInfo.SteamBasin;
				}
			);

			// The valve cell's target text comes from HeatPumpValue, which is the same property
			// onValvePositionCellEntryChosen writes.
			runOnUiThreadIf (
				currentFunctionTest == null
				|| currentKilnStatusInfo == null
				|| currentFunctionTest.CanUseAndStopFunctionTest != functionTestInfo.CanUseAndStopFunctionTest
				|| currentFunctionTest.HeatPumpValue != functionTestInfo.HeatPumpValue
				|| currentFunctionTest.HeatPump != functionTestInfo.HeatPump
				|| ! object.Equals (getValvePositionActual (currentKilnStatusInfo.HeatingInfo), getValvePositionActual (kilnStatusInfo.HeatingInfo)),
				() => {
					valvePositionCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					valvePositionCell.Text = functionTestInfo.HeatPumpValue.ToString ();
					valvePositionCell.ActualText = getValvePositionActual (kilnStatusInfo.HeatingInfo);

					heatPumpCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					heatPumpCell.IsToggled = functionTestInfo.HeatPump;
				});

			runOnUiThreadIf (
				currentFunctionTest == null
				|| currentKilnStatusInfo == null
				|| currentFunctionTest.CanUseAndStopFunctionTest != functionTestInfo.CanUseAndStopFunctionTest
				|| currentFunctionTest.FanValue != functionTestInfo.FanValue
				|| currentFunctionTest.FanAirDirection != functionTestInfo.FanAirDirection
				|| ! object.Equals (getFanValueActual (currentKilnStatusInfo.VntInfo), getFanValueActual (kilnStatusInfo.VntInfo))
				|| ! object.Equals (getFanAirDirectionActual (currentKilnStatusInfo.VntInfo), getFanAirDirectionActual (kilnStatusInfo.VntInfo)),
				() => {
					
					fanValueCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					fanValueCell.Text = functionTestInfo.FanValue.ToString ();
					fanValueCell.ActualText = getFanValueActual (kilnStatusInfo.VntInfo);
					
					fanAirDirectionCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					// Direction 1 is shown as Lr2Text and any other value as Lr1Text.
					// onFanAirDirectionCellEntryChosen applies the reverse mapping, so the round
					// trip stays consistent.
					if (functionTestInfo.FanAirDirection == 1) {
						fanAirDirectionCell.Text = AirDirectionEntryFormatter.Lr2Text;
					} else {
						fanAirDirectionCell.Text = AirDirectionEntryFormatter.Lr1Text;
					}
					fanAirDirectionCell.ActualText = getFanAirDirectionActual (kilnStatusInfo.VntInfo);
				});

			// The flap comparison uses the floored strings from getFlapActual.
			runOnUiThreadIf (
				currentFunctionTest == null
				|| currentKilnStatusInfo == null
				|| currentFunctionTest.CanUseAndStopFunctionTest != functionTestInfo.CanUseAndStopFunctionTest
				|| currentFunctionTest.DehumValue != functionTestInfo.DehumValue
				|| ! object.Equals (getFlapActual (currentKilnStatusInfo.DehumInfo), getFlapActual (kilnStatusInfo.DehumInfo)),
				() => {
					dehumValueCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					dehumValueCell.Text = functionTestInfo.DehumValue.ToString ();
					dehumValueCell.ActualText = getFlapActual (kilnStatusInfo.DehumInfo);
				});

			// One change in any of the three humidifiers, target or actual, redraws all three
			// cells together.
			runOnUiThreadIf (
				currentFunctionTest == null
				|| currentKilnStatusInfo == null
				|| currentFunctionTest.CanUseAndStopFunctionTest != functionTestInfo.CanUseAndStopFunctionTest
				|| currentFunctionTest.Hum1Value != functionTestInfo.Hum1Value
				|| currentFunctionTest.Hum2Value != functionTestInfo.Hum2Value
				|| currentFunctionTest.HumAValue != functionTestInfo.HumAValue
				|| ! object.Equals (getHum1ActValue (currentKilnStatusInfo.HumInfo), getHum1ActValue (kilnStatusInfo.HumInfo))
				|| ! object.Equals (getHum2ActValue (currentKilnStatusInfo.HumInfo), getHum2ActValue (kilnStatusInfo.HumInfo))
				|| ! object.Equals (getHumAActValue (currentKilnStatusInfo.HumInfo), getHumAActValue (kilnStatusInfo.HumInfo)),
				() => {
					
					hum1ValueCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					hum1ValueCell.Text = functionTestInfo.Hum1Value.ToString ();
					hum1ValueCell.ActualText = getHum1ActValue (kilnStatusInfo.HumInfo);

					hum2ValueCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					hum2ValueCell.Text = functionTestInfo.Hum2Value.ToString ();
					hum2ValueCell.ActualText = getHum2ActValue (kilnStatusInfo.HumInfo);

					humAValueCell.IsEnabled = functionTestInfo.CanUseAndStopFunctionTest;
					humAValueCell.Text = functionTestInfo.HumAValue.ToString ();
					humAValueCell.ActualText = getHumAActValue (kilnStatusInfo.HumInfo);
				});

		}

		/// <summary>
		/// Reloads the kiln status and the function test, updates the cells, and stores both
		/// results as the snapshot for the next comparison.
		/// </summary>
		void showSelectedKiln ()
		{
			var newKilnStatusInfo = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus (
				                       selectedKilnInKilnStatus.Id);
			// A missing status or any main status other than FunctionTest shows an alert and
			// navigates back. The method then returns, so the snapshots are not updated.
			if (newKilnStatusInfo == null ||
			newKilnStatusInfo.StatusMainNetPC != clsEnumsDryingStatusMainNetPC.FunctionTest) {
				MBAlertDialog.ShowOkOnly (
					this,
					"Funktionstest",
					string.Format ("Kiln '{0}' is no longer in function test", selectedKilnInKilnStatus.Name));
				ScreenHelper.RunOnUIThread (() => NavigateBack ());
				return;
			}

			var newFunctionTestInfo = ManagerFactory.Instance.FunctionTestManager.GetFunctionTestInfo (
				                          selectedKilnInKilnStatus.Id);
			// A null function test info skips drawing, but it is still stored. The next refresh
			// then sees currentFunctionTest as null and redraws every group.
			if (newFunctionTestInfo != null) {
				showFunctionTestValue (newFunctionTestInfo, newKilnStatusInfo);
			}
			// In demo mode the results of Clone are kept instead of the returned objects.
			// newKilnStatusInfo is non-null here because of the earlier return.
			if (SettingsManager.Instance.IsDemo && newFunctionTestInfo != null) {
				currentFunctionTest = newFunctionTestInfo.Clone ();
			} else {
				currentFunctionTest = newFunctionTestInfo;
			}
			if (SettingsManager.Instance.IsDemo) {
				currentKilnStatusInfo = newKilnStatusInfo.Clone ();
			} else {
				currentKilnStatusInfo = newKilnStatusInfo;
			}
			// The root control is shown only after the first successful load has filled the cells.
			ScreenHelper.RunOnUIThread (ShowRootControl);
		}

		void tryShowSelectedKiln ()
		{
			// On failure the retry callback runs the cyclic refresh again, passing true.
			ScreenHelper.TryRefresh (
				this,
				showSelectedKiln,
				GetLangText (LanguageItems.Global.RefreshFailed, ModifyColonType.NoChange),
				() => ExecuteCyclicRefreshActivity (true),
				false);
		}

		protected override string GetWindowTitle ()
		{
			return GetLangText (LanguageItems.ActivityTitles.FunctionTest, ModifyColonType.NoChange);
		}

		/// <summary>
		/// The base class runs first, then the page's own first-appearance and refresh logic.
		/// </summary>
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			onAppearing ();
		}

		void onAlarmLampCellSwitchToggled (object sender, EventArgs e)
		{
			// The switch state is read after the toggle, and only AlarmLamp is set on the request.
			setTest(request =>{
				request.AlarmLamp = alarmLampCell.IsToggled;
			});
		}

		void onDehumValueCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			// A request is sent only when Helper.TryVarToInt succeeds with bounds 0 and 100;
			// otherwise the entry is ignored. The same rule applies to every percentage handler
			// below.
			if (Helper.TryVarToInt (dehumValueCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.DehumValue = newValue;
				});
			}
		}

		void onFanAirDirectionCellEntryChosen (object sender, EventArgs e)
		{
			int airDir = 0;
			// Lr2Text maps to 1 and any other text maps to 0, mirroring the display mapping in
			// showFunctionTestValue.
			if (fanAirDirectionCell.Text.Equals (AirDirectionEntryFormatter.Lr2Text)) {
				airDir = 1;
			}
			setTest( request => {
				request.FanAirDirection = airDir;
			});
		}

		void onFanValueCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			if (Helper.TryVarToInt (fanValueCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.FanValue = newValue;
				});
			}
		}

		void onHeatPumpCellSwitchToggled (object sender, EventArgs e)
		{
			// The switch state is read after the toggle, and only HeatPump is set on the request.
			setTest( request => {
				request.HeatPump = heatPumpCell.IsToggled;
			});
		}

		void onHum1ValueCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			if (Helper.TryVarToInt (hum1ValueCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.Hum1Value = newValue;
				});
			}
		}

		void onHum2ValueCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			if (Helper.TryVarToInt (hum2ValueCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.Hum2Value = newValue;
				});
			}
		}

		void onHumAValueCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			if (Helper.TryVarToInt (humAValueCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.HumAValue = newValue;
				});
			}
		}

		void onSpecificAlarmCellSwitchToggled (object sender, EventArgs e)
		{
			setTest(request =>{
				request.SpecificAlarm = specificAlarmCell.IsToggled;
			});
		}

		void onStartLampCellSwitchToggled (object sender, EventArgs e)
		{
			setTest(request =>{
				request.StartLamp = startLampCell.IsToggled;
			});
		}

		void onSteamBasinCellSwitchToggled (object sender, EventArgs e)
		{
			setTest(request =>{
				request.SteamBasin = steamBasinCell.IsToggled;
			});
		}

		void onValvePositionCellEntryChosen (object sender, EventArgs e)
		{
			int newValue;
			// The chosen valve position is sent as HeatPumpValue, the same field its target text
			// is drawn from.
			if (Helper.TryVarToInt (valvePositionCell.Text, out newValue, 0, 100)) {
				setTest(request =>{
					request.HeatPumpValue = newValue;
				});
			}
		}
	}
}
