/*
 * Static UI helpers shared by the app's pages: building and acknowledging alarm lists, picking an
 * entry from an action sheet, label and style helpers, toggling empty-list placeholders, and
 * guarded page refreshes. Work that must touch controls goes through RunOnUIThread, which relies
 * on MainThreadId having been set to the UI thread's managed id. The alarm methods turn
 * KilnAlarmInfo records into AlarmListViewItem rows, and the acknowledge methods send alarm ids to
 * the alarm manager inside a progress dialog and then ask the page to resume cyclic refresh.
 * TryRefresh and TryRefreshWithProgress suspend the page's cyclic refresh around an action and, on
 * failure, log the error and show an alert with optional retry or back navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.Formatters;
using SmartClient.UI.Pages;
using Xamarin.Forms;

namespace SmartClient.UI
{
	public static class ScreenHelper 
	{
		/// <summary>
		/// Guards defaultLabel so that lazy creation in getDefaultLabel and reset in
		/// InvalidateDefaultLabel never interleave.
		/// </summary>
		private static readonly object defaultLabelLocker = new object();
		/// <summary>
		/// A Label that is only read for its default colours; it is null until the first read and
		/// again after each invalidation.
		/// </summary>
		private static Label defaultLabel;

		/// <summary>
		/// Both colour properties read from the shared default Label, creating it on first access.
		/// </summary>
		public static Color DefaultLabelBackColor => getDefaultLabel().BackgroundColor;
		public static Color DefaultLabelTextColor => getDefaultLabel().TextColor;

		/// <summary>
		/// Until MainThreadId is set it stays 0, which no managed thread id equals, so this reports
		/// false on every thread.
		/// </summary>
		public static bool IsOnMainThread => System.Threading.Thread.CurrentThread.ManagedThreadId == MainThreadId;
		/// <summary>
		/// Must be set at startup from the UI thread's ManagedThreadId, because RunOnUIThread
		/// depends on it.
		/// </summary>
		public static int MainThreadId{ get; set; }

		static ScreenHelper()
		{
			InvalidateDefaultLabel();
		}
	
		/// <summary>
		/// Acknowledges every row currently in the list as one batch inside a progress dialog,
		/// shows an OK alert with the exception message on failure, and afterwards calls
		/// executeCyclicRefreshActivity(true).
		/// </summary>
		public static void AcknowledgeAllAlarms(ContentPage context, ListView alarmsListView, Action<bool> executeCyclicRefreshActivity)
		{
			// If ItemsSource is not a List<AlarmListViewItem>, this is null and
			// acknowledgeAllAlarms sends nothing. The list is read here, before the dialog opens,
			// so the batch holds the rows present when the user tapped.
			var itemSource = alarmsListView.ItemsSource as List<AlarmListViewItem>; 
			// The success flag handed to the after-action is ignored, so the refresh request does
			// not depend on whether acknowledgement succeeded.
			MainController.Instance.PlattformManager.ShowProgressDialog(Helper.GetLangText(LanguageItems.Global.AcknowledgingAlarms),
				onThreadedAction: () => acknowledgeAllAlarms(itemSource), onSuccessfulAction: null,
				onErrorAction: ex => MBAlertDialog.ShowOkOnly(context, Helper.GetLangText(LanguageItems.Global.FailedToAcknowledgeAlarm), ex.Message), 
				onAfterThreadedAction: wasSuccessfull => executeCyclicRefreshActivity(true));
		}

		/// <summary>
		/// Acknowledges a single alarm by its AlarmId; a null selection does nothing.
		/// </summary>
		public static void AcknowledgeSelectedAlarm(ContentPage context, ListView alarmsListView, AlarmListViewItem selectedItem, Action<bool> executeCyclicRefreshActivity)
		{
			if (selectedItem != null)
			{
				// Clears the highlight before acknowledging so the same row can be selected again
				// after the refresh.
				alarmsListView.SelectedItem = null;

				MainController.Instance.PlattformManager.ShowProgressDialog(Helper.GetLangText(LanguageItems.Global.AcknowledgingAlarms),
					onThreadedAction: () => ManagerFactory.Instance.KilnAlarmInfoManager.AcknowledgeAlarm(selectedItem.AlarmId), onSuccessfulAction: null,
					onErrorAction: ex => MBAlertDialog.ShowOkOnly(context, Helper.GetLangText(LanguageItems.Global.FailedToAcknowledgeAlarm), ex.Message),
					onAfterThreadedAction: wasSuccessfull => executeCyclicRefreshActivity(true));
			}
		}

		/// <summary>
		/// Shows an action sheet with no destructive button and maps a dismissal without a choice
		/// (a null or blank result) to cancelText, so callers only need to compare the result
		/// against cancelText.
		/// </summary>
		public static async Task<string> DisplayActionSheet(Page context, string title, string cancelText, params string[] buttons)
		{
			string actionResult = await context.DisplayActionSheet(
				title, 
				cancelText,
				null, 
				buttons.ToArray());

		    if (string.IsNullOrWhiteSpace(actionResult))
		    {
		        return cancelText;
		    }

            return actionResult;
		}
		
		/// <summary>
		/// Builds the rows in display order. Kiln alarm lists keep the order they were given in.
		/// Other lists are sorted by translated group text, then newest activation first, with
		/// alarms that have no activation date coming last within their group.
		/// </summary>
		public static List<AlarmListViewItem> GetAlarmItemSource(List<KilnAlarmInfo> infos, bool isKilnAlarms)
		{
			if (!isKilnAlarms)
			{
				// The translated group text is computed once per alarm in this projection rather
				// than on every comparison. The result is a new list, so the caller's list keeps
				// its original order.
				infos = infos
					.Select(a => new {
						a, 
						groupText = LanguageProvider.Instance.GetText(new LanguageItem(a.GroupLanguageId, a.Group))
					})
					.OrderBy(a => a.groupText)
					.ThenByDescending(a => a.a.ActivationDate)
					.Select(a => a.a)
					.ToList();
			}

			// Each row gets the alarm id and kind, a background colour taken from the alarm, a
			// title line and a line of dates.
			return infos.Select(info => new AlarmListViewItem(info.Id, info.Kind, getImageBackgroundColor(info), getAlarmInfoText(info, isKilnAlarms), getInfoText(info)))
						.ToList();
		}

		/// <summary>
		/// Always sets the text colour. The background setter is added only when a colour is given,
		/// so without one the label keeps whatever background it would otherwise have.
		/// </summary>
		public static Style GetLabelStyle(Color textColor, Color? backgroundColor = null)
		{
		    var style = new Style(typeof(Label))
		    {
		        CanCascade = true,
		        Setters = { new Setter { Property = Label.TextColorProperty, Value = textColor } }
		    };

		    if (backgroundColor.HasValue)
		    {
		        style.Setters.Add(new Setter {Property = Label.BackgroundColorProperty, Value = backgroundColor.Value});
            }

            return style;
		}

		/// <summary>
		/// A style whose only setter is BackgroundColor for any VisualElement.
		/// </summary>
		public static Style GetVisualElementStyle(Color backgroundColor)
		{
			return new Style(typeof(VisualElement))
            {
                CanCascade = true,
                Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = backgroundColor } }
            };
		}

		/// <summary>
		/// 15 units of padding on the left and right, none at the top and bottom.
		/// </summary>
		public static Thickness GetPadding()
		{
            return new Thickness(15, 0, 15, 0);
        }

		/// <summary>
		/// Drops the cached label so that the next colour read builds a new one.
		/// </summary>
		public static void InvalidateDefaultLabel()
		{
            lock (defaultLabelLocker) 
		    {
                defaultLabel = null;
            }
		}

		/// <summary>
		/// Shows the formatter's entries in their formatted form. On a real choice it converts the
		/// chosen text back with GetEntryFromFormattedEntry, writes it to entryLabel, and raises
		/// entryChosen with entryLabel as the sender and the original tap arguments. Cancelling
		/// leaves the label unchanged and raises nothing.
		/// </summary>
		public static async void OnChooseEntryCellTapped(ContentPage parentPage, IEntryFormatter formatter, Label entryLabel, string alertPageCaption, EventArgs tappedEventArgs, EventHandler entryChosen)
		{
			List<string> displayEntries = Enumerable.ToList(Enumerable.Select(formatter.Entries, formatter.FormatEntry));
			string cancelText = LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel);
			string actionResult = await DisplayActionSheet(parentPage, alertPageCaption, cancelText, displayEntries.ToArray());

			if (actionResult != cancelText)
			{
				entryLabel.Text = formatter.GetEntryFromFormattedEntry(actionResult);

			    if (entryChosen != null)
			    {
			        entryChosen(entryLabel, tappedEventArgs);
			    }
			}
		}
		
		/// <summary>
		/// Runs the action on the UI thread and returns only after it has finished.
		/// </summary>
		public static void RunOnUIThread(Action action)
		{
            // When already on the UI thread the action runs inline, because posting it and then
            // waiting here would block the very thread that has to run it.
            if (IsOnMainThread)
            {
                action();
                return;
            }

            // Carries either completion or the action's exception back to the waiting caller.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() => 
            {
                try
                {
                    action();
                    tcs.SetResult(true);
                }
                catch (Exception ex)
                {
                    // The exception is stored instead of being thrown on the UI thread; Wait below
                    // rethrows it to the caller wrapped in an AggregateException.
                    tcs.SetException(ex);
                }
			});

            // Blocks the calling thread until the posted action has run. This is why MainThreadId
            // must be correct: a call made from the UI thread would otherwise end up waiting on
            // itself.
            tcs.Task.Wait();
		}
		
        /// <summary>
        /// Each SetLanguageText overload writes the text to the control's caption-like property and
        /// ignores a null control, so pages can call it for cells that may be null.
        /// </summary>
        public static void SetLanguageText(ChooseEntryViewCell chooseEntryViewCell, string langText)
        {
            if (chooseEntryViewCell != null)
            {
                chooseEntryViewCell.Caption = langText;
            }
        }

        public static void SetLanguageText(ButtonViewCell viewCell, string langText)
        {
			if (viewCell != null)
			{
			    viewCell.ButtonText = langText;
			}
        }

        public static void SetLanguageText(StatusIconAndNameViewCell viewCell, string langText)
        {
            if (viewCell != null)
            {
                viewCell.Caption = langText;
            }
        }

        public static void SetLanguageText(TwoColViewCell viewCell, string langText)
        {
            if (viewCell != null)
            {
                viewCell.Col1Text = langText;
            }
        }

        public static void SetLanguageText(SwitchViewCell switchViewCell, string langText)
        {
            if (switchViewCell != null)
            {
                switchViewCell.Caption = langText;
            }
        }

        public static void SetLanguageText(Label label, string langText)
        {
			if (label != null)
			{
			    label.Text = langText;
			}
        }

        public static void SetLanguageText(Button button, string langText)
        {
            if (button != null)
            {
                button.Text = langText;
            }
      
        }
			
		public static void SetLanguageText(TableSection section, string langText)
		{
			if (section != null)
			{
			    section.Title = langText;
			}
        }

        /// <summary>
        /// Extension form that resolves the language item through Helper.GetLangText and then uses
        /// the string overload above.
        /// </summary>
        public static void SetLanguageText(this TableSection section, LanguageItem langItem)
        {
            SetLanguageText(section, Helper.GetLangText(langItem));
        }

        /// <summary>
        /// A null colour removes the style so the label falls back to its defaults. colLabel itself
        /// must not be null.
        /// </summary>
        public static void SetTextColor(Label colLabel, Color? colTextColor)
		{
			if (colTextColor.HasValue)
			{
			    colLabel.Style = ScreenHelper.GetLabelStyle(colTextColor.Value);
			}
			else
			{
			    colLabel.Style = null;
			}
		}
        
		/// <summary>
		/// Swaps between the acknowledge-all button and the no-alarms label, inserting whichever
		/// one is needed directly above the list view. Every add and remove is guarded by Contains,
		/// so repeated calls with the same state change nothing.
		/// </summary>
		public static void ShowOrHideNoAlarms(StackLayout rootStackLayout, ListView alarmsListView, Label noAlarmsLabel, Button acknowledgeAllAlarmsButton, List<AlarmListViewItem> itemSource)
		{
			if (itemSource.Any())
			{
				if (rootStackLayout.Children.Contains(noAlarmsLabel))
				{
					rootStackLayout.Children.Remove(noAlarmsLabel);
				}

			    if (!rootStackLayout.Children.Contains(acknowledgeAllAlarmsButton))
			    {
			        // Inserting at the list view's own index puts the control just before it and
			        // moves the list down by one. The list view must be a child of
			        // rootStackLayout; otherwise IndexOf returns -1 and Insert fails.
			        rootStackLayout.Children.Insert(rootStackLayout.Children.IndexOf(alarmsListView), acknowledgeAllAlarmsButton);
			    }
			}
			else
			{
				if (rootStackLayout.Children.Contains(acknowledgeAllAlarmsButton))
				{
					rootStackLayout.Children.Remove(acknowledgeAllAlarmsButton);
				}

                if (!rootStackLayout.Children.Contains(noAlarmsLabel))
				{
					rootStackLayout.Children.Insert(rootStackLayout.Children.IndexOf(alarmsListView), noAlarmsLabel);
				}
			}
		}
		
		/// <summary>
		/// Follows the same placeholder pattern as ShowOrHideNoAlarms, but only the label is
		/// toggled, above the documents list.
		/// </summary>
		public static void ShowOrHideNoDocuments(StackLayout rootStackLayout, ListView documentsListView, Label noDocumentsLabel, bool anyItems)
		{
			if (anyItems)
			{
				if (rootStackLayout.Children.Contains(noDocumentsLabel))
				{
					rootStackLayout.Children.Remove(noDocumentsLabel);
				}
			}
			else
			{
                if (!rootStackLayout.Children.Contains(noDocumentsLabel))
                {
                    rootStackLayout.Children.Insert(rootStackLayout.Children.IndexOf(documentsListView), noDocumentsLabel);
                }
			}
		}
		
		/// <summary>
		/// Same as ShowOrHideNoDocuments, applied to the log book list.
		/// </summary>
		public static void ShowOrHideNoLogBookEntries(StackLayout rootStackLayout, ListView logBookEntriesListView, Label noLogBookEntriesLabel, bool anyItems)
		{
			if (anyItems)
			{
				if (rootStackLayout.Children.Contains(noLogBookEntriesLabel))
				{
					rootStackLayout.Children.Remove(noLogBookEntriesLabel);
				}
			}
			else
			{
                if (!rootStackLayout.Children.Contains(noLogBookEntriesLabel))
                {
                    rootStackLayout.Children.Insert(rootStackLayout.Children.IndexOf(logBookEntriesListView), noLogBookEntriesLabel);
                }
			}
		}
		
		/// <summary>
		/// Finds where cellToInsert belongs in the section. If the cell is already present, it
		/// returns false with index 0. Otherwise it picks the last of possibleCellsBefore that is
		/// in the section and returns the position just after it, or 0 when none of them is
		/// present. Example: with candidates (a, b), b absent and a at index 2, insertIndex is 3.
		/// </summary>
		public static bool TryGetInsertIndex(this TableSection tableSection, ViewCell cellToInsert, out int insertIndex, params ViewCell[] possibleCellsBefore)
		{
			if (tableSection.Contains(cellToInsert))
			{
				insertIndex = 0;
				return false;
			}
			
			// Walks from the end so that a later candidate wins over an earlier one when both are
			// present.
			for (int i = possibleCellsBefore.Length; i > 0; i--)
			{
				if (tableSection.Contains(possibleCellsBefore[i-1]))
				{
					insertIndex = tableSection.IndexOf(possibleCellsBefore[i-1]) + 1;
					return true;
				}
			}
			
			insertIndex = 0;
			return true;
		}

        /// <summary>
        /// Runs the action with the page's cyclic refresh suspended. On success the suspension is
        /// lifted unless suspendIsPermanent is set. If the action throws, the flag stays true and
        /// the error is logged and shown.
        /// </summary>
        public static void TryRefresh(PageBase context, Action action, string errorTitle, Action retryAction, bool suspendIsPermanent = false)
        {
            try
            {
                context.SuspendCyclicRefreshActivity = true;
                action.Invoke();

                if (!suspendIsPermanent)
                {
                    context.SuspendCyclicRefreshActivity = false;
                }
            }
            catch (Exception ex)
            {
                SettingsManager.Instance.LogNow(LogEntryType.Error, $"Refresh in page '{context.Title ?? string.Empty}' failed. Err={ex}");

                // With a retry action, the alert passes retryAction and, when the page can go
                // back, a NavigateBack call as the second choice; if the page cannot go back, the
                // alert is OK-only with the retry. Without a retry action, a plain OK alert is
                // shown.
                if (retryAction != null)
                {
                    if (context.CanNavigateBack)
                    {
                        // Alerts are posted to the UI thread and their async result is not
                        // awaited, so TryRefresh returns as soon as the dialog has been started.
                        RunOnUIThread(() =>
                        {
                            MBAlertDialog.ShowOkCancelAsync(context, errorTitle, ex.Message, retryAction, () => context.NavigateBack());
                        });
                    }
                    else
                    {
                        RunOnUIThread(() =>
                        {
                            MBAlertDialog.ShowOkOnlyAsync(context, errorTitle, ex.Message, retryAction);
                        });
                    }
                }
                else
                {
                    RunOnUIThread(() =>
                    {
                        MBAlertDialog.ShowOkOnlyAsync(context, errorTitle, ex.Message);
                    });
                }
            }
        }

	    /// <summary>
	    /// Switches to the UI thread and blocks until the call that shows the progress dialog
	    /// returns. The rules are those of TryRefresh, except that the action runs under an
	    /// untitled progress dialog.
	    /// </summary>
	    public static void TryRefreshWithProgress(PageBase context, Action action, string errorTitle, Action retryAction, bool suspendIsPermanent = false)
	    {
            RunOnUIThread(() => tryRefreshWithProgress(context, action, errorTitle, retryAction, suspendIsPermanent));
	    }

        /// <summary>
        /// Sends the ids of all given rows, in list order, as one batch; a null list sends nothing.
        /// </summary>
        private static void acknowledgeAllAlarms(List<AlarmListViewItem> itemSource)
        {
            if (itemSource != null)
            {
                var alarmIds = Enumerable.ToList(Enumerable.Select(itemSource, alarm => alarm.AlarmId));
                ManagerFactory.Instance.KilnAlarmInfoManager.AcknowledgeAlarms(alarmIds);
            }
        }
		
		/// <summary>
		/// Kiln alarm lists show only the translated alarm text; other lists put the translated
		/// group and ": " in front of it.
		/// </summary>
		private static string getAlarmInfoText(KilnAlarmInfo info, bool isKilnAlarms)
		{
			string text;
			
			if (isKilnAlarms)
			{
				text = LanguageProvider.Instance.GetText(new LanguageItem(info.TextLanguageId, info.Text));
			}
			else
			{
				text =
					LanguageProvider.Instance.GetText(new LanguageItem(info.GroupLanguageId, info.Group)) + ": " +
					LanguageProvider.Instance.GetText(new LanguageItem(info.TextLanguageId, info.Text));
				
				// Replaces {KILNSHORTNAME} with the group name minus its first two space-separated
				// words. Example: the group "A B C D" gives "C D"; a group with fewer than three
				// words gives an empty string.
				if (text.Contains("{KILNSHORTNAME}") && !string.IsNullOrWhiteSpace(info.Group))
				{
					var split = Enumerable.ToList(info.Group.Split(' '));
					string shortname = string.Empty;
					if (split.Count >= 3)
					{
						split.RemoveAt(0);
						split.RemoveAt(0);
						shortname = string.Join(" ", split);
					}
					
					text = text.Replace("{KILNSHORTNAME}", shortname);
				}
			}
			
			return text;
		}
		
		/// <summary>
		/// Creates the label lazily under the lock, so concurrent callers share one instance.
		/// </summary>
		private static Label getDefaultLabel()
		{
            lock (defaultLabelLocker)
            {
                if (defaultLabel == null)
                {
                    defaultLabel = new Label();
                }

                return defaultLabel;
            }
        }
		
		/// <summary>
		/// The alarm's colour value is cast to uint and read by Color.FromUint as packed ARGB; an
		/// alarm without a colour gets Transparent.
		/// </summary>
		private static Color getImageBackgroundColor(KilnAlarmInfo info)
		{
			if (info.BackgroundColor.HasValue)
			{
				return Color.FromUint((uint) info.BackgroundColor.Value);
			}
			
			return Color.Transparent;
		}
		
		/// <summary>
		/// With translated labels, the result looks like "ActivationTime=t1, DeactivationTime=t2"
		/// followed on a new line by "AcknowledgementTime=t3, User=name". Each part appears only
		/// when its date is set, and an alarm with no dates gives an empty string.
		/// </summary>
		private static string getInfoText(KilnAlarmInfo alarmInfoEntry)
		{
		    var infoText = string.Empty;

		    if (alarmInfoEntry.ActivationDate.HasValue)
		    {
		        // Always false here, because infoText is still empty at this point; the check keeps
		        // all three blocks in the same shape.
		        if (!string.IsNullOrEmpty(infoText))
		        {
		            infoText += ", ";
		        }

		        infoText += LanguageProvider.Instance.GetText(LanguageItems.KilnAlarmTableAdapter.ActivationTime) + "=" +
		                 Helper.FormatDateTime(alarmInfoEntry.ActivationDate.Value, true);
		    }

		    if (alarmInfoEntry.DeactivationDate.HasValue)
		    {
		        if (!string.IsNullOrEmpty(infoText))
		        {
		            infoText += ", ";
		        }

		        infoText += LanguageProvider.Instance.GetText(LanguageItems.KilnAlarmTableAdapter.DeactivationTime) + "=" +
		                 Helper.FormatDateTime(alarmInfoEntry.DeactivationDate.Value, true);
		    }

		    if (alarmInfoEntry.AcknowledgeDate.HasValue)
		    {
		        if (!string.IsNullOrEmpty(infoText))
		        {
		            // The acknowledgement part starts on a new line, rather than after a comma,
		            // when it follows other text.
		            infoText += Environment.NewLine;
		        }

		        infoText += LanguageProvider.Instance.GetText(LanguageItems.KilnAlarmTableAdapter.AcknowledgementTime) +
		                 "=" + Helper.FormatDateTime(alarmInfoEntry.AcknowledgeDate.Value, true);

		        // The user is shown only together with an acknowledgement date.
		        if (!string.IsNullOrEmpty(alarmInfoEntry.AcknowledgedBy))
		        {
		            infoText += ", " + LanguageProvider.Instance.GetText(LanguageItems.Global.User) + "=" +
		                     alarmInfoEntry.AcknowledgedBy;
		        }
		    }

		    return infoText;
		}

        /// <summary>
        /// Body that TryRefreshWithProgress runs on the UI thread. It applies the same suspend, log
        /// and alert rules as TryRefresh, with the action and the error handling passed to the
        /// progress dialog's callbacks.
        /// </summary>
        private static void tryRefreshWithProgress(PageBase context, Action action, string errorTitle, Action retryAction, bool suspendIsPermanent)
        {
            MainController.Instance.PlattformManager.ShowProgressDialog(string.Empty,
                () =>
                {
                    context.SuspendCyclicRefreshActivity = true;
                    action.Invoke();

                    if (!suspendIsPermanent)
                    {
                        context.SuspendCyclicRefreshActivity = false;
                    }
                },
                onSuccessfulAction: null, onErrorAction: ex =>
                {
                    SettingsManager.Instance.LogNow(LogEntryType.Error, $"Refresh in page '{context.Title ?? string.Empty}' failed. Err={ex}");

                    if (retryAction != null)
                    {
                        if (context.CanNavigateBack)
                        {
                            RunOnUIThread(() =>
                            {
                                MBAlertDialog.ShowOkCancelAsync(context, errorTitle, ex.Message, retryAction, () => context.NavigateBack());
                            });
                        }
                        else
                        {
                            RunOnUIThread(() =>
                            {
                                MBAlertDialog.ShowOkOnlyAsync(context, errorTitle, ex.Message, retryAction);
                            });
                        }
                    }
                    else
                    {
                        RunOnUIThread(() =>
                        {
                            MBAlertDialog.ShowOkOnlyAsync(context, errorTitle, ex.Message);
                        });
                    }
                }, onAfterThreadedAction: null);
        }
    }
}
