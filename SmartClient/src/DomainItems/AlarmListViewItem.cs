/*
 * Holds the data one alarm row shows in a list view. Setting AlarmKind also fetches the matching
 * image from the resource provider, so the kind and AlarmImage stay in step. The constructor
 * assigns the kind through that property, so a new item already has its image.
 */
using JetBrains.Annotations;
using SmartClient.UI;
using Xamarin.Forms;

namespace SmartClient.DomainItems
{
    public class AlarmListViewItem
    {
        #region Private Fields

        /// <summary>
        /// Backing value for AlarmKind, kept so the getter returns the kind while the setter also
        /// refreshes the image.
        /// </summary>
        private int alarmKind;

        #endregion
        #region Public Properties

        [UsedImplicitly]
        public System.Guid AlarmId { get; set; }

        [UsedImplicitly]
        public ImageSource AlarmImage { get; set; }

        [UsedImplicitly]
        public Color AlarmImageBackgroundColor { get; set; }

        [UsedImplicitly]
        public int AlarmKind
        {
            get
            {
                return alarmKind;
            }
            set
            {
                alarmKind = value;
                // Each assignment replaces AlarmImage, so an image set directly is overwritten by
                // the next kind change.
                AlarmImage = RessourceProvider.Instance.GetAlarmImage(alarmKind);
            }
        }

        [UsedImplicitly]
        public string AlarmName { get; set; }

        [UsedImplicitly]
        public string InfoText { get; set; }

        #endregion

        #region Public Constructors

        public AlarmListViewItem(System.Guid alarmId, int alarmKind, Color backgroundColor, string alarmName, string infoText)
        {
            AlarmId = alarmId;
            AlarmKind = alarmKind;
            AlarmName = alarmName;
            InfoText = infoText;
            AlarmImageBackgroundColor = backgroundColor;
        }

        #endregion
    }
}
