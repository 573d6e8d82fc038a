/*
 * A log list row with three stacked labels bound from the item. DateAndTime is shown in bold
 * medium text and TypeText in bold small text. InfoText is small text whose color comes from
 * InfoTextColor. The labels sit 5 apart in a vertical stack, padded 5 above and 10 below.
 */
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.ItemTemplates
{
    internal class LogListViewItemTemplate : ViewCell
    {
        public LogListViewItemTemplate()
        {
            var labelDateAndTime = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            labelDateAndTime.SetBinding(Label.TextProperty, "DateAndTime");

            var labelType = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            labelType.SetBinding(Label.TextProperty, "TypeText");

			var labelInfo = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
			};
			labelInfo.SetBinding(Label.TextProperty, "InfoText");
			// Binding TextColorProperty means InfoTextColor must provide a Color for the label to
			// take it.
			labelInfo.SetBinding(Label.TextColorProperty, "InfoTextColor");

			// A horizontal stack that holds only the date label.
			var rulerDateTimeLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = { labelDateAndTime }
			};

			var labelLayout = new StackLayout
			{
			    Spacing = 5,
			    Children = { rulerDateTimeLayout, labelType, labelInfo }
            };

            var outerLayout = new StackLayout
			{
				Padding = new Thickness(0, 5, 0, 10),
				Orientation = StackOrientation.Vertical,
			    Children = { labelLayout }
            };

			View = outerLayout;
        }
    }
}
