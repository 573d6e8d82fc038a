// Stands in for the platform's animation ticker (the display's frame clock). There is no display,
// so the ticker is disabled and Xamarin.Forms finishes every animation at once.
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// A ticker that never ticks: animations end at once.
    /// </summary>
    public class HostTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void DisableTimer()
        {
        }

        protected override void EnableTimer()
        {
        }
    }
}
