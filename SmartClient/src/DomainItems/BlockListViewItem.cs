/*
 * Holds the data one kiln row in a block list shows. Setting State also refreshes StatusImage from
 * the resource provider, and the constructor sets the state through that property. LogBookImage is
 * only set when open log book entries exist and stays null otherwise.
 */
using JetBrains.Annotations;
using SmartClient.BusinessLogic;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    public class BlockListViewItem
    {
        #region Private Fields

        /// <summary>
        /// Backing value for State, kept so the setter can refresh StatusImage from it.
        /// </summary>
        private clsEnumsDryingStatusMainNetPC state;

        #endregion

        #region Public Properties

        [UsedImplicitly]
        public FormattedString InfoText { get; set; }

        [UsedImplicitly]
        public string KilnName { get; set; }

        [UsedImplicitly]
        public ImageSource LogBookImage { get; set; }

        [UsedImplicitly]
        public clsEnumsDryingStatusMainNetPC State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                // Any later state change replaces StatusImage, so a status image set directly does
                // not survive it.
                StatusImage = UI.RessourceProvider.Instance.GetKilnStatusImage(state);
            }
        }

        [UsedImplicitly]
        public ImageSource StatusImage { get; set; }

        #endregion

        #region Public Constructors

        public BlockListViewItem(clsEnumsDryingStatusMainNetPC state, string kilnName, bool hasOpenLogBookEntries, bool allOpenLogBookEntriesAreInfos, FormattedString infoText)
        {
            State = state;
            KilnName = kilnName;
            InfoText = infoText;
            // Without open entries the image is null, so the row shows no log book icon; the
            // allOpenLogBookEntriesAreInfos flag is then ignored.
            if (hasOpenLogBookEntries)
            {
                LogBookImage = UI.RessourceProvider.Instance.GetOpenLogBookImage(true, allOpenLogBookEntriesAreInfos);
            }
            else
            {
                LogBookImage = null;
            }
        }

        #endregion
    }
}
