/*
 * Adds the planned drying's id to a selection row, so a chosen row leads back to its drying; the
 * base class keeps the selection state and the text.
 */
using System;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Selection row of one planned drying.
    /// </summary>
    public class PlannedDryingSelectionListViewItem : SelectionListViewItem
    {
        #region Public Properties

        /// <summary>
        /// Get-only, so it is fixed once the constructor has set it.
        /// </summary>
        public Guid PlannedDryingId { get; }

        #endregion

        #region Public Constructors

        /// <summary>
        /// text becomes the base's Name.
        /// </summary>
        public PlannedDryingSelectionListViewItem(bool selected, FormattedString text, Guid plannedDryingId)
            : base(selected, text)
        {
            PlannedDryingId = plannedDryingId;
        }

        #endregion
    }
}
