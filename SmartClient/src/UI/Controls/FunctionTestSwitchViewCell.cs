/*
 * A switch cell that also shows a label with the localized on or off text matching the toggle
 * state. The constructor replaces the base cell's grid with one that adds this label and reads
 * both texts once.
 */
using SmartClient.BusinessLogic;
using static SmartClient.DomainItems.LanguageItems;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
	internal class FunctionTestSwitchViewCell : SwitchViewCell
	{
		private readonly Label actualLabel;

		private readonly string offText;

		private readonly string onText;

		public override bool IsToggled
		{
			get
			{
				return base.IsToggled;
			}
			set
			{
				// The switch is updated first, then the label text is chosen from the value.
				base.IsToggled = value;
				if (value)
				{
					actualLabel.Text = onText;
				}
				else
				{
					actualLabel.Text = offText;
				}
			}
		}

		public FunctionTestSwitchViewCell(NamedSize captionSize, NamedSize actualSize) : base(captionSize, true, 1.0, 1.0)
		{
			// The base constructor's label and switch are reused in the new grid, so the toggle
			// event wiring made there keeps working.
			base.View = GridCreator.GetGrid(actualSize, Col1Label, SwitchControl, out actualLabel);
			onText = Helper.GetLangText(Global.On);
			offText = Helper.GetLangText(Global.Off);
		}
	}
}
