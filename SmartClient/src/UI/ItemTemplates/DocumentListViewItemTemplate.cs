/*
 * Builds the visual for one document row in a list: a bold text line with a smaller note beneath.
 * Both labels are bound to the DocumentListViewItem that the ListView sets as the cell's binding
 * context.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.ItemTemplates
{
	/// <summary>
	/// <para>Item template used to build an instance of each document in a ListView</para>
	/// </summary>
	internal class DocumentListViewItemTemplate : ViewCell
	{
		#region Constructor

		/// <summary>
		///	"Inner" constructor
		/// </summary>
		public DocumentListViewItemTemplate()
		{
			var kilnDocumentsTextLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			kilnDocumentsTextLabel.SetBinding(Label.TextProperty, nameof(DocumentListViewItem.Text));

			var noteLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
			};
			// The note uses the small named size, keeping it visually below the medium bold title.
			noteLabel.SetBinding(Label.TextProperty, nameof(DocumentListViewItem.Note));

			var stackLayoutForNameAndNote = new StackLayout
			{
				Spacing = 5,
				Children = { kilnDocumentsTextLabel, noteLabel }
			};
			// The padding of 5 above and 10 below matches the alarm and kiln row templates.
			var stackLayoutForLeftBorder = new StackLayout
			{
				Padding = new Thickness(0, 5, 0, 10),
				Orientation = StackOrientation.Horizontal,
				Children = { stackLayoutForNameAndNote }
			};
			View = stackLayoutForLeftBorder;
		}
		#endregion Constructor
	}
}
