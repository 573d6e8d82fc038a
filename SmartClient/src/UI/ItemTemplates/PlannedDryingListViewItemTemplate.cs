/*
 * A list row with a selection image beside a name label, both bound from the item. SelectionImage
 * feeds the image source, Name the label's formatted text, and NameLabelStyle the label's Style.
 * UsedImplicitly tells JetBrains inspections that the class is used without a direct reference.
 */
using JetBrains.Annotations;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.ItemTemplates
{
    [UsedImplicitly]
    public class PlannedDryingListViewItemTemplate : ViewCell
    {
		public PlannedDryingListViewItemTemplate()
        {
			var selectionImage = new Image
			{
				Aspect = Aspect.AspectFit,
			    VerticalOptions = LayoutOptions.CenterAndExpand
            };
			selectionImage.SetBinding(Image.SourceProperty, "SelectionImage");

			var labelDesc = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            labelDesc.SetBinding(Label.FormattedTextProperty, "Name");
            // FontSize and layout options set directly above take precedence over the same setters
            // in the bound style.
            labelDesc.SetBinding(VisualElement.StyleProperty, 
                "NameLabelStyle");

            var labelLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { selectionImage, labelDesc }
            };

			// Spacing 5 applies between children, and this stack holds only the image-and-name
			// row.
			var labelsLayout = new StackLayout
            {
                Spacing = 5,
                Children = { labelLayout }
            };

			// The outer padding adds 5 above and 10 below each row.
			var outerLayout = new StackLayout
			{
				Padding = new Thickness(0, 5, 0, 10),
				Orientation = StackOrientation.Vertical,
			    Children = { labelsLayout }
            };

			View = outerLayout;
        }
    }
}
