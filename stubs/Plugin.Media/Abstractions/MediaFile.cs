// Stand-in for the camera/photo-library plugin (Xam.Plugin.Media): a photo taken or picked on the device.
using System.IO;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// A photo file taken or picked.
    /// </summary>
    public class MediaFile
    {
        /// <summary>
        /// Creates the media file for the photo at the given path.
        /// </summary>
        public MediaFile(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Full path of the photo file.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Opens the photo file for reading; the caller owns the stream.
        /// </summary>
        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
