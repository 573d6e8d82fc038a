using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// Classe de base utilisée pour afficher une page permettant de sélectionner un ou plusieurs éléments dans une liste
	/// par rapport à 'SelectionPage'
	/// - le code implémenté par la classe dérivée doit être chargé dans 'OnLoad'
	/// - le code implémenté par la classe dérivée doit réagir aux modifications dans 'OnSave'
	/// 
	///</summary>
	public abstract class SelectionPage<TTemplate> : PageBase
	{
		private readonly bool alwaysLight;
		private readonly bool hasOkToolBarItem;
		private readonly bool multiSelect;
		private bool changeMade;
		private ToolbarItem okToolbarItem;
		private ListView selectionListView;

		#region Constructor

		/// <summary>
		/// Constructeur de la classe abstraite 'SelectionPage'
		/// </summary>
		/// <param name="multiSelect">'divide si'éléments multi-sélection sont permis</param>
		/// <param name="isModalPage">'divide si'il s'agit d'une page modale</param>
		/// <param name="hasOkToolBarItem">'divide si'une option OK doit apparaître dans le menu en haut à droite</param>
		/// <param name="alwaysLight">'divide si'-il s'agit d'une page lumineuse même si le thème sombre est choisi</param>
		protected SelectionPage(
			bool multiSelect,
			bool isModalPage = false,
			bool hasOkToolBarItem = false,
			bool alwaysLight = false)
			: base(isModalPage)
		{
			// Stored before createControls runs, because that method reads alwaysLight and
			// hasOkToolBarItem to decide the list colour and whether an OK item exists.
			this.multiSelect = multiSelect;
			this.hasOkToolBarItem = hasOkToolBarItem;
			this.alwaysLight = alwaysLight;
			createControls();
			// Loading is run as the cyclic refresh activity, so a refresh re-runs OnLoad and
			// replaces the whole item source.
			CyclicRefreshActivity = tryLoad;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// <para>Propriété qui peut être surchargée dans la classe dérivée pour que la page se ferme automatiquement</para>
		/// <para>si la liste est vide ou si la liste devient vide après la sauvegarde</para>
		/// <para>- renvoie 'false' par défaut</para>
		/// </summary>
		protected virtual bool AutoCloseIfEmpty { get { return false; } }
		

		/// <summary>
		/// Propriété surchargée pour empêcher l'affichage d'un bouton menu en haut à droite
		/// dans la classe dérivée 'SelectionPage'
		/// - la propriété renvoie true pour la dérivation afin d'activer l'affichage du bouton
		/// pour les autres contentes de la page
		/// </summary>
		protected override bool HasOptionsMenuEntry { get { return false; } }

		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Méthode utilisée pour créer les contrôles
		/// </summary>
		private void createControls()
		{
			// The placeholder empty collection keeps ItemsSource non-null until the first load
			// replaces it.
			selectionListView = new ListView
			{
				ItemsSource = new ObservableCollection<SelectionListViewItem>(),
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate(typeof(TTemplate))
			};

			if (alwaysLight)
			{
				selectionListView.BackgroundColor = App.LightBackgroundColor;
			}

			selectionListView.ItemSelected += onSelectionListViewItemSelected;

			if (hasOkToolBarItem)
			{
				// The OK item is created here but not added to the toolbar; showOkToolbarItem adds
				// it only once a change has been made.
				okToolbarItem = new ToolbarItem
				{
					Text = GetLangText(LanguageItems.Global.Ok),
					Order = ToolbarItemOrder.Primary
				};
				okToolbarItem.Clicked += onOkToolbarItemClicked;
			}

			RootStackLayout.Children.Add(selectionListView);
		}

		/// <summary>
		/// Méthode utilisée pour affacher le bouton 'Ok' dans la barre d'outils
		/// </summary>
		private void hideOkToolbarItem()
		{
			// Toolbar changes are skipped while a cyclic refresh is running, and the Contains
			// check keeps the item from being removed twice.
			if (!CyclicRefreshActivityInProgress && okToolbarItem != null && ToolbarItems.Contains(okToolbarItem))
			{
				ToolbarItems.Remove(okToolbarItem);
			}
		}

		/// <summary>
		/// Méthode 'private' utilisée pour charger le contenu principal de la page
		/// </summary>
		private void load()
		{
			ObservableCollection<SelectionListViewItem> itemSource;
			// OnLoad runs on the calling thread; only the assignment to the list and the
			// navigation below are moved to the UI thread.
			OnLoad(out itemSource);
			ScreenHelper.RunOnUIThread(() =>
			{
				selectionListView.ItemsSource = itemSource;
				// A null or empty source counts as empty, but the page closes only when the
				// derived class opts in through AutoCloseIfEmpty.
				if (AutoCloseIfEmpty && (itemSource == null || !itemSource.Any()))
				{
					OnBeforeNavigateBackOnEmpty();
					NavigateBack();
				}
				else
				{
					// A fresh load drops any pending edits from the user's view by hiding OK,
					// although changeMade keeps its value.
					hideOkToolbarItem();

					ShowRootControl();
				}
			});
		}

		/// <summary>
		/// Méthode utilisée pour gérer l'apparition du contrôle principal de la page
		/// </summary>
		private void onAppearing()
		{
			// Loading starts only on the first appearance, so returning to this page keeps the
			// current selection instead of reloading it.
			if (FirstAppearance)
			{
				ExecuteCyclicRefreshActivity(true);
			}
		}

		/// <summary>
		/// Méthode utilisée pour sauvegarder les modifications de la sélection
		/// </summary>
		private bool save()
		{
			try
			{
				// Passes null to OnSave if ItemsSource was replaced by something other than an
				// ObservableCollection of selection items.
				var itemSource = selectionListView.ItemsSource as ObservableCollection<SelectionListViewItem>;
				OnSave(itemSource);
				// Cleared only after OnSave succeeds, so a failed save leaves the page marked as
				// changed.
				changeMade = false;
				return true;
			}
			catch (Exception ex)
			{
				// A failed save is reported to the user and logged, and returns false so that
				// callers can undo the toggle or stay on the page.
				var msg = GetLangText(LanguageItems.Global.SaveFailed);
				MBAlertDialog.ShowOkOnlyAsync(this, msg, ex);
				SettingsManager.Instance.LogNow(LogEntryType.Error, msg, ex);
				return false;
			}
		}

		/// <summary>
		/// Méthode privée utilisée pour sauvegarder les modifications puis revenir à l'écran
		/// </summary>
		private void saveAndNavigateBack()
		{
			// With no change made the OK item does nothing, and a failed save keeps the page open.
			if (changeMade && save())
			{
				NavigateBack();
			}
		}

		/// <summary>
		/// Méthode utilisée pour afficher le bouton 'Ok' dans la barre d'outils
		/// </summary>
		private void showOkToolbarItem()
		{
			if (!CyclicRefreshActivityInProgress && okToolbarItem != null && !ToolbarItems.Contains(okToolbarItem))
			{
				// Inserted at index 0 so that OK comes before any other toolbar item.
				ToolbarItems.Insert(0, okToolbarItem);
			}
		}

		/// <summary>
		/// Méthode utilisée pour essayer de rafraîchir la liste courante avec un indicateur-étapes
		/// </summary>
		private void tryLoad()
		{
			ScreenHelper.TryRefreshWithProgress(this, load, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity(true), true);
		}

		#endregion Private Methods

		#region Overrides

		/// <summary>
		/// Méthode surchargée pour gérer l'apparition du contrôle principal de la page
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			onAppearing();
		}

		#endregion Overrides

		#region Event Handling

		/// <summary>
		/// Méthode virtuelle qui est appelée avant que la page soit fermée en cas de liste vide si 'AutoCloseIfEmpty'
		/// est à 'true'
		/// </summary>
		protected virtual void OnBeforeNavigateBackOnEmpty() { }

		/// <summary>
		/// Méthode utilisée pour gérer un click sur l'élément 'Ok' de la barre d'outils
		/// </summary>
		private void onOkToolbarItemClicked(object sender, EventArgs e)
		{
			saveAndNavigateBack();
		}

		/// <summary>
		/// Méthode utilisée pour gérer un changement de l'état de sélection d'un élément ou plus de l'élément
		/// </summary>
		private void onSelectionListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// The selected item is read from the list rather than from e, because resetting
			// SelectedItem to null below raises this event again with null, and that second call
			// does nothing.
			var item = selectionListView.SelectedItem as SelectionListViewItem;
			if (item != null)
			{
				if (multiSelect)
				{
					// Clearing the native selection lets the same row be tapped again to toggle it
					// back.
					selectionListView.SelectedItem = null;
					item.InvertSelection();
					changeMade = true;
					if (hasOkToolBarItem)
					{
						showOkToolbarItem();
					}
					else
					{
						// Without an OK item every tap is saved at once; if the save fails the
						// toggle is reversed so the list matches what is stored.
						if (!save())
						{
							item.InvertSelection();
						}
					}
				}
				else
				{
					selectionListView.SelectedItem = null;

					var itemSource = selectionListView.ItemsSource as ObservableCollection<SelectionListViewItem>;
					if (itemSource != null)
					{
						// In single-select mode every other selected row is cleared first, so that
						// at most one row is ever selected.
						itemSource.Where(i => i.Selected && i != item).ForEach(i => i.InvertSelection());
					}

					item.InvertSelection();
					changeMade = true;
					if (hasOkToolBarItem)
					{
						// OK is shown only while a row is selected, so the user cannot confirm an
						// empty single selection.
						if (item.Selected)
						{
							showOkToolbarItem();
						}
						else
						{
							hideOkToolbarItem();
						}
					}
					else
					{
						// Without an OK item a single-select tap saves and closes the page at
						// once.
						saveAndNavigateBack();
					}
				}
			}
		}

		#endregion Event Handling

		#region Abstract Methods

		/// <summary>
		/// Méthode abstraite appelée en cas d'entrée dans la page et de pression sur le bouton de rafraîchissement
		/// </summary>
		protected abstract void OnLoad(out ObservableCollection<SelectionListViewItem> itemSource);

		/// <summary>
		/// Méthode abstraite appelée en cas de modification dans la liste
		/// </summary>
		protected abstract void OnSave(ObservableCollection<SelectionListViewItem> itemSource);

		#endregion Abstract Methods
	}
}
