// Stand-in for the plot renderer (OxyPlot.Xamarin.Forms): on a phone a platform renderer draws the
// PlotView's model; here no renderer exists, so the view only holds its model and nothing is drawn.
using Xamarin.Forms;

namespace OxyPlot.Xamarin.Forms
{
    /// <summary>
    /// A view that shows a plot model.
    /// </summary>
    public class PlotView : View
    {
        /// <summary>
        /// The bindable property of <see cref="Model"/>.
        /// </summary>
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView));

        /// <summary>
        /// The plot model shown.
        /// </summary>
        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
    }
}
