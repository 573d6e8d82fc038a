/*
 * A list row with two labels, ShortText above InfoText, both bound to FormattedTextProperty. The
 * item therefore supplies formatted strings rather than plain text.
 */
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.ItemTemplates
{
    internal class LogBookEntryListViewItemTemplate : ViewCell
    {
        public LogBookEntryListViewItemTemplate()
        {
			var labelShort = new Label
			{
			    HorizontalOptions = LayoutOptions.FillAndExpand,
			    VerticalOptions = LayoutOptions.CenterAndExpand
			};
			labelShort.SetBinding(Label.FormattedTextProperty, "ShortText");

			var labelInfo = new Label();
            labelInfo.SetBinding(Label.FormattedTextProperty, "InfoText");

			// Spacing 5 separates the two labels, and the outer padding adds 5 above and 10 below.
			var labelLayout = new StackLayout
			{
			    Spacing = 5,
			    Children = { labelShort, labelInfo }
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
