/*
 * Builds the visual for one alarm row in a list: an image and a bold name side by side, with a
 * smaller info line below, stacked inside padded layouts. Every value comes from bindings to the
 * AlarmListViewItem that the ListView assigns as the cell's binding context, so the layout is
 * built once per cell and only the bound values change.
 */
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.ItemTemplates
{
	/// <summary>
	/// <para>Item template used to build an instance of each alarm in a ListView</para>
	/// </summary>
	internal class AlarmListViewItemTemplate : ViewCell
	{

		#region Constructor

		/// <summary>
		///	"Inner" constructor
		/// </summary>
		public AlarmListViewItemTemplate()
		{
			var alarmImage = new Image
			{
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			alarmImage.SetBinding(Image.SourceProperty, nameof(AlarmListViewItem.AlarmImage));
			// The background color is bound as well, so each alarm's image sits on its own
			// item-supplied color.
			alarmImage.SetBinding(VisualElement.BackgroundColorProperty, nameof(AlarmListViewItem.AlarmImageBackgroundColor));

			var alarmNameLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			alarmNameLabel.SetBinding(Label.TextProperty, nameof(AlarmListViewItem.AlarmName));

			var infoLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
			};
			infoLabel.SetBinding(Label.TextProperty, nameof(AlarmListViewItem.InfoText));

			// The name label's FillAndExpand lets it take whatever width the image leaves in this
			// horizontal row.
			var stackLayoutForAlarmNameAndImage = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = { alarmImage, alarmNameLabel }
			};

			var stackLayoutForInfo = new StackLayout
			{
				Spacing = 5,
				Children = { stackLayoutForAlarmNameAndImage, infoLabel }
			};

			// Thickness order is left, top, right, bottom, giving 5 above and 10 below each row
			// with no side inset.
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
