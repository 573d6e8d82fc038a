/*
 * A framed label that shows the selected item of a list of T. The item is picked from an action
 * sheet on tap, or stepped with ChooseNextEntry and ChoosePreviousEntry. Sheet entries are matched
 * back to items by their ToString text, so both display and lookup depend on each item's ToString.
 * SetEntries replaces the list and picks a first selection without raising EntryChosen, as does
 * setting SelectedItem directly. The stepping methods and the sheet raise it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;
namespace SmartClient.UI.Controls
{
    public class Chooser<T> : Frame
    {
        private readonly Label label;
        private readonly ContentPage parentPage;
        /// <summary>
        /// Set to true in the constructor and never changed. Only ChooseNextEntry reads it, to wrap
        /// from the last entry to the first.
        /// </summary>
        private readonly bool swipeRoundTrip;
        private List<T> entries;
        private T selectedItem;

        public event EventHandler EntryChosen;

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                // Null clears the label; any other value is shown through ToString.
                if (value == null)
                {
                    label.Text = string.Empty;
                    return;
                }
                label.Text = selectedItem.ToString();
            }
        }
        public string Title { get; set; }

        public Chooser(ContentPage parentPage, string title)
        {
            label = new Label();
            swipeRoundTrip = true;
            Content = label;
            HasShadow = false;
            OutlineColor = Color.Gray;
            Padding = new Thickness(4); 
            this.parentPage = parentPage;
            entries = new List<T>();
            Title = title;
            IsEnabled = true;
            var tapGestureRecognizer = new TapGestureRecognizer();
            // A tap anywhere on the frame opens the sheet.
            tapGestureRecognizer.Tapped += (s, e) => { onLabelClicked(); };
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        public void ChooseNextEntry()
        {
            if (entries.Count == 0)
            {
                return;
            }

            var currentItem = SelectedItem;
            // With no current selection nothing moves and no event fires, even if entries exist.
            if (currentItem != null)
            {
                // IndexOf returns -1 for an item not in the list, which steps to entries[0]. With
                // three entries and index 2, the wrap also lands on entries[0].
                var index = entries.IndexOf(currentItem);
                if (index < entries.Count - 1)
                {
                    SelectedItem = entries[index + 1];
                }
                else if (swipeRoundTrip)
                {
                    SelectedItem = entries[0];
                }
                // Raised after every step, even with one entry, where the wrap leaves the
                // selection unchanged.
                if (EntryChosen != null)
                {
                    EntryChosen(this, new EventArgs());
                }
            }
        }

        public void ChoosePreviousEntry()
        {
            if (entries.Count == 0)
            {
                return;
            }

            var currentItem = SelectedItem;
            if (currentItem != null)
            {
                var index = entries.IndexOf(currentItem);
                // Backward steps always wrap, whatever swipeRoundTrip says. Index 0, or -1 when
                // the item is not found, goes to the last entry.
                if (index > 0)
                {
                    SelectedItem = entries[index - 1];
                }
                else
                {
                    SelectedItem = entries[entries.Count - 1];
                }
                if (EntryChosen != null)
                {
                    EntryChosen(this, new EventArgs());
                }
            }
        }

        public void SetEntries(List<T> newEntries, Func<T, bool> selectPredicate = null)
        {
            // The caller's list is kept by reference, so later changes to it show up in the sheet
            // and in stepping.
            entries = newEntries;
            if (newEntries.Any())
            {
                T item = default(T);
                if (selectPredicate != null)
                {
                    item = newEntries.FirstOrDefault(selectPredicate);
                }
                // With no predicate, or no match for a reference type, the first entry is
                // selected.
                if (item == null)
                {
                    item = newEntries.First();
                }
                SelectedItem = item;
            }
            else
            {
                SelectedItem = default(T);
            }
        }

        private async void onLabelClicked()
        {
            // Sheet buttons are the items' ToString texts, in list order.
            var items = entries.Select(entry => entry.ToString()).ToList();
            var cancelText = LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel);
            var selectedText =
                await ScreenHelper.DisplayActionSheet(parentPage, Title, cancelText, items.ToArray());
            if (selectedText != cancelText)
            {
                // The first entry whose text matches is selected. If none matches, SelectedItem
                // becomes default, the label clears, and EntryChosen still fires.
                SelectedItem = entries.FirstOrDefault(entry => entry.ToString().Equals(selectedText));
                if (EntryChosen != null)
                {
                    EntryChosen(this, new EventArgs());
                }
            }
        }
    }
}
