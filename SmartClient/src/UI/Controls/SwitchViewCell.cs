/*
 * A list cell with a caption label and a switch laid out in a grid. It relays the switch's Toggled
 * event through SwitchToggled, and IsToggled reads and writes the switch directly. Subclasses get
 * the label and switch as protected fields and can override IsToggled to react to changes.
 */
using System;
using SmartClient.BusinessLogic;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    public class SwitchViewCell : ViewCell
    {
		#region Protected Fields

		protected readonly Label Col1Label;

		protected readonly CustomSwitch SwitchControl;

		#endregion

		#region Public Delegates, Events

		public event EventHandler SwitchToggled;

		#endregion


		#region Public Properties

        public string Caption
        {
            set
            {
				Col1Label.Text = value;
			}
        }

		public virtual bool IsToggled
		{
			get
			{
				return SwitchControl.IsToggled;
			}
			set
			{
				SwitchControl.IsToggled = value;
			}
		}

		#endregion

		#region Public Constructors

		/// <summary>
		/// The star factors set the relative width of the caption and switch columns; 1.0 and 1.0
		/// split them evenly.
		/// </summary>
		public SwitchViewCell(NamedSize captionSize, bool isCellEnabled = true, double captionStarFactor = 1.0, double switchStarFactor = 1.0)
        {
            IsEnabled = isCellEnabled;
			View = GridCreator.GetGrid(captionSize, out Col1Label, out SwitchControl, captionStarFactor, switchStarFactor);
			SwitchControl.Toggled += onSwitchControlToggled;
		}

		#endregion
		#region Private Methods

		private void onSwitchControlToggled(object sender, ToggledEventArgs e)
		{
			// The switch, not the cell, is passed as sender together with the original
			// ToggledEventArgs; without handlers nothing happens.
			SwitchToggled?.Invoke(sender, e);
		}

		#endregion
	}
}
