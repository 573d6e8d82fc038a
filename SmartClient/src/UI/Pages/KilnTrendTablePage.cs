using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using OxyPlot;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Zeigt alle im Hot-Key festgelegten Trendwerte in einer Tabelle an.
	/// Die Seite unterstützt lange Kurvenzeiträume und bietet einen Button, um weitere Einträge an die Tabelle anzuhängen.
	/// Lässt man die Seite am Bildschirm, wird zyklisch eine Aktualisierung durchgeführt.
	/// </summary>
	public class KilnTrendTablePage : PageBase
	{
		/// <summary>
		/// Ein ItemId und ein Wert.
		/// </summary>
		private class ItemIdPlusValue
		{
			/// <summary>
			/// Die ItemId (Zahl für den Trend).
			/// </summary>
			public int ItemId { get; }

			/// <summary>
			/// Die Trend-Farbe.
			/// </summary>
			public Color? TrendColor { get; }

			/// <summary>
			/// Der Wert.
			/// </summary>
			public string Value { get; set; }

			/// <summary>
			/// Initialisiert die Instanz.
			/// </summary>
			/// <param name="itemId">gibt die ItemId (Zahl für den Trend) vor.</param>
			/// <param name="value">gibt den Wert vor.</param>
			/// <param name="trendColor">gibt die Trend-Farbe vor.</param>
			public ItemIdPlusValue(int itemId, string value, Color? trendColor = null)
			{
				ItemId = itemId;
				Value = value;
				TrendColor = trendColor;
			}
		}

		/// <summary>
		/// Enthält die anfängliche Kiln.
		/// </summary>
		private readonly string kilnToShowInitially;

		/// <summary>
		/// Zeigt alle auswählbaren Kilns an.
		/// </summary>
		private Chooser<Kiln> kilnChooser;

		/// <summary>
		/// Gibt an, ob der Kiln-Chooser mit Werten gefüllt wurde.
		/// </summary>
		private bool kilnChooserFilled;

		/// <summary>
		/// Die maximale Zahl Tabelleneinträge.
		/// </summary>
		private int maxReloadEntries;

		/// <summary>
		/// Der Inhalt der Tabellenkopfzeile.
		/// </summary>
		private StackLayout tableHeaderStackLayout;

		/// <summary>
		/// Der Inhalt der Tabelle.
		/// </summary>
		private StackLayout tableStackLayout;

		/// <summary>
		/// Gibt an, ob es einen Eintrag im LoginMenü gibt.
		/// </summary>
		protected override bool HasLoginMenuEntry => false;

		/// <summary>
		/// Gibt an, ob es einen Options-Eintrag gibt.
		/// </summary>
		protected override bool HasOptionsMenuEntry => false;

		/// <summary>
		/// Initialisiert die Instanz.
		/// </summary>
		/// <param name="kilnToShowInitially">Die anfänglich anzuzeigende Kiln;</param>
		public KilnTrendTablePage(string kilnToShowInitially)
							: base(false)
		{
			this.kilnToShowInitially = kilnToShowInitially;

			// The refresh delegate is assigned only after the controls exist, because a refresh
			// writes into the table layouts and the chooser.
			createControls();

			this.CyclicRefreshActivity = tryShowSelectedKiln;
		}

		/// <summary>
		/// Erzeugt benötigte Elemente.
		/// </summary>
		private void createControls()
		{
			StackLayout chooserStackLayout;
			CreateChooser<Kiln>(SmartClient.DomainItems.LanguageItems.Global.ChooseKiln, onKilnChooserEntryChosen, out chooserStackLayout, out kilnChooser);
			RootStackLayout.Children.Add(chooserStackLayout);

			// The header sits outside the scroll view, so the column titles stay visible while the
			// rows scroll.
			ScrollView tableScrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand, Orientation = ScrollOrientation.Vertical };

			tableHeaderStackLayout = new StackLayout { Orientation = StackOrientation.Vertical, BackgroundColor = App.LightBackgroundColor };
			RootStackLayout.Children.Add(tableHeaderStackLayout);

			tableStackLayout = new StackLayout { Orientation = StackOrientation.Vertical, BackgroundColor = App.LightBackgroundColor };

			tableScrollView.Content = tableStackLayout;
			RootStackLayout.Children.Add(tableScrollView);
		}

		/// <summary>
		/// Hängt Einträge an die Tabelle an.
		/// </summary>
		/// <param name="tableEntries">gibt die anzuhängenden Einträge vor.</param>
		private void extendTable(List<KeyValuePair<DateTime, IList<ItemIdPlusValue>>> tableEntries)
		{
			// vorige Buttons finden
			ButtonWithTag moreButton = null;
			// The table's last child is the "more" button whenever one was added earlier; a data
			// row is not a ButtonWithTag, so the cast gives null.
			if (tableStackLayout.Children.Count > 0)
			{
				moreButton = tableStackLayout.Children[tableStackLayout.Children.Count - 1] as ButtonWithTag;
			}

			// letzten vorigen Button entfernen
			if (moreButton != null)
			{
				// The button is taken off before the new rows are appended, so it ends up below
				// them again.
				tableStackLayout.Children.Remove(moreButton);
			}

			// Einträge anhängen
			for (int i = 0; i < maxReloadEntries && i < tableEntries.Count; i++)
			{
				View row = getRow(tableEntries[i]);
				tableStackLayout.Children.Add(row);
			}

			// Einträge entfernen
			tableEntries.RemoveRange(0, Math.Min(maxReloadEntries, tableEntries.Count));

			// Weitere Einträge?
			if (tableEntries.Count > 0)
			{
				// Neuen Button
				if (moreButton == null)
				{
					// The Tag is the remaining-rows list itself, not a copy; onMoreButtonClicked
					// reads it back from there.
					moreButton = new ButtonWithTag { Text = GetLangText(LanguageItems.TrendTableScreen.More), Tag = tableEntries };
					moreButton.Clicked += onMoreButtonClicked;
				}
				tableStackLayout.Children.Add(moreButton);
			}
		}

		/// <summary>
		/// Liefert den angezeigten Trend-Wert.
		/// </summary>
		/// <param name="trendValue">gibt den rohen Trend-Wert vor.</param>
		/// <param name="valueDivisor">gibt den auf den Trend-Wert anzuwendenden Divisor vor.</param>
		/// <returns>den angezeigten Trend-Wert.</returns>
		private string getFormattedTrendValue(int trendValue, int valueDivisor)
		{
			// bei Divisor 1 -> Integer ohne Nachkommastellen
			if (valueDivisor == 1)
			{
				// With divisor 1 the raw value is shown as a whole number, e.g. 57 -> "57".
				return Helper.FormatNumber(trendValue, 0);
			}
			// Any other divisor gives one decimal place, e.g. 573 / 10 -> "57.3"; a divisor of 0
			// is not guarded here.
			return Helper.FormatNumber((double)trendValue / valueDivisor, 1);
		}

		/// <summary>
		/// Liefert die Header-Zeile.
		/// </summary>
		/// <param name="firstHeader">gibt die erste Spalte vor</param>
		/// <param name="valueHeaders">gibt den Rest der Spalten vor</param>
		/// <returns>die Header-Zeile.</returns>
		private View getHeader(string firstHeader, List<ItemIdPlusValue> valueHeaders)
		{
			// Kombinieren
			var texts = valueHeaders.Select(h => h.Value).ToList();
			texts.Insert(0, firstHeader);

			// Erstellen
			return GridCreator.GetGrid(texts,
										texts.Select(t => 1d).ToList(),
										NamedSize.Small,
										FontAttributes.Bold,
										true,
										false,
										LayoutOptions.Center,
										out _,
										true);
		}

		/// <summary>
		/// Liefert eine Zeile.
		/// </summary>
		/// <param name="entry">gibt den Eintrag vor</param>
		/// <returns>die Zeile.</returns>
		private View getRow(KeyValuePair<DateTime, IList<ItemIdPlusValue>> entry)
		{
			// Kombinieren
			var texts = entry.Value.Select(v => v.Value).ToList();
			texts.Insert(0, Helper.FormatDateTime(entry.Key, false));

			// Erstellen
			View result = GridCreator.GetGrid(texts,
											texts.Select(t => 1d).ToList(),
											NamedSize.Small,
											FontAttributes.None,
											false,
											false,
											LayoutOptions.Center,
											out List<Label> cellLabels,
											false);
			result.BackgroundColor = App.LightBackgroundColor;
			// The first cell holds the timestamp and keeps the plain text colour; the other cells
			// take their trend's colour.
			if (cellLabels.Count > 0)
			{
				cellLabels[0].TextColor = App.LightTextColor;
				cellLabels[0].BackgroundColor = App.LightBackgroundColor;
			}
			for (int i = 1; i < cellLabels.Count; i++)
			{
				// Cell i matches value i - 1 because the timestamp was inserted at position 0.
				// This relies on the row's values being in the same order as the header columns.
				var color = entry.Value[i - 1].TrendColor;
				if (color.HasValue)
				{
					cellLabels[i].TextColor = color.Value;
				}
				else
				{
					cellLabels[i].TextColor = App.LightTextColor;
				}
				cellLabels[i].BackgroundColor = App.LightBackgroundColor;
			}

			// Ergebnis
			return result;
		}

		/// <summary>
		/// Liefert ein kürzeres Caption.
		/// </summary>
		/// <param name="trendId">gibt die Trend-ID vor.</param>
		/// <param name="longCaption">gibt das lange Caption vor.</param>
		/// <param name="langCode">Gibt die Sprache vor.</param>
		/// <returns>das kürzere Caption.</returns>
		private string getShortCaption(int trendId, string longCaption, string langCode)
		{
			// The short German abbreviations exist only for "DE"; other languages keep the long
			// caption and only move the unit onto its own line.
			if (langCode.Equals("DE"))
			{
				// Zonen
				if (trendId >= 24 && trendId <= 33)
				{
					return longCaption.Replace("Holzfeuchte-", "HF-").Replace(" [%]", Environment.NewLine + "[%]");
				}

				// Weitere
				switch (trendId)
				{
					case 1:
						return "TRF" + Environment.NewLine + "[%]";

					case 2:
						return "T-Soll" + Environment.NewLine + "[°C]";

					case 7:
						return "EFK" + Environment.NewLine + "[%]";

					case 60:
						return "T-Reg." + Environment.NewLine + "[°C]";

					case 13:
						return "T-Rampe" + Environment.NewLine + "[°C]";

					case 44:
						return "uGL-Soll" + Environment.NewLine + "[%]";

					case 61:
						return "uGL-Reg." + Environment.NewLine + "[%]";

					default:
						return longCaption;
				}
			}

			// Längere Version
			return longCaption.Replace(" [%]", Environment.NewLine + "[%]").Replace(" [°C]", Environment.NewLine + "[°C]");
		}

		/// <summary>
		/// Liefert Tabelleneinträge und die Kopfwerte.
		/// </summary>
		/// <param name="trendIds">gibt die Trend-IDs vor.</param>
		/// <param name="valueHeaders">erhält die Kopfwerte.</param>
		/// <returns>Tabelleneinträge.</returns>
		private IOrderedEnumerable<KeyValuePair<DateTime, IList<ItemIdPlusValue>>> getTableEntries(List<int> trendIds, out List<ItemIdPlusValue> valueHeaders)
		{
			// Einträge
			IDictionary<DateTime, IList<ItemIdPlusValue>> tableEntries = new Dictionary<DateTime, IList<ItemIdPlusValue>>();

			// Zeitspanne
			DateTime from = DateTime.Now.AddHours(-1 * SettingsManager.Instance.TrendDuration);

			// Lang-Code
			string langCode = SettingsManager.Instance.LanguageIsoCode;

			// Trenddaten
			ITrendManager trendManager = ManagerFactory.Instance.TrendManager;
			var trends = trendManager.GetCurrentTrendData(kilnChooser.SelectedItem, from, trendIds);
			var attributes = trendManager.GetTrendAttributes(trendIds, langCode);

			// Werte
			valueHeaders = new List<ItemIdPlusValue>();
			List<ItemIdPlusValue> headers = valueHeaders;
			// A header is built for every requested trend ID, even when that trend has no data in
			// the time span.
			trendIds.ForEach(trendId =>
			{
				// Attribute ermitteln
				Helper.GetTrendAttributes(attributes, trendId, out string caption, out OxyColor color, out int valueDivisor);
				caption = getShortCaption(trendId, caption, langCode);

				// Spalten-Header ermitteln
				headers.Add(new ItemIdPlusValue(trendId, caption, Color.FromRgb(color.R, color.G, color.B)));
			});

			// Einträge
			trends.ToList().ForEach(trend =>
			{
				// Rows are grouped by exact timestamp. A new row gets an empty cell for each
				// header column, so each value goes under its own trend's column even when another
				// trend has no sample at this timestamp.
				Helper.GetTrendAttributes(attributes, trend.ItemId, out _, out OxyColor color, out int valueDivisor);
				if (!tableEntries.TryGetValue(trend.TimeStamp, out IList<ItemIdPlusValue> row))
				{
					row = headers.Select(header => new ItemIdPlusValue(header.ItemId, string.Empty, header.TrendColor)).ToList();
					tableEntries.Add(trend.TimeStamp, row);
				}

				// Eintrag bereits vorhanden?
				var entry = row.FirstOrDefault(v => v.ItemId == trend.ItemId);
				// If the same item appears twice at one timestamp, the later value overwrites the
				// earlier one and no second cell is added.
				if (entry != null)
				{
					entry.Value = getFormattedTrendValue(trend.Value, valueDivisor);
					return;
				}

				// Eintrag hinzufügen
				row.Add(new ItemIdPlusValue(trend.ItemId,
											getFormattedTrendValue(trend.Value, valueDivisor),
											Color.FromRgb(color.R, color.G, color.B)));
			});

			// Ergebnis (absteigend sortiert)
			return tableEntries.OrderByDescending(pair => pair.Key);
		}

		/// <summary>
		/// Wird ausgeführt, wenn die Seite erscheint.
		/// </summary>
		private void onAppearing()
		{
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
		}

		/// <summary>
		/// Zeigt die gemäß Einstellung letzten Trendwerte an.
		/// </summary>
		private void showSelectedKiln()
		{
			// Kilns in Kiln-Chooser laden
			// (nachdem die erste Aktualisierung von der Verbindung initiiert wurde)
			if (!kilnChooserFilled)
			{
				// The chooser is filled only on the first refresh, so a kiln the user picks later
				// is not reset to the initial kiln.
				FillKilnChooser(kilnChooser, kilnToShowInitially, null);
				kilnChooserFilled = true;
			}

			// Trenddaten
			var sw1 = new Stopwatch();
			sw1.Start();
			var trendIds = SettingsManager.Instance.TrendIdsToDisplayInTable;
			// The entries are built off the UI thread; only the view changes below run on the UI
			// thread.
			var tableEntries = getTableEntries(trendIds, out List<ItemIdPlusValue> valueHeaders).ToList();

			// maximale Zahl Tabelleneinträge
			// dzt. = Ahnl automatische Diagrammerstellung
			if (SettingsManager.Instance.IsDemo && tableEntries.Count <= 36)
			{
				maxReloadEntries = (tableEntries.Count / 2) + 1;
			}
			else
			{
				maxReloadEntries = 36;
			}
			sw1.Stop();

			// GUI
			var sw2 = new Stopwatch();
			sw2.Start();
			ScreenHelper.RunOnUIThread(() =>
			{
				// Header-Zeile
				var headerView = getHeader(GetLangText(LanguageItems.TrendTableScreen.TimeStamp), valueHeaders);
				tableHeaderStackLayout.Children.Clear();
				tableHeaderStackLayout.Children.Add(headerView);

				// Tabelleneintäge
				tableStackLayout.Children.Clear();
				extendTable(tableEntries);
				sw2.Stop();

				// Root-Control anzeigen
				ShowRootControl();
			});
		}

		/// <summary>
		/// Zeigt die Trend-Fläche mit dem ausgewählten Kiln neu an.
		/// </summary>
		private void tryShowSelectedKiln()
		{
			ScreenHelper.TryRefresh(this,
									showSelectedKiln,
									GetLangText(DomainItems.LanguageItems.Global.RefreshFailed),
									() => ExecuteCyclicRefreshActivity(true),
									true);
		}

		/// <summary>
		/// Liefert die benutzerdefinierten Einträge im Options-Menü.
		/// </summary>
		/// <returns>die benutzerdefinierten Einträge im Options-Menü.</returns>
		protected override List<string> GetCustomOptionMenuItems()
		{
			return new List<string> { GetLangText(DomainItems.LanguageItems.ActivityTitles.TrendPreset) };
		}

		/// <summary>
		/// Liefert den Fenster-Titel.
		/// </summary>
		/// <returns>den Fenster-Titel.</returns>
		protected override string GetWindowTitle()
		{
			return GetLangText(DomainItems.LanguageItems.ActivityTitles.KilnTrend);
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
		/// Wird ausgeführt, wenn ein Eintrag im Options-Menü gewählt wurde.
		/// </summary>
		/// <param name="action">gibt den gewählten Eintrag vor.</param>
		protected override void OnInfoMenuItemClicked(string action)
		{
			if (action == GetLangText(DomainItems.LanguageItems.ActivityTitles.TrendPreset))
			{
				MainController.Instance.ShowTrendSelection(this, true);
			}
			else
			{
				base.OnInfoMenuItemClicked(action);
			}
		}

		/// <summary>
		/// Wird ausgeführt, wenn im Kilns-Chooser ein Eintrag gewählt wurde.
		/// </summary>
		/// <param name="sender">Das Control (der Button)</param>
		/// <param name="e">Ereignisargumente</param>
		private void onKilnChooserEntryChosen(object sender, EventArgs e)
		{
			// A kiln change during a running refresh starts no second one; the chooser selection
			// is read by the next cycle.
			if (!CyclicRefreshActivityInProgress)
			{
				ExecuteCyclicRefreshActivity(true);
			}
		}

		/// <summary>
		/// Wird ausgeführt, wenn der Mehr-Button geklickt wurde.
		/// </summary>
		/// <param name="sender">Das Control (der Button)</param>
		/// <param name="e">Ereignisargumente</param>
		private void onMoreButtonClicked(object sender, EventArgs e)
		{
			if (sender is ButtonWithTag button)
			{
				// weitere Einträge an die Tabelle anhängen
				if (button.Tag is List<KeyValuePair<DateTime, IList<ItemIdPlusValue>>> tableEntries)
				{
					var mainWindowHandle = MainController.Instance.PlattformManager.GetMainWindowHandle();
					MainController.Instance.PlattformManager.ShowProgressDialog(string.Empty,
																				() => ScreenHelper.RunOnUIThread(() => extendTable(tableEntries)),
																				null,
																				ex => MBAlertDialog.ShowOkOnly(this, GetLangText(DomainItems.LanguageItems.Global.RefreshFailed), ex.Message, null),
																				null,
																				mainWindowHandle);
				}
			}
		}
	}
}
