/*
 * Contract for reading alarms overall, per block or per kiln, acknowledging them one at a time or
 * in bulk, and counting unacknowledged ones. StartListen and StopListen bracket listening, and two
 * events report unacknowledged alarms or that all alarms were acknowledged.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IKilnAlarmInfoManager : IDisposable
	{
		event EventHandler<EventArgs> AllAlarmsAcknowledged;
		event EventHandler<UnacknowledgedAlarmsEventArgs> UnacknowledgedAlarms;

		void AcknowledgeAlarm(Guid alarmId);
		void AcknowledgeAlarms(List<Guid> alarmIds);
		void CheckAlarms();
		List<KilnAlarmInfo> GetAlarms();
		List<KilnAlarmInfo> GetBlockAlarms(Guid blockId);
		List<KilnAlarmInfo> GetKilnAlarms(Guid kilnId);
		int GetUnacknowledgedAlarms();
		void StartListen();
		void StopListen();
	}
}
