/*
 * A plain list cell with two labels in a grid. Column 1 text is write-only while column 2 text can
 * also be read back. Font attributes apply to both labels, and each label gets its own colour
 * through ScreenHelper.
 */
using SmartClient.BusinessLogic;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    public class TwoColViewCell : ViewCell
    {
        private readonly Label col1Label;
        private readonly Label col2Label;

        public string Col1Text
        {
            set
            {
                col1Label.Text = value;
            }
        }

        public string Col2Text
        {
            set
            {
                col2Label.Text = value;
            }
            get
            {
                return col2Label.Text;
            }
        }

        public FontAttributes FontAttributes
        {
            set
            {
                col1Label.FontAttributes = value;
                col2Label.FontAttributes = value;
            }
        }

        public Color? Text1Color
        {
            set
            {
                ScreenHelper.SetTextColor(col1Label, value);
            }
        }

        public Color? Text2Color
        {
            set
            {
                ScreenHelper.SetTextColor(col2Label, value);
            }
        }

        /// <summary>
        /// Defaults give a small first column, a medium second column and a disabled cell.
        /// </summary>
        public TwoColViewCell(NamedSize col1Size = NamedSize.Small, NamedSize col2Size = NamedSize.Medium, bool isCellEnabled = false,
            Color? col1TextColor = null, Color? col2TextColor = null)
        {
            View = GridCreator.GetGrid(col1Size, col2Size, out col1Label, out col2Label);
            IsEnabled = isCellEnabled;
            // The colours are passed on even when null, and ScreenHelper handles the null case.
            Text1Color = col1TextColor;
            Text2Color = col2TextColor;
        }
    }
}
