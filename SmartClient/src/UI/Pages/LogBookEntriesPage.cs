using System;
using System.Linq;
using BusinessLogic = SmartClient.BusinessLogic;
using Xamarin.Forms;
using DomainItems = SmartClient.DomainItems;
using System.Collections.Generic;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Stellt eine Seite mit Logbuch-Einträgen dar.
	/// </summary>
    public class LogBookEntriesPage : PageBase
    {
		/// <summary>
		/// Enthält den Plattform-Manager.
		/// </summary>
		private readonly BusinessLogic.Interfaces.IPlattformManager plattformManager;

		/// <summary>
		/// Enthält den Logbuch-Manager.
		/// </summary>
		private readonly BusinessLogic.Interfaces.ILogBookManager logBookManager;

		/// <summary>
		/// Enthält den angezeigten Kiln.
		/// </summary>
		private readonly DomainItems.Kiln kilnToShow;

		/// <summary>
		/// Zeigt die Logbuch-Einträge.
		/// </summary>
		private ListView entriesListView;

		/// <summary>
		/// Zeigt an,
		/// dass keine Logbuch-Einträge vorhanden sind.
		/// </summary>
		private Label noEntriesLabel;

		/// <summary>
		/// Erlaubt das Hinzufügen eines neuen Eintrags.
		/// </summary>
		private Button newEntryButton;

		/// <summary>
		/// Initialisiert die Instanz.
		/// </summary>
		/// <param name="kilnToShow">Der anfänglich anzuzeigende Kiln</param>
		public LogBookEntriesPage(DomainItems.Kiln kilnToShow)
						     : base(false)
		{
            this.kilnToShow = kilnToShow;
			// Both managers are fetched once here and stored, although showSelectedKiln asks the
			// factory again.
			this.plattformManager = MainController.Instance.PlattformManager;
			this.logBookManager = BusinessLogic.Manager.ManagerFactory.Instance.LogBookManager;

			createControls();

			// The refresh is set after createControls because showSelectedKiln uses the list view
			// and the label created there.
			this.CyclicRefreshActivity = tryShowSelectedKiln;
		}

		/// <summary>
		/// Erzeugt benötigte Elemente.
		/// </summary>
		private void createControls()
		{
			// Trockner
			RootStackLayout.Children.Add(new Label { Text = kilnToShow.Name });
            
			// Neuer Eintrag
			newEntryButton = new Button();
			newEntryButton.Clicked += onNewEntryButtonClicked;
			RootStackLayout.Children.Add(newEntryButton);

			// noEntriesLabel
			noEntriesLabel = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), };

			// Data-View
			entriesListView = new ListView()
			{
				ItemsSource = new List<DomainItems.LogBookEntryListViewItem>(),
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate(typeof(UI.ItemTemplates.LogBookEntryListViewItemTemplate)),
			};
			entriesListView.ItemSelected += onEntriesListViewItemSelected;
			RootStackLayout.Children.Add(entriesListView);
		}

		/// <summary>
		/// Liefert den Info-Text
		/// </summary>
		/// <param name="entry">gibt den Log-Eintrag vor</param> 
		/// <returns>Der Info-Text.</returns>
		private FormattedString getInfoText(DomainItems.LogBookEntryOut entry)
		{
			FormattedString str = new FormattedString();
			double fontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

			// Log-Text-Id/Liste, Kategorie-Id, Priorität-Id
			str.Spans.Add(new Span { FontSize = fontSize, Text = BusinessLogic.Helper.VarToStr(entry.State == null ? string.Empty : entry.State.Name) });
			str.Spans.Add(new Span { FontSize = fontSize, Text = ", " + BusinessLogic.Helper.VarToStr(entry.Type == null ? string.Empty : entry.Type.Name) });
			str.Spans.Add(new Span { FontSize = fontSize, Text = ", " + BusinessLogic.Helper.VarToStr(entry.Priority == null ? string.Empty : entry.Priority.Name) });

			// Neue Zeile
			str.Spans.Add(new Span { Text = Environment.NewLine });

			// Benutzername
			str.Spans.Add(new Span { FontSize = fontSize, Text = BusinessLogic.Helper.VarToStr(entry.ChangedByUser) });

			// Datum
			if (entry.ChangedDate != null)
			{
				str.Spans.Add(new Span { FontSize = fontSize, Text = ", " + BusinessLogic.Helper.FormatDateTime(entry.ChangedDate.Value, false) });
			}

			return str;
		}

		/// <summary>
		/// Liefert den kurzen Text.
		/// </summary>
		/// <param name="entry">gibt den Log-Eintrag vor</param>
		/// <returns>Der kurze Text.</returns>
		private FormattedString getShortText(DomainItems.LogBookEntryOut entry)
		{
			FormattedString str = new FormattedString();
			double fontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

			// !
			if (entry.Priority != null && entry.Priority.Priority == DomainItems.EnumLogBookPriority.High)
			{
				str.Spans.Add(new Span { FontSize = fontSize, FontAttributes = FontAttributes.Bold, Text = "! ", ForegroundColor = Color.Red });
			}

			// Text
			str.Spans.Add(new Span { FontSize = fontSize, FontAttributes = FontAttributes.Bold, Text = BusinessLogic.Helper.VarToStr(entry.ShortText) });

			return str;
		}

		/// <summary>
		/// Wird ausgeführt, wenn die Seite erscheint.
		/// </summary>
		private void onAppearing()
		{
			// Wenn die Seite erstmalig erscheint, werden die Sprachtexte gesetzt.
			if (FirstAppearance)
			{
				setLanguageTexts();
			}

			// Aktualisieren
			ExecuteCyclicRefreshActivity(true);
		}

		/// <summary>
		/// Setzt die Sprachtexte.
		/// </summary>
		private void setLanguageTexts()
		{
			SetLanguageText(newEntryButton, DomainItems.LanguageItems.LogBookEntriesPage.NewEntry);
			// The no-entries text is set only on first appearance, because the language is applied
			// once per page.
			noEntriesLabel.Text = GetLangText(DomainItems.LanguageItems.LogBookEntriesPage.NoEntries);
		}

		/// <summary>
		/// Lädt die Logbucheinträge und führt sie an.
		/// </summary>
		private void showSelectedKiln()
		{
			var logBookEntries = BusinessLogic.Manager.ManagerFactory.Instance.LogBookManager.GetOpenLogBookEntries(kilnToShow.Id);

			// Data-View
			var listViewItemSource = logBookEntries.OrderBy(info => info.Number).Select(entry => new DomainItems.LogBookEntryListViewItem(entry.Id, getShortText(entry), getInfoText(entry))).ToList();

			ScreenHelper.RunOnUIThread(() =>
			{
				entriesListView.ItemsSource = listViewItemSource;
				// The label is added or removed depending on whether any entries exist.
				ScreenHelper.ShowOrHideNoLogBookEntries(RootStackLayout, entriesListView, noEntriesLabel, listViewItemSource.Any());
				ShowRootControl();
			});
		}

		/// <summary>
		/// Zeigt die Log-Einträge mit dem ausgewählten Kiln neu an.
		/// </summary>
		private void tryShowSelectedKiln()
		{
			ScreenHelper.TryRefresh(this,
									showSelectedKiln,
									GetLangText(DomainItems.LanguageItems.Global.RefreshFailed),
									() => ExecuteCyclicRefreshActivity(true),
									false);
		}

		/// <summary>
		/// Liefert den Fenster-Titel.
		/// </summary>
		/// <returns>den Fenster-Titel.</returns>
		protected override string GetWindowTitle()
		{
			return GetLangText(DomainItems.LanguageItems.ActivityTitles.LogBook);
		}

		/// <summary>
		/// Wird ausgeführt, wenn die Seite erscheint.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			onAppearing();
		}

		/// <summary>
		/// Wird ausgeführt, wenn im Data-View ein Eintrag ausgewählt wurde.
		/// </summary>
		/// <param name="sender">Das Control (die ListView)</param>
		/// <param name="e">Ereignisargumente</param>
		private void onEntriesListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem is DomainItems.LogBookEntryListViewItem selectedLogBookEntry)
			{
				// The selection is cleared straight away so that tapping the same entry again
				// raises ItemSelected again. That reset call itself comes back with a null
				// SelectedItem, which the type check above ignores.
				entriesListView.SelectedItem = null;

				// Seite anzeigen
				MainController.Instance.ShowUpdateLogBookEntry(this, kilnToShow, selectedLogBookEntry.LogBookEntryId);
			}
		}

		/// <summary>
		/// Wird ausgeführt, wenn der Neu-Button geklickt wurde.
		/// </summary>
		/// <param name="sender">Das Control (Der Button)</param>
		/// <param name="e">Ereignisargumente</param>
		private void onNewEntryButtonClicked(object sender, EventArgs e)
		{
			// Seite anzeigen
			MainController.Instance.ShowAddLogBookEntry(this, kilnToShow);
		}
	}
}
