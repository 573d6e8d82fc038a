/*
 * A Xamarin.Forms button with a settable Tag that can hold any object.
 */
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class ButtonWithTag : Button
    {
        public object Tag { get; set; }
    }
}
