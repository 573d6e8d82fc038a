// Stand-in for the camera/photo-library plugin (Xam.Plugin.Media): on a phone the plugin reaches the
// device's camera and photo library; here "the camera" is an image file named by an environment variable.
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    /// <summary>
    /// Gives the one media implementation of this process.
    /// </summary>
    public static class CrossMedia
    {
        private static readonly IMedia current = new MediaImplementation();

        /// <summary>
        /// The media implementation (camera and photo library).
        /// </summary>
        public static IMedia Current
        {
            get { return current; }
        }
    }
}
