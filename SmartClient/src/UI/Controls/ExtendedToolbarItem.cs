/*
 * A ToolbarItem that carries an extra settable ShowLeftOnToolbar flag.
 */
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class ExtendedToolbarItem : ToolbarItem
    {
        public bool ShowLeftOnToolbar { get; set; }
    }
}
