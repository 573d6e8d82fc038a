// Stand-in for the camera/photo-library plugin (Xam.Plugin.Media): the interface of the device's
// camera and photo library, with only the members the app calls.
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// Camera and photo library of the device.
    /// </summary>
    public interface IMedia
    {
        /// <summary>
        /// True if the device has a camera.
        /// </summary>
        bool IsCameraAvailable { get; }

        /// <summary>
        /// True if photos can be picked from the library.
        /// </summary>
        bool IsPickPhotoSupported { get; }

        /// <summary>
        /// True if photos can be taken.
        /// </summary>
        bool IsTakePhotoSupported { get; }

        /// <summary>
        /// Prepares the camera; must run before the flags above are read.
        /// </summary>
        Task<bool> Initialize();

        /// <summary>
        /// Lets the user pick a photo from the library.
        /// </summary>
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);

        /// <summary>
        /// Takes a photo with the camera.
        /// </summary>
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}
