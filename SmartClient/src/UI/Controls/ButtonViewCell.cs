/*
 * Wraps a single button in a list cell. GridCreator builds the layout and hands back the button,
 * whose Clicked event is re-raised as ButtonClicked. On Android a tap on the cell itself also
 * raises ButtonClicked.
 */
using System;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class ButtonViewCell : ViewCell
    {
        private readonly Button button;

        public event EventHandler ButtonClicked;

        public string ButtonText
        {
            set => button.Text = value;
        }

        public ButtonViewCell()
        {
            View = GridCreator.GetGrid(out button);
            button.Clicked += onButtonClicked;
            IsEnabled = true;
        }

        protected override void OnTapped()
        {
            base.OnTapped();
            if (Helper.CurrentDevice == CurrentDevice.Android)
            {
                // Here the sender is the cell, while a real button click passes the button as
                // sender.
                onButtonClicked(this, new EventArgs());
            }
        }

        private void onButtonClicked(object sender, EventArgs e)
        {
            if (ButtonClicked != null)
            {
                ButtonClicked(sender, e);
            }
        }
    }
}
