/*
 * A Xamarin.Forms Switch subclass that adds no members of its own.
 */
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class CustomSwitch : Switch
    {
    }
}
