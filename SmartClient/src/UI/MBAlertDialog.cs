using System;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.DomainItems;
using Xamarin.Forms;

namespace SmartClient.UI
{
    /// <summary>
    /// Message boxes over Page.DisplayAlert. They may be called from any thread: the alert is
    /// always shown on the UI thread, and the callbacks run once the user has answered.
    /// </summary>
    public static class MBAlertDialog
    {
        #region Public Methods

        /// <summary>
        /// Shows the message with an OK button and returns at once; onOk runs after OK.
        /// </summary>
        public static void ShowOkOnly(Page page, string title, string message, Action onOk = null)
        {
            _ = show(page, title, message, false, onOk, null);
        }

        /// <summary>
        /// Shows the message with an OK button; the task ends after OK and onOk.
        /// </summary>
        public static Task ShowOkOnlyAsync(Page page, string title, string message, Action onOk = null)
        {
            return show(page, title, message, false, onOk, null);
        }

        /// <summary>
        /// Shows the exception's message with an OK button.
        /// </summary>
        public static Task ShowOkOnlyAsync(Page page, string title, Exception ex)
        {
            return ShowOkOnlyAsync(page, title, ex.Message);
        }

        /// <summary>
        /// Shows the message with OK and Cancel; onOk or onCancel runs after the answer.
        /// </summary>
        public static Task ShowOkCancelAsync(Page page, string title, string message, Action onOk, Action onCancel = null)
        {
            return show(page, title, message, true, onOk, onCancel);
        }

        /// <summary>
        /// Tells that a page could not be shown: the given text as title, the exception's message
        /// below it.
        /// </summary>
        public static Task ShowShowFailedAsync(Page page, string title, Exception ex)
        {
            return ShowOkOnlyAsync(page, title, ex);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the alert on the UI thread and waits for the answer; an alert without Cancel
        /// always answers OK.
        /// </summary>
        private static async Task show(Page page, string title, string message, bool withCancel, Action onOk, Action onCancel)
        {
            string okText = LanguageProvider.Instance.GetText(LanguageItems.Global.Ok);
            Task<bool> answer = null;

            ScreenHelper.RunOnUIThread(() =>
            {
                answer = withCancel
                    ? page.DisplayAlert(title, message, okText, LanguageProvider.Instance.GetText(LanguageItems.Global.Cancel))
                    : page.DisplayAlert(title, message, okText).ContinueWith(alert => true);
            });

            if (await answer)
                onOk?.Invoke();
            else
                onCancel?.Invoke();
        }

        #endregion
    }
}
