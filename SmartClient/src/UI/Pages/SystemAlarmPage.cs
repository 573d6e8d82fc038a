using System;
using System.Collections.Generic;
using Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.ItemTemplates;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Classe 'SystemAlarmPage' utilisée pour afficher l'écran des alarmes système
	/// </summary>
	public class SystemAlarmPage : PageBase
	{
		private Button acknowledgeAllAlarmsButton;
		private ListView alarmsListView;
		private Label noAlarmsLabel;

		#region Constructor / Destructor

		/// <summary>
		/// Constructeur de la classe 'SystemAlarmPage'
		/// </summary>
		public SystemAlarmPage()
			: base(false)
		{
			createControls();
			CyclicRefreshActivity = tryShowSystemAlarms;
		}

		#endregion Constructor / Destructor

		#region Private Methods

		/// <summary>
		/// Méthode utilisée pour créer les contrôles
		/// </summary>
		private void createControls()
		{
			// The button is built here but not added to the layout;
			// ScreenHelper.ShowOrHideNoAlarms receives it and the label on each refresh.
			acknowledgeAllAlarmsButton = new Button();
			acknowledgeAllAlarmsButton.Clicked += onAcknowledgeAllAlarmsButtonClicked;
			noAlarmsLabel = new Label
			{
				Text = GetLangText(LanguageItems.Global.NoAlarms),
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
			};
			alarmsListView = new ListView
			{
				ItemsSource = new List<AlarmListViewItem>(),
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate(typeof(AlarmListViewItemTemplate))
			};
			alarmsListView.ItemSelected += onAlarmsListViewItemSelected;
			RootStackLayout.Children.Add(alarmsListView);
		}

		private void onAppearing()
		{
			if (FirstAppearance)
			{
				setLanguageTexts();
			}

			// Alarms are reloaded each time the page appears, not only the first time, so
			// acknowledgements made elsewhere show up.
			ExecuteCyclicRefreshActivity(true);
		}

		/// <summary>
		/// Méthode utilisée pour configurer les textes état de chargement
		/// </summary>
		private void setLanguageTexts()
		{
			SetLanguageText(acknowledgeAllAlarmsButton, LanguageItems.Global.AcknowledgeAllAlarms);
			SetLanguageText(noAlarmsLabel, LanguageItems.Global.NoAlarms, ModifyColonType.NoChange);
		}

		/// <summary>
		/// Méthode utilisée pour afficher les alarmes du four
		/// </summary>
		private void showSystemAlarms()
		{
			// The alarms are fetched on the refresh thread, and only the list update is moved to
			// the UI thread.
			var alarms = ManagerFactory.Instance.KilnAlarmInfoManager.GetAlarms();
			var itemSource = ScreenHelper.GetAlarmItemSource(alarms, false);
			ScreenHelper.RunOnUIThread(() =>
			{
				alarmsListView.ItemsSource = itemSource;
				// Runs after the new source is assigned, so the decision between list and
				// no-alarms label uses the current alarms.
				ScreenHelper.ShowOrHideNoAlarms(RootStackLayout, alarmsListView, noAlarmsLabel, acknowledgeAllAlarmsButton, itemSource);
				ShowRootControl();
			});
		}

		/// <summary>
		/// Méthode privée utilisée pour essayer de rafraîchir la liste courante
		/// </summary>
		private void tryShowSystemAlarms()
		{
			ScreenHelper.TryRefresh(this, showSystemAlarms, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity(true), false);
		}

		#endregion Private Methods

		#region IActivityBaseEvents Implementation

		/// <summary>
		/// Méthode surchargée pour définir le texte à afficher dans la barre de navigation
		/// </summary>
		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.SystemAlarm);
		}

		/// <summary>
		///  Méthode surchargée pour gérer l'apparition de la page
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			onAppearing();
		}

		#endregion IActivityBaseEvents Implementation

		#region AcknowledgeAlarm

		/// <summary>
		/// Méthode privée utilisée pour acquitter toutes les alarmes
		/// </summary>
		private void onAcknowledgeAllAlarmsButtonClicked(object sender, EventArgs e)
		{
			try
			{
				// Cyclic refresh is suspended while acknowledging so that a refresh cannot replace
				// the list during the operation; finally always resumes it, even when
				// acknowledging throws.
				SuspendCyclicRefreshActivity = true;
				ScreenHelper.AcknowledgeAllAlarms(this, alarmsListView, ExecuteCyclicRefreshActivity);
			}
			finally
			{
				SuspendCyclicRefreshActivity = false;
			}
		}

		/// <summary>
		/// Méthode privée utilisée pour traîter l'état actuel d'une alarme
		/// </summary>
		private void onAlarmsListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			try
			{
				SuspendCyclicRefreshActivity = true;
				// SelectedItem is null after the list is cleared or the selection reset; passing
				// it on as null is left to ScreenHelper.
				ScreenHelper.AcknowledgeSelectedAlarm(this, alarmsListView, e.SelectedItem as AlarmListViewItem, ExecuteCyclicRefreshActivity);
			}
			finally
			{
				SuspendCyclicRefreshActivity = false;
			}
		}

		#endregion AcknowledgeAlarm
	}
}
