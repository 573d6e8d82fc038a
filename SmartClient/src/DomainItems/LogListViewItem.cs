/*
 * Holds one row of the app log list: ready-made strings and the colour of the info text, all set
 * by the constructor.
 */
using JetBrains.Annotations;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Row item of the app log list.
    /// </summary>
    public class LogListViewItem
    {
        #region Public Properties

        /// <summary>
        /// Already formatted text; the item does no date formatting.
        /// </summary>
        [UsedImplicitly]
        public string DateAndTime { get; set; }

        [UsedImplicitly]
        public string InfoText { get; set; }

        [UsedImplicitly]
        public Color InfoTextColor { get; set; }

        [UsedImplicitly]
        public string TypeText { get; set; }

        #endregion

        #region Public Constructors

        /// <summary>
        /// The parameter order (date, type, info, colour) differs from the property order, so
        /// positional callers must follow it.
        /// </summary>
        public LogListViewItem(string dateAndTime, string typeText, string infoText, Color infoTextColor)
        {
            DateAndTime = dateAndTime;
            TypeText = typeText;
            InfoText = infoText;
            InfoTextColor = infoTextColor;
        }

        #endregion
    }
}
