// Stand-in for the camera/photo-library plugin (Xam.Plugin.Media): the options of taking and picking a photo.
namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// Size to which a photo is scaled.
    /// </summary>
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full
    }

    /// <summary>
    /// Options for picking a photo from the library.
    /// </summary>
    public class PickMediaOptions
    {
        /// <summary>
        /// Size to which the photo is scaled.
        /// </summary>
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

        /// <summary>
        /// True to keep the photo's metadata.
        /// </summary>
        public bool SaveMetaData { get; set; } = true;
    }

    /// <summary>
    /// Options for taking a photo with the camera.
    /// </summary>
    public class StoreCameraMediaOptions
    {
        /// <summary>
        /// Size to which the photo is scaled.
        /// </summary>
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

        /// <summary>
        /// True to keep the photo's metadata.
        /// </summary>
        public bool SaveMetaData { get; set; } = true;

        /// <summary>
        /// True to save the photo to the device's album as well.
        /// </summary>
        public bool SaveToAlbum { get; set; }
    }
}
