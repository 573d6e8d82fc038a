// Stands in for the platform's system resources (its default styles for Device.Styles), which
// Xamarin.Forms asks for when an Application is created. The app uses none of them.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// Hands Xamarin.Forms an empty dictionary of system resources.
    /// </summary>
    public class HostSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
