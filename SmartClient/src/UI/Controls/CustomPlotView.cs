/*
 * An OxyPlot Xamarin.Forms PlotView subclass that adds no members.
 */
using OxyPlot.Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class CustomPlotView : PlotView
    {
    }
}
