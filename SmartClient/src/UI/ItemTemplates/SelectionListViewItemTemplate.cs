/*
 * A list row with a selection image beside a name label, bound from the item's SelectionImage,
 * Name and NameLabelStyle. NameVisualElementStyle is also bound as the Style of the inner row, the
 * spacing stack and the outer view. This lets the item restyle the whole row at three nesting
 * levels.
 */
using JetBrains.Annotations;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.ItemTemplates
{
    [UsedImplicitly]
    public class SelectionListViewItemTemplate : ViewCell
    {
        public SelectionListViewItemTemplate()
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
            // Values set directly on the label, such as FontSize, take precedence over the same
            // setters in this style.
            labelDesc.SetBinding(VisualElement.StyleProperty,
                "NameLabelStyle");

            var labelLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { selectionImage, labelDesc }
            };
            // The same item property is bound at three nested levels, so each layout applies that
            // style's setters on its own.
            labelLayout.SetBinding(VisualElement.StyleProperty,
                "NameVisualElementStyle");

            var labelsLayout = new StackLayout
            {
                Spacing = 5,
                Children = { labelLayout }
            };

            labelsLayout.SetBinding(VisualElement.StyleProperty,
                "NameVisualElementStyle");

            var outerLayout = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 10),
                Orientation = StackOrientation.Vertical,
                Children = { labelsLayout }
            };

            View = outerLayout;

            // View is outerLayout here, so this binds the outermost stack. Its Padding set above
            // wins over any Padding setter in the style.
            View.SetBinding(VisualElement.StyleProperty,
                "NameVisualElementStyle");
        }
    }
}
