/*
 * A list cell with a caption label and an editable entry, laid out by GridCreator. Each change in
 * the entry is re-raised as the cell's TextChanged, with the cell as sender and empty arguments.
 * Handlers read Text for the new value.
 */
using System;

using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    internal class EditEntryViewCell : ViewCell
    {
        protected readonly Label Col1Label;
        protected readonly Entry Col2Entry;

        public event EventHandler TextChanged;

        public string Caption
        {
            private get => Col1Label.Text;
            set => Col1Label.Text = value;
        }

        public string Text
        {
            get => Col2Entry.Text;
            set => Col2Entry.Text = value;
        }

        public EditEntryViewCell(NamedSize captionSize, NamedSize entrySize, double captionStarFactor,
            double entryStarFactor)
        {
            IsEnabled = true;
            // Factors within 0.001 of 1 use the equal-width grid overload. Any other pair, such as
            // 1.0 and 3.0, goes to the weighted one.
            if (Math.Abs(captionStarFactor - 1) < 0.001 && Math.Abs(entryStarFactor - 1) < 0.001)
            {
                View = GridCreator.GetGrid(captionSize, entrySize, out Col1Label, out Col2Entry);
            }
            else
            {
                View = GridCreator.GetGrid(captionSize, entrySize, captionStarFactor, entryStarFactor, out Col1Label,
                    out Col2Entry);
            }
            // Subscribed after GetGrid has assigned Col2Entry, since the entry exists only from
            // that call.
            Col2Entry.TextChanged += onCol2TextChanged;
        }

        public EditEntryViewCell(NamedSize captionSize, NamedSize entrySize) : this(captionSize, entrySize, 1.0, 1.0)
        {
        }

        private void onCol2TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChanged != null)
            {
                // Old and new text from the entry's event arguments are dropped here.
                TextChanged(this, EventArgs.Empty);
            }
        }
    }
}
