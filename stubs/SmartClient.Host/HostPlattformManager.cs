// Stands in for the phone's platform services of the app (IPlattformManager): the progress
// dialog, the device id, the OS version, the log mail, background tasks and the window handle.
using System;
using System.IO;
using System.Text;
using System.Threading;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;

namespace SmartClient.Host
{
    /// <summary>
    /// IPlattformManager of the host. Long work runs on a worker thread while the progress message
    /// is shown; its callbacks run on the UI thread. Running work counts as busy for the UI loop.
    /// </summary>
    public class HostPlattformManager : IPlattformManager
    {
        private readonly UiLoop ui;
        private readonly string dataFolder;
        private readonly object deviceIdLocker = new object();

        public HostPlattformManager(UiLoop ui, string dataFolder)
        {
            this.ui = ui;
            this.dataFolder = dataFolder;
        }

        /// <summary>
        /// The task counts as busy until EndBackgroundTask; its id is the UI loop's busy id.
        /// </summary>
        public int BeginBackgroundTask(string taskName)
        {
            return ui.BeginBusy();
        }

        public void EndBackgroundTask(int taskId)
        {
            ui.EndBusy(taskId);
        }

        /// <summary>
        /// Made once and kept in the app's folder, so it stays the same from start to start.
        /// </summary>
        public string GetDeviceId()
        {
            var file = Path.Combine(dataFolder, "DeviceId.txt");
            lock (deviceIdLocker)
            {
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }

        /// <summary>
        /// There is no window to lay an overlay on.
        /// </summary>
        public IntPtr GetMainWindowHandle()
        {
            return IntPtr.Zero;
        }

        public string GetOSVersion()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// There is no mail here: the log entries go to a file in the app's folder, and the host
        /// says where.
        /// </summary>
        public void SendLogMail()
        {
            var sb = new StringBuilder();
            foreach (var entry in SettingsManager.Instance.GetLogEntries())
            {
                sb.AppendLine(entry.TimeStamp + "\t" + entry.EntryType + "\t" + entry.Text);
            }
            var file = Path.Combine(dataFolder, "SmartClientLog-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".txt");
            File.WriteAllText(file, sb.ToString());
            HostOutput.Write("[mail] Log written to " + file);
        }

        public void ShowProgressDialog(string message, Action onThreadedAction, Action onSuccessfulAction, Action<Exception> onErrorAction, Action<bool> onAfterThreadedAction, IntPtr windowHandleForOverlay)
        {
            ShowProgressDialog(message, onThreadedAction, onSuccessfulAction, onErrorAction, onAfterThreadedAction);
        }

        /// <summary>
        /// Prints the message, runs onThreadedAction on a worker thread, then (on the UI thread)
        /// onSuccessfulAction or onErrorAction, then onAfterThreadedAction with the success.
        /// </summary>
        public void ShowProgressDialog(string message, Action onThreadedAction, Action onSuccessfulAction, Action<Exception> onErrorAction, Action<bool> onAfterThreadedAction)
        {
            if (!string.IsNullOrEmpty(message))
            {
                HostOutput.Write("[progress] " + message);
            }

            var busyId = ui.BeginBusy();
            var worker = new Thread(() =>
            {
                var error = (Exception)null;
                try
                {
                    onThreadedAction?.Invoke();
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                ui.Post(() =>
                {
                    try
                    {
                        if (error == null)
                        {
                            onSuccessfulAction?.Invoke();
                        }
                        else
                        {
                            onErrorAction?.Invoke(error);
                        }
                        onAfterThreadedAction?.Invoke(error == null);
                    }
                    finally
                    {
                        ui.EndBusy(busyId);
                    }
                });
            }) { IsBackground = true, Name = "Progress" };
            worker.Start();
        }
    }
}
