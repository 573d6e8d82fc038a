/*
 * Simulates kiln alarms for demo mode. The constructor creates one Upcoming alarm per kiln
 * reported by the kiln manager, keyed by that kiln's Guid. Acknowledging moves an alarm from
 * Upcoming to UpcomingAcknowledged. After an acknowledgement, a check or StartListen, checkAsync
 * waits one second and then raises either UnacknowledgedAlarms with the count or
 * AllAlarmsAcknowledged. Public methods other than Dispose first call
 * ManagerFactory.Instance.EnsureIsDemo.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SmartClient.BusinessLogic.Manager
{
    internal class DemoKilnAlarmInfoManager : IKilnAlarmInfoManager, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Keyed by kiln Id, and each alarm's Id equals its key, so there is at most one alarm per
        /// kiln.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, KilnAlarmInfo> alarms;

        #endregion Private fields

        #region Public constructors

        public DemoKilnAlarmInfoManager()
        {
            alarms = new ConcurrentDictionary<Guid, KilnAlarmInfo>();
            // The kiln manager must already be usable when this object is built, and
            // ActivationDate records the construction time.
            ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(kiln =>
            {
                Guid id = kiln.Id;

                alarms.TryAdd(id, new KilnAlarmInfo
                {
                    AcknowledgeDate = null,
                    AcknowledgedBy = null,
                    ActivationDate = DateTime.Now,
                    BackgroundColor = -65536,
                    Category = "Demo",
                    CategoryLanguageId = Guid.Empty,
                    DeactivationDate = null,
                    Group = kiln.Name,
                    GroupLanguageId = Guid.Empty,
                    Id = id,
                    Kind = 1,
                    State = AlarmState.Upcoming,
                    Text = $"Demoalarm {kiln.Name}",
                    TextLanguageId = Guid.Empty
                });
            });
        }

        #endregion Public constructors

        #region Public events

        public event EventHandler<EventArgs> AllAlarmsAcknowledged;

        public event EventHandler<UnacknowledgedAlarmsEventArgs> UnacknowledgedAlarms;

        #endregion Public events

        #region Public methods

        public void AcknowledgeAlarm(Guid alarmId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            acknowledgeAlarm(alarmId);
            checkAsync();
        }

        public void AcknowledgeAlarms(List<Guid> alarmIds)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            // Unknown or already acknowledged ids are skipped. A single check runs after the whole
            // list rather than one per id.
            alarmIds.ForEach(acknowledgeAlarm);
            checkAsync();
        }

        public void CheckAlarms()
        {
            ManagerFactory.Instance.EnsureIsDemo();
            checkAsync();
        }

        public void Dispose()
        {
            /* nothing to do */
        }

        public List<KilnAlarmInfo> GetAlarms()
        {
            ManagerFactory.Instance.EnsureIsDemo();
            return alarms.Values.ToList();
        }

        public List<KilnAlarmInfo> GetBlockAlarms(Guid blockId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            // An unknown block id yields an empty list.
            var block = ManagerFactory.Instance.BlockManager.GetBlocks().FirstOrDefault(b => b.Id == blockId);
            var blockAlarms = new List<KilnAlarmInfo>();

            if (block != null)
            {
                block.Kilns.ForEach(kiln =>
                {
                    blockAlarms.AddRange(GetKilnAlarms(kiln.Id));
                });
            }

            return blockAlarms;
        }

        public List<KilnAlarmInfo> GetKilnAlarms(Guid kilnId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            // Matching on the alarm Id works because alarm ids equal kiln ids, so the result holds
            // zero or one alarm.
            return alarms.Values.Where(info => info.Id == kilnId).ToList();
        }

        public int GetUnacknowledgedAlarms()
        {
            ManagerFactory.Instance.EnsureIsDemo();
            return getCountUnacknowledged();
        }

        public void StartListen()
        {
            ManagerFactory.Instance.EnsureIsDemo();
            CheckAlarms();
        }

        public void StopListen()
        {
            ManagerFactory.Instance.EnsureIsDemo();
        }

        #endregion Public methods

        #region Private methods

        private void acknowledgeAlarm(Guid alarmId)
        {
            KilnAlarmInfo info;

            // Only Upcoming alarms change, so acknowledging an alarm twice keeps the first date
            // and user.
            if (alarms.TryGetValue(alarmId, out info) && info.State == AlarmState.Upcoming)
            {
                info.AcknowledgeDate = DateTime.Now;
                info.AcknowledgedBy = Helper.UserName;
                info.BackgroundColor = -23296;
                info.State = AlarmState.UpcomingAcknowledged;
            }
        }

        private void checkAsync()
        {
            // The count is taken before the delay, so the event reports the state at call time
            // even if alarms are acknowledged during that second.
            int countUnacknowledged = getCountUnacknowledged();

            // Handlers run inside the task started here, so they may run on a different thread
            // from the caller.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(1000);

                if (countUnacknowledged > 0)
                {
                    if (UnacknowledgedAlarms != null)
                    {
                        UnacknowledgedAlarms(this, new UnacknowledgedAlarmsEventArgs(countUnacknowledged));
                    }
                }
                else
                {
                    if (AllAlarmsAcknowledged != null)
                    {
                        AllAlarmsAcknowledged(this, new EventArgs());
                    }
                }
            });
        }

        private int getCountUnacknowledged()
        {
            // Acknowledged alarms are not counted. With no alarms the count is 0, which makes
            // checkAsync raise AllAlarmsAcknowledged.
            return alarms.Count(pair => pair.Value.State == AlarmState.Upcoming);
        }

        #endregion Private methods
    }
}
