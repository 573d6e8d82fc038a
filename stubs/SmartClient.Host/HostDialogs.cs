// Stands in for the platform's alert and action-sheet dialogs: Page.DisplayAlert and
// Page.DisplayActionSheet reach the platform through MessagingCenter; the host keeps the open
// dialogs and answers each with the user's choice.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// One open alert or action sheet: its texts, its choices and how to answer it.
    /// </summary>
    public class HostDialog
    {
        private readonly Action<int> answer;

        public string Title { get; }
        public string Message { get; }
        public List<string> Choices { get; }
        /// <summary>
        /// The choice that the back button picks, or -1.
        /// </summary>
        public int CancelIndex { get; }
        public bool IsActionSheet { get; }

        public HostDialog(string title, string message, List<string> choices, int cancelIndex, bool isActionSheet, Action<int> answer)
        {
            Title = title;
            Message = message;
            Choices = choices;
            CancelIndex = cancelIndex;
            IsActionSheet = isActionSheet;
            this.answer = answer;
        }

        /// <summary>
        /// Answers the dialog with the choice at the index (-1: dismissed without a choice).
        /// </summary>
        public void Answer(int index)
        {
            answer(index);
        }
    }

    /// <summary>
    /// Receives the alerts and action sheets of all pages; the newest open one is on top.
    /// </summary>
    public class HostDialogs
    {
        private readonly object locker = new object();
        private readonly List<HostDialog> openDialogs = new List<HostDialog>();

        public HostDialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => onAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => onActionSheet(args));
        }

        /// <summary>
        /// The dialog the user sees, or null.
        /// </summary>
        public HostDialog Top
        {
            get
            {
                lock (locker)
                {
                    return openDialogs.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// Drops the open dialogs unanswered, as closing a phone app's window does.
        /// </summary>
        public void CloseAll()
        {
            lock (locker)
            {
                openDialogs.Clear();
            }
        }

        private void onAlert(AlertArguments args)
        {
            var choices = new List<string>();
            if (args.Accept != null)
            {
                choices.Add(args.Accept);
            }
            var acceptCount = choices.Count;
            var cancelIndex = -1;
            if (args.Cancel != null)
            {
                cancelIndex = choices.Count;
                choices.Add(args.Cancel);
            }
            open(args.Title, args.Message, choices, cancelIndex, false, index => args.SetResult(index >= 0 && index < acceptCount));
        }

        private void onActionSheet(ActionSheetArguments args)
        {
            var choices = new List<string>(args.Buttons ?? Enumerable.Empty<string>());
            if (args.Destruction != null)
            {
                choices.Add(args.Destruction);
            }
            var cancelIndex = -1;
            if (args.Cancel != null)
            {
                cancelIndex = choices.Count;
                choices.Add(args.Cancel);
            }
            open(args.Title, null, choices, cancelIndex, true, index => args.SetResult(index >= 0 ? choices[index] : null));
        }

        private void open(string title, string message, List<string> choices, int cancelIndex, bool isActionSheet, Action<int> setResult)
        {
            var dialog = (HostDialog)null;
            dialog = new HostDialog(title, message, choices, cancelIndex, isActionSheet, index =>
            {
                lock (locker)
                {
                    openDialogs.Remove(dialog);
                }
                setResult(index);
            });
            lock (locker)
            {
                openDialogs.Add(dialog);
            }
        }
    }
}
