/*
 * A list cell showing a status image, a caption and a text. Its three properties are write-only
 * and pass each value straight to the control that GridCreator built.
 */
using SmartClient.BusinessLogic;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    public class StatusIconAndNameViewCell : ViewCell
    {
        #region Protected Fields

        private readonly Image kilnStatusImage;
        private readonly Label kilnStatusLabel;
        private readonly Label kilnStatusText;

        #endregion

        #region Public Properties

        public string Caption
        {
            set
            {
                kilnStatusLabel.Text = value;
            }
        }

        public ImageSource Image
        {
            set
            {
                kilnStatusImage.Source = value;
            }
        }

        public string Text
        {
            set
            {
                kilnStatusText.Text = value;
            }
        }

        #endregion

        #region Public Constructors

        public StatusIconAndNameViewCell()
        {
            // The grid builder creates all three controls and hands them back through out
            // parameters, so the readonly fields are set only here.
            View = GridCreator.GetStatusIconAndNameGrid(out kilnStatusLabel, out kilnStatusImage, out kilnStatusText);
            // Enabled so the cell can react to taps.
            IsEnabled = true;
        }

        #endregion
    }
}
