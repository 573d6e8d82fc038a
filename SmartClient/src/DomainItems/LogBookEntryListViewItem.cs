/*
 * Holds one row of the log book entry list: the entry's id and two formatted texts, all set by the
 * constructor and still settable afterwards.
 */
using System;
using JetBrains.Annotations;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Row item of the log book entry list.
    /// </summary>
    public class LogBookEntryListViewItem
    {
        #region Public Properties

        /// <summary>
        /// UsedImplicitly tells the code analysis this is read without a direct reference, such as
        /// by a binding.
        /// </summary>
        [UsedImplicitly]
        public FormattedString InfoText { get; set; }

        public Guid LogBookEntryId { get; set; }

        [UsedImplicitly]
        public FormattedString ShortText { get; set; }

        #endregion

        #region Public Constructors

        /// <summary>
        /// The texts come in already formatted; the item does no formatting.
        /// </summary>
        public LogBookEntryListViewItem(Guid logBookEntryId, FormattedString shortText, FormattedString infoText)
        {
            LogBookEntryId = logBookEntryId;
            ShortText = shortText;
            InfoText = infoText;
        }

        #endregion
    }
}
