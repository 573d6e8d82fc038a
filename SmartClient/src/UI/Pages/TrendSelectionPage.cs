using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.ItemTemplates;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Classe dérivée de la classe 'SelectionPage' utilisée pour afficher l'écran pour sélectionner les trends
	/// </summary>
	public class TrendSelectionPage : SelectionPage<SelectionListViewItemTemplate>
	{
		private readonly bool showSelectionForTable;

		#region Constructor

		/// <summary>
		/// Constructeur de la classe dérivée
		/// </summary>
		/// <param name="showSelectionForTable">'divide si'-il s'agit de la sélection d'éléments pour le tableau</param>
		public TrendSelectionPage(bool showSelectionForTable)
			: base(
				true,
				false,
				false,
				true)
		{
			this.showSelectionForTable = showSelectionForTable;
		}

		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Méthode surchargée pour définir le texte à afficher dans la barre de navigation
		/// </summary>
		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.TrendPreset);
		}

		/// <summary>
		/// Méthode surchargée abstraite pour charger le contenu principal
		/// </summary>
		protected override void OnLoad(out ObservableCollection<SelectionListViewItem> itemSource)
		{
			var iso = SettingsManager.Instance.LanguageIsoCode;
			// All trend ids are looked up with the current language so that the names come back
			// translated.
			var trendAttributes = ManagerFactory.Instance.TrendManager.GetTrendAttributes(Helper.GetAllTrendIds(), iso);

			List<int> trendIdsToDisplay;
			if (showSelectionForTable)
			{
				trendIdsToDisplay = SettingsManager.Instance.TrendIdsToDisplayInTable;
			}
			else
			{
				trendIdsToDisplay = SettingsManager.Instance.TrendIdsToDisplayInGraphic;
			}

			var list = trendAttributes.Select(
					att => new TrendSelectionListViewItem(
						trendIdsToDisplay.Any(t => t == att.Id),
						att.Id,
						att.Name,
						Helper.GetTrendColor(att.TrendColor),
						App.LightBackgroundColor)).ToList();

			itemSource = new ObservableCollection<SelectionListViewItem>(list);
		}

		/// <summary>
		/// Méthode surchargée abstraite pour sauvegarder les modifications du contenu principal
		/// </summary>
		protected override void OnSave(ObservableCollection<SelectionListViewItem> itemSource)
		{
			// Only TrendSelectionListViewItem entries count, and the saved list keeps the list
			// order instead of the order of selection.
			var selected = itemSource.OfType<TrendSelectionListViewItem>().Where(t => t.Selected).Select(t => t.TrendId).ToList();
			if (showSelectionForTable)
			{
				// The whole list is replaced, so an empty selection stores an empty list.
				SettingsManager.Instance.TrendIdsToDisplayInTable = selected;
			}
			else
			{
				SettingsManager.Instance.TrendIdsToDisplayInGraphic = selected;
			}
		}

		#endregion Overrides
	}
}
