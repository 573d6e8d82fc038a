/*
 * A list cell that shows a caption and a chosen value side by side. GridCreator builds the layout
 * and returns both labels, which subclasses can reach as protected fields. A tap hands the page,
 * the formatter, the value label, the caption and the current EntryChosen handlers to
 * ScreenHelper, which carries out the choice.
 */
using System;

using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using SmartClient.UI.Formatters;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    public class ChooseEntryViewCell : ViewCell
    {
        private readonly IEntryFormatter formatter;
        private readonly ContentPage parentPage;
        protected readonly Label Col1Label;
        protected readonly Label EntryLabel;

        public event EventHandler EntryChosen;

        public string Caption
        {
            private get => Col1Label.Text;
            set => Col1Label.Text = value;
        }

        public string Text
        {
            get => EntryLabel.Text;
            set => EntryLabel.Text = value;
        }

        public ChooseEntryViewCell(ContentPage parentPage, NamedSize captionSize, NamedSize entrySize,
            double captionStarFactor, double entryStarFactor,
            IEntryFormatter formatter)
        {
            this.parentPage = parentPage;
            this.formatter = formatter;
            IsEnabled = true;

            // Two factors within 0.001 of 1 count as equal columns and use the plain grid
            // overload. For example, the shorter constructor's 1.0 and 1.0 take this path, while
            // 1.0 and 2.0 pass the weights on.
            if (Math.Abs(captionStarFactor - 1) < 0.001 && Math.Abs(entryStarFactor - 1) < 0.001)
            {
                View = GridCreator.GetGrid(captionSize, entrySize, out Col1Label, out EntryLabel);
            }
            else
            {
                View = GridCreator.GetGrid(captionSize, entrySize, captionStarFactor, entryStarFactor, out Col1Label,
                    out EntryLabel);
            }

            Tapped += onTapped;
        }

        public ChooseEntryViewCell(ContentPage parentPage, NamedSize captionSize, NamedSize entrySize,
            IEntryFormatter formatter) : this(parentPage, captionSize, entrySize, 1.0, 1.0, formatter)
        {
        }

        private void onTapped(object sender, EventArgs e)
        {
            // EntryChosen is passed as its current delegate value, which is null when nobody has
            // subscribed.
            ScreenHelper.OnChooseEntryCellTapped(parentPage, formatter, EntryLabel, Caption, e, EntryChosen);
        }
    }
}
