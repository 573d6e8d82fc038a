// Stand-in for the camera/photo-library plugin (Xam.Plugin.Media): on a phone the plugin reaches the
// device's camera and photo library; here "the camera" is an image file named by an environment variable.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    /// <summary>
    /// The "device": SMARTCLIENT_CAMERA_IMAGE names the image file that the camera takes and the
    /// photo library holds. With the variable unset (or its file missing) there is no camera and no
    /// photo library.
    /// The photo size is not applied: the stand-in has no image codec, so the file is handed on as it is.
    /// </summary>
    internal class MediaImplementation : IMedia
    {
        /// <summary>
        /// Name of the environment variable that names the image file.
        /// </summary>
        public const string CameraImageVariable = "SMARTCLIENT_CAMERA_IMAGE";

        public bool IsCameraAvailable
        {
            get
            {
                var imageFile = getImageFile();
                return !string.IsNullOrEmpty(imageFile) && File.Exists(imageFile);
            }
        }

        public bool IsPickPhotoSupported
        {
            get { return IsCameraAvailable; }
        }

        public bool IsTakePhotoSupported
        {
            get { return true; }
        }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Picks the image of the library as it is (the file stays where it is).
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            return Task.FromResult(new MediaFile(getImageFile()));
        }

        /// <summary>
        /// "Takes" a photo: copies the image into a new file in the temp folder, as a camera stores
        /// each photo it takes.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var imageFile = getImageFile();
            var photoFile = Path.Combine(Path.GetTempPath(), "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + Path.GetExtension(imageFile));
            File.Copy(imageFile, photoFile, true);

            return Task.FromResult(new MediaFile(photoFile));
        }

        private static string getImageFile()
        {
            return Environment.GetEnvironmentVariable(CameraImageVariable);
        }
    }
}
