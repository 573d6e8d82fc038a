/*
 * Contract for initializing alarm notifications with a callback, then setting them by alarm count
 * or by title and content, or clearing them.
 */
using System;

namespace SmartClient.BusinessLogic.Interfaces
{
	public interface IKilnAlarmNotificationManager
	{
		void ClearAlarmNotification();
		void Initialize(Action onAfterInitialize);
		void SetAlarmNotification(int alarmsCount);
		void SetAlarmNotification(string title, string content);
	}
}
