using System.ComponentModel;
using JetBrains.Annotations;
using SmartClient.UI;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Row item of a selection list: a check image that follows the selection, and the name.
    /// </summary>
    public class SelectionListViewItem : INotifyPropertyChanged
    {
        #region Private Fields

        private bool selected;

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        [UsedImplicitly]
        public FormattedString Name { get; }

        /// <summary>
        /// Style of the name label; null keeps the default colours.
        /// </summary>
        [UsedImplicitly]
        public Style NameLabelStyle { get; protected set; }

        /// <summary>
        /// Style of the layouts around the name; null keeps the default background.
        /// </summary>
        [UsedImplicitly]
        public Style NameVisualElementStyle { get; protected set; }

        public bool Selected
        {
            get
            {
                return selected;
            }
        }

        [UsedImplicitly]
        public ImageSource SelectionImage
        {
            get
            {
                return RessourceProvider.Instance.GetSelectionImage(selected);
            }
        }

        #endregion

        #region Public Constructors

        public SelectionListViewItem(bool selected, FormattedString name)
        {
            this.selected = selected;
            Name = name;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Toggles the selection; the row's check image follows through PropertyChanged.
        /// </summary>
        public void InvertSelection()
        {
            selected = !selected;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectionImage)));
        }

        #endregion
    }
}
