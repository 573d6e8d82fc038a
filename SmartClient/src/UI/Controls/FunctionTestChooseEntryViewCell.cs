/*
 * Adds a third, write-only label for an actual value to the choose cell. The base constructor
 * builds its two-label grid first. This constructor then replaces View with a grid that reuses
 * those labels plus actualLabel, so the base tap handling still updates EntryLabel.
 */
using Xamarin.Forms;

using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.UI.Formatters;

namespace SmartClient.UI.Controls
{
    internal class FunctionTestChooseEntryViewCell : ChooseEntryViewCell
	{
		private readonly Label actualLabel;

		public string ActualText
		{
			set => actualLabel.Text = value;
		}

		public FunctionTestChooseEntryViewCell(ContentPage parentPage, NamedSize captionSize, NamedSize entrySize,
		    IEntryFormatter formatter) : base(
		    parentPage, captionSize, entrySize, 1.0, 1.0, formatter)
		{
			IsEnabled = true;
			View = GridCreator.GetGrid(entrySize, Col1Label, EntryLabel, out actualLabel);
		}
	}
}
