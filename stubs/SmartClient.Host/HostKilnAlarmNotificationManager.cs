// Stands in for the phone's alarm notification (the status-bar notification and the app badge):
// the notification is printed.
using System;
using SmartClient.BusinessLogic.Interfaces;

namespace SmartClient.Host
{
    /// <summary>
    /// Prints the alarm notifications the app sets and clears.
    /// </summary>
    public class HostKilnAlarmNotificationManager : IKilnAlarmNotificationManager
    {
        public void ClearAlarmNotification()
        {
            HostOutput.Write("[notification] cleared");
        }

        /// <summary>
        /// Nothing to set up here: the callback runs at once.
        /// </summary>
        public void Initialize(Action onAfterInitialize)
        {
            onAfterInitialize?.Invoke();
        }

        public void SetAlarmNotification(int alarmsCount)
        {
            HostOutput.Write("[notification] unacknowledged alarms: " + alarmsCount);
        }

        public void SetAlarmNotification(string title, string content)
        {
            HostOutput.Write("[notification] " + title + ": " + content);
        }
    }
}
