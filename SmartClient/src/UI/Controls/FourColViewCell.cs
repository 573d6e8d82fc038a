/*
 * A row of four labels built by GridCreator, each column with its own font size and starting with
 * empty text. Texts and colors are write-only properties. Each color setter goes through
 * ScreenHelper.SetTextColor, which receives null when no color was given. The cell is disabled
 * unless isCellEnabled is passed as true.
 */
using JetBrains.Annotations;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    internal class FourColViewCell : ViewCell
    {
        private readonly Label col1Label;
        private readonly Label col2Label;
        private readonly Label col3Label;
        private readonly Label col4Label;

        public string Col1Text
        {
            set => col1Label.Text = value;
        }
        public string Col2Text
        {
            set => col2Label.Text = value;
        }
        public string Col3Text
        {
            set => col3Label.Text = value;
        }
        public string Col4Text
        {
            set => col4Label.Text = value;
        }

        /// <summary>
        /// The nullable color is passed to ScreenHelper unchanged, including null.
        /// </summary>
        public Color? Text1Color
        {
            set => ScreenHelper.SetTextColor(col1Label, value);
        }

        public Color? Text2Color
        {
            set => ScreenHelper.SetTextColor(col2Label, value);
        }

        public Color? Text3Color
        {
            set => ScreenHelper.SetTextColor(col3Label, value);
        }

        public Color? Text4Color
        {
            set => ScreenHelper.SetTextColor(col4Label, value);
        }

        public FourColViewCell(NamedSize col1Size, NamedSize col2Size, NamedSize col3Size, NamedSize col4Size,
            bool isCellEnabled = false, Color? col1TextColor = null, Color? col2TextColor = null,
            Color? col3TextColor = null, Color? col4TextColor = null)
        {
            // The four empty strings are the starting column texts, which Col1Text to Col4Text
            // replace later.
            View = GridCreator.GetGrid("", "", "", "", col1Size, col2Size, col3Size, col4Size, out col1Label, out col2Label,
                out col3Label, out col4Label);
            IsEnabled = isCellEnabled;
            // Colors are applied only after GetGrid has created the labels, because the setters
            // write to them.
            Text1Color = col1TextColor;
            Text2Color = col2TextColor;
            Text3Color = col3TextColor;
            Text4Color = col4TextColor;
        }
    }
}
