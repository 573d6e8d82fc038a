/*
 * Shows the alarms of a block picked in a chooser, a button that opens system alarms, and a
 * no-alarms label handled together with the list. The cyclic refresh runs on each appearance and
 * when another block is chosen. It fills the chooser once with the initial block, loads the
 * selected block's alarms from KilnAlarmInfoManager, and swaps the list source on the UI thread.
 * Acknowledging one or all alarms sets SuspendCyclicRefreshActivity for the duration of the helper
 * call and passes ExecuteCyclicRefreshActivity to the helper.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
	public class BlockAlarmPage : PageBase
	{
		#region Fields

		/// <summary>
		/// Read only by the first refresh, when it becomes the chooser's initial selection.
		/// </summary>
		private readonly Guid blockToShowInitially;
		private Button acknowledgeAllAlarmsButton;

		private ListView alarmsListView;
		private Chooser<Block> blockChooser;
		/// <summary>
		/// Guards FillBlockChooser so later refreshes do not refill the chooser.
		/// </summary>
		private bool blockChooserFilled = false;
		private Label noAlarmsLabel;
		private Button showSystemAlarmsButton;

		#endregion Fields

		#region Constructors

		public BlockAlarmPage(Guid blockToShowInitially)
			: base(isModalPage: false)
		{
			this.blockToShowInitially = blockToShowInitially;
			createControls();

			CyclicRefreshActivity = tryShowSelectedBlock;
		}

		#endregion Constructors

		#region Methods

		private void createControls()
		{
			StackLayout chooserStackLayout;
			CreateChooser(LanguageItems.Global.ChooseBlock,
						  onBlockChooserEntryChosen,
						  out chooserStackLayout,
						  out blockChooser);
			RootStackLayout.Children.Add(chooserStackLayout);
			// Not added to RootStackLayout here; it is passed to ShowOrHideNoAlarms along with the
			// list and the label.
			acknowledgeAllAlarmsButton = new Button();
			acknowledgeAllAlarmsButton.Clicked += onAcknowledgeAllAlarmsButtonClicked;
			showSystemAlarmsButton = new Button();
			showSystemAlarmsButton.Clicked += onShowSystemAlarmsButtonClicked;
			RootStackLayout.Children.Add(showSystemAlarmsButton);

			noAlarmsLabel = new Label
							{
								Text = GetLangText(LanguageItems.Global.NoAlarms),
								FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
							};
			// Starts empty; each refresh replaces ItemsSource with a new list.
			alarmsListView = new ListView
							{
								ItemsSource = new List<AlarmListViewItem>(),
								HasUnevenRows = true,
								ItemTemplate = new DataTemplate(typeof(ItemTemplates.AlarmListViewItemTemplate))
							};
			alarmsListView.ItemSelected += onAlarmsListViewItemSelected;
			RootStackLayout.Children.Add(alarmsListView);
		}

		private void onAppearing()
		{
			if (FirstAppearance) setLanguageTexts();
			ExecuteCyclicRefreshActivity(true);
		}

		private void setLanguageTexts()
		{
			SetLanguageText(showSystemAlarmsButton, LanguageItems.Global.ShowAllAlarms);
			SetLanguageText(acknowledgeAllAlarmsButton, LanguageItems.Global.AcknowledgeAllAlarms);
			SetLanguageText(noAlarmsLabel, LanguageItems.Global.NoAlarms, ModifyColonType.NoChange);
		}

		private void showSelectedBlock()
		{
			if (!blockChooserFilled)
			{
				FillBlockChooser(blockChooser, blockToShowInitially);
				blockChooserFilled = true;
			}

			List<AlarmListViewItem> itemSource;
			Block selectedBlock = blockChooser.SelectedItem;
			// With no block selected the source is an empty list, so the no-alarms handling still
			// gets a non-null list.
			if (selectedBlock == null)
				itemSource = new List<AlarmListViewItem>();
			else
			{
				List<KilnAlarmInfo> blockAlarms;
				blockAlarms =
					BusinessLogic.Manager.ManagerFactory.Instance.KilnAlarmInfoManager
							.GetBlockAlarms(selectedBlock.Id);
				itemSource = ScreenHelper.GetAlarmItemSource(blockAlarms, false);
			}
			// Alarms are fetched on the calling thread; only the control updates are marshalled to
			// the UI thread.
			ScreenHelper.RunOnUIThread(() =>
									   {
										   alarmsListView.ItemsSource = itemSource;
										   ScreenHelper.ShowOrHideNoAlarms(RootStackLayout,
																		   alarmsListView,
																		   noAlarmsLabel,
																		   acknowledgeAllAlarmsButton,
																		   itemSource);
										   ShowRootControl();
									   });
		}

		private void tryShowSelectedBlock()
		{
			ScreenHelper.TryRefresh(this,
									 showSelectedBlock,
									 GetLangText(LanguageItems.Global.RefreshFailed),
									 () => ExecuteCyclicRefreshActivity(true));
		}

		#region Overrides of PageBase

		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.BlockAlarm);
		}

		#region Overrides of Page

		protected override void OnAppearing()
		{
			base.OnAppearing();
			onAppearing();
		}

		#endregion Overrides of Page

		#endregion Overrides of PageBase

		#region Events receivers

		private void onAcknowledgeAllAlarmsButtonClicked(object sender, EventArgs e)
		{
			try
			{
				// The finally block resets the flag even if the helper throws, so refreshing
				// resumes afterwards.
				SuspendCyclicRefreshActivity = true;
				ScreenHelper.AcknowledgeAllAlarms(this, alarmsListView, ExecuteCyclicRefreshActivity);
			}
			finally
			{
				SuspendCyclicRefreshActivity = false;
			}
		}

		private void onAlarmsListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			try
			{
				// Same suspend-and-restore pattern as acknowledge-all; the selected item is cast
				// with as, so any other type arrives as null.
				SuspendCyclicRefreshActivity = true;
				ScreenHelper.AcknowledgeSelectedAlarm(this,
													  alarmsListView,
													  e.SelectedItem as AlarmListViewItem,
													  ExecuteCyclicRefreshActivity);
			}
			finally
			{
				SuspendCyclicRefreshActivity = false;
			}
		}

		private void onBlockChooserEntryChosen(object sender, EventArgs e)
		{
			// A choice made while a refresh is already running does not start a second one.
			if (!CyclicRefreshActivityInProgress)
				ExecuteCyclicRefreshActivity();
		}

		private void onShowSystemAlarmsButtonClicked(object sender, EventArgs e)
		{
			// Hands this page to the controller, which opens the system alarm view.
			MainController.Instance.ShowSystemAlarms(this);
		}

		#endregion Events receivers

		#endregion Methods
	}
}
