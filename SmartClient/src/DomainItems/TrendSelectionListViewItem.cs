using SmartClient.UI;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Selection row of one trend; its name is shown in the trend's colour on the given background.
    /// </summary>
    public class TrendSelectionListViewItem : SelectionListViewItem
    {
        #region Public Properties

        public int TrendId { get; }

        #endregion

        #region Public Constructors

        public TrendSelectionListViewItem(bool selected, int trendId, string name, Color trendColor, Color backgroundColor)
            : base(selected, name)
        {
            TrendId = trendId;
            NameLabelStyle = ScreenHelper.GetLabelStyle(trendColor, backgroundColor);
            NameVisualElementStyle = ScreenHelper.GetVisualElementStyle(backgroundColor);
        }

        #endregion
    }
}
