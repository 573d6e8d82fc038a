using JetBrains.Annotations;
using SmartClient.DomainItems;

namespace SmartClient.UI.Controls.ListViews
{
    /// <summary>
    /// Row item of the list of kiln states the kiln can change to.
    /// </summary>
    public class NextKilnStateListViewItem
    {
        #region Public Properties

        [UsedImplicitly]
        public string InfoText { get; set; }

        public KilnStateChangeRequest NextStatus { get; set; }

        public KilnStatusChange StatusChange { get; set; }

        #endregion

        #region Public Constructors

        public NextKilnStateListViewItem(KilnStatusChange statusChange, KilnStateChangeRequest nextStatus, string infoText)
        {
            StatusChange = statusChange;
            NextStatus = nextStatus;
            InfoText = infoText;
        }

        #endregion
    }
}
