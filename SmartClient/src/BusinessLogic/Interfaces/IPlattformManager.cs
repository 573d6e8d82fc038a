/*
 * Contract for platform services: background task ids, device id, OS version, main window handle,
 * sending the log by mail, and a progress dialog that runs a threaded action and reports through
 * success, error and after-action callbacks, optionally over a given window handle.
 */
using System;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IPlattformManager
	{
		/// <summary>
		/// The returned int id is what EndBackgroundTask takes to end the same task.
		/// </summary>
		int BeginBackgroundTask(string taskName);
		void EndBackgroundTask(int taskId);
		string GetDeviceId();
		IntPtr GetMainWindowHandle();
		string GetOSVersion();
		void SendLogMail();
		void ShowProgressDialog(string message, Action onThreadedAction, Action onSuccessfulAction, Action<Exception> onErrorAction, Action<bool> onAfterThreadedAction, IntPtr windowHandleForOverlay);
		void ShowProgressDialog(string message, Action onThreadedAction, Action onSuccessfulAction, Action<Exception> onErrorAction, Action<bool> onAfterThreadedAction);
	}
}
