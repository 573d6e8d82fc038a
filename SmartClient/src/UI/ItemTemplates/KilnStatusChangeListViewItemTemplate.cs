/*
 * A list row that shows the bound item's InfoText in a bold, medium-size label. The label sits in
 * a stack inside an outer stack padded 15 on the left, 10 on top, 15 at the bottom and nothing on
 * the right.
 */
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.ItemTemplates
{
    internal class KilnStatusChangeListViewItemTemplate : ViewCell
    {
        public KilnStatusChangeListViewItemTemplate()
        {
            var labelInfo = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The path names a property on the row's binding context, which is the list item.
            labelInfo.SetBinding(Label.TextProperty, "InfoText");

            var labelLayout = new StackLayout
            {
                Children = { labelInfo }
            };

            var outerLayout = new StackLayout
            {
                Padding = new Thickness(15, 10, 0, 15),
                Orientation = StackOrientation.Vertical,
                Children = { labelLayout }
            };

            View = outerLayout;
        }
    }
}
