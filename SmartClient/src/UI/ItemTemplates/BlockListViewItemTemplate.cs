/*
 * Builds the visual for one kiln row in a list: a status image, a log book image and a bold kiln
 * name in one row, with an info line below. Values are bound to the BlockListViewItem that the
 * ListView sets as the cell's binding context.
 */
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.ItemTemplates
{
	/// <summary>
	/// <para>Item template used to build an instance of each kiln in a ListView</para>
	/// </summary>
	internal class BlockListViewItemTemplate : ViewCell
	{
		#region Constructor

		/// <summary>
		///	"Inner" constructor
		/// </summary>
		public BlockListViewItemTemplate()
		{
			var statusImage = new Image
			{
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			statusImage.SetBinding(Image.SourceProperty, nameof(BlockListViewItem.StatusImage));

			var logBookImage = new Image
			{
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// The second image is bound separately, so an item can supply a status image and a log
			// book image independently.
			logBookImage.SetBinding(Image.SourceProperty, nameof(BlockListViewItem.LogBookImage));

			var kilnNameLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			kilnNameLabel.SetBinding(Label.TextProperty, nameof(BlockListViewItem.KilnName));

			var infoLabel = new Label();
			// The binding targets FormattedText rather than Text, so InfoText must supply a
			// FormattedString. With no font size set here, styling comes from its spans.
			infoLabel.SetBinding(Label.FormattedTextProperty, nameof(BlockListViewItem.InfoText));
			// Children appear left to right in this order, and the name label expands into the
			// remaining width.
			var stackLayoutForImagesAndTextLabel = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = { statusImage, logBookImage, kilnNameLabel }
			};
			var stackLayoutForInfo = new StackLayout
			{
				Spacing = 5,
				Children = { stackLayoutForImagesAndTextLabel, infoLabel }
			};
		
			// The padding gives 5 above and 10 below each row; the horizontal wrapper holds the
			// single vertical stack.
			var stackLayoutForLeftBorder = new StackLayout
			{
				Padding = new Thickness(0, 5, 0, 10),
				Orientation = StackOrientation.Horizontal,
				Children = { stackLayoutForInfo }
			};
			View = stackLayoutForLeftBorder;
		}

		#endregion Constructor
	}
}
