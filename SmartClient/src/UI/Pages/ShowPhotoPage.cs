using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
	/// <summary>
	/// <para>Displays a large photo of a kiln with name information</para>
	/// </summary>
	public class ShowPhotoPage : PageBase
	{
		private readonly string documentName;
		private readonly Kiln kilnToShow;
		private readonly ImageSource photo;
		private Image image;
		private Label nameLabel;
		private StackLayout nameStackLayout;
		private Label nameText;

		#region Constructor

		/// <summary>
		/// Constructeur de 'ShowPhotoPage'
		/// </summary>
		public ShowPhotoPage(Kiln kilnToShow, string documentName, ImageSource photo)
			: base(false)
		{
			// The photo and document name are fixed when the page is built; refreshing only shows
			// the root control again and never reloads them.
			this.kilnToShow = kilnToShow;
			this.photo = photo;
			this.documentName = documentName;
			createControls();
			CyclicRefreshActivity = tryShowSelectedKiln;
		}

		#endregion Constructor

		#region Private Methods

		/// <summary>
		/// Méthode 'private' utilisée pour créer les contrôles
		/// </summary>
		private void createControls()
		{
			var grid = new Grid();
			// Auto height keeps the name block at its content size, and the star row gives the
			// image all the remaining height.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });	// row 1 for kiln name
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });	// row 2 for image

			var stackLayout = new StackLayout();
			stackLayout.Children.Add(new Label { Text = kilnToShow.Name });
			// This label gets its text from setLanguageTexts on first appearance, so it stays
			// empty until then.
			nameLabel = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
			nameText = new Label { VerticalOptions = LayoutOptions.Center, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), Text = documentName };
			nameStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
			nameStackLayout.Children.Add(nameLabel);
			nameStackLayout.Children.Add(nameText);
			stackLayout.Children.Add(nameStackLayout);
			grid.Children.Add(stackLayout, 0, 0);

			image = new Image
			{
				Source = photo
			};
			grid.Children.Add(image, 0, 1);

			// The wrapping layout adds only a 15 unit bottom margin below the grid.
			RootStackLayout.Children.Add(new StackLayout { Margin = new Thickness(0, 0, 0, 15), Children = { grid } });
		}

		/// <summary>
		/// Méthode 'private' utilisée pour gérer l'apparition de la page
		/// </summary>
		private void onAppearing()
		{
			// Language texts are applied once, but the refresh below runs every time the page
			// appears.
			if (FirstAppearance)
			{
				setLanguageTexts();
			}

			ExecuteCyclicRefreshActivity(true);
		}

		/// <summary>
		/// Méthode 'private' utilisée pour configurer les textes état de chargement
		/// </summary>
		private void setLanguageTexts()
		{
			SetLanguageText(nameLabel, LanguageItems.Global.Name, ModifyColonType.Colon);
		}

		/// <summary>
		/// Méthode utilisée pour charger les données dans un 'ThreadPool'-thread
		/// </summary>
		private void showSelectedKiln()
		{
			// No data is loaded here; it only makes sure the root control becomes visible on the
			// UI thread.
			ScreenHelper.RunOnUIThread(() =>
			{
				ShowRootControl();
			});
		}

		/// <summary>
		/// Méthode 'private' utilisée pour charger les données dans un 'Task'-thread
		/// </summary>
		private void tryShowSelectedKiln()
		{
			// The retry callback runs the cyclic refresh again when the attempt fails.
			ScreenHelper.TryRefresh(this, showSelectedKiln, GetLangText(LanguageItems.Global.RefreshFailed), () => ExecuteCyclicRefreshActivity(true), true);
		}

		#endregion Private Methods

		#region Overrides

		/// <summary>
		/// Méthode surchargée pour définir le texte à afficher dans la barre de navigation
		/// </summary>
		protected override string GetWindowTitle()
		{
			return GetLangText(LanguageItems.ActivityTitles.ShowPhoto);
		}

		/// <summary>
		/// Méthode surchargée pour gérer l'apparition de la page
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			
			onAppearing();
		}

		#endregion Overrides
	}
}
