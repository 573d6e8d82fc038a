/*
 * Fetches kiln, block and global alarm lists, reads the number of unacknowledged alarms and
 * acknowledges alarms, all through session-scoped REST calls mapped with Newtonsoft.Json.
 * StartListen starts a background thread that polls the unacknowledged count and raises
 * UnacknowledgedAlarms or AllAlarmsAcknowledged on that thread. The loop waits on checkEvent
 * between polls, so acknowledging an alarm or calling CheckAlarms wakes it early. StopListen
 * signals stopEvent, joins the thread and clears the fields, so StartListen can later create a new
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using SmartClient.UI;

namespace SmartClient.BusinessLogic.Manager
{
  internal class KilnAlarmInfoManager : IKilnAlarmInfoManager, IDisposable
  {
    /// <summary>
    /// Auto-reset signal that ends the listener's wait between polls early. It is null while the
    /// manager is not listening, so every Set is guarded by a null check.
    /// </summary>
    private AutoResetEvent checkEvent;
    /// <summary>
    /// Set only while check is querying the server. A call to check that sees it set keeps sleeping
    /// until it clears.
    /// </summary>
    private bool checkInProgress = false;
    private Thread listenThread;
    /// <summary>
    /// Manual-reset signal that ends the listen loop once StopListen sets it.
    /// </summary>
    private ManualResetEvent stopEvent;

    /// <summary>
    /// Ids and language ids are parsed from strings with the Guid constructor, so a malformed id
    /// throws. Dates and the background colour become null when not specified, and a missing state
    /// becomes AlarmState.All.
    /// </summary>
    public static KilnAlarmInfo FromWebAccess(Core.webaccess.Alarm alarm)
    {
      if (alarm != null)
      {
        return new KilnAlarmInfo
        {
          Id = new System.Guid(alarm.Id),
          Text = alarm.Text,
          TextLanguageId = new System.Guid(alarm.TextLanguageId),
          Category = alarm.Category,
          CategoryLanguageId = new System.Guid(alarm.CategoryLanguageId),
          Group = alarm.Group,
          GroupLanguageId = new System.Guid(alarm.GroupLanguageId),
          ActivationDate = alarm.ActivationDateSpecified ? (System.DateTime?)alarm.ActivationDate : null,
          DeactivationDate = alarm.DeactivationDateSpecified ? (System.DateTime?)alarm.DeactivationDate : null,
          AcknowledgeDate = alarm.AcknowlededDateSpecified ? (System.DateTime?)alarm.AcknowlededDate : null,
          AcknowledgedBy = alarm.AcknowlededBy,
          Kind = alarm.Kind,
          State = alarm.StateSpecified ? fromWebAccess(alarm.State) : AlarmState.All,
          BackgroundColor = alarm.BackgroundColorSpecified ? (int?)alarm.BackgroundColor : null
        };
      }
      return null;
    }

    private static AlarmState fromWebAccess(Core.webaccess.AlarmState state)
    {
      return (AlarmState)state;
    }

    private static List<KilnAlarmInfo> getBlockAlarms(System.Guid blockId)
    {
      List<KilnAlarmInfo> infos = new List<KilnAlarmInfo>();
      string alarmsJson = null;
      alarmsJson = Helper.FireRESTWebAccessGET ("blockAlarms/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + blockId.ToString());
      if (!string.IsNullOrWhiteSpace(alarmsJson))
      {
        infos = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Core.webaccess.Alarm>>(alarmsJson).Select(FromWebAccess).ToList();
      }
      return infos;
    }

    /// <summary>
    /// Without a kiln id the global alarms path is queried; with one, only that kiln's alarms are
    /// fetched.
    /// </summary>
    private static List<KilnAlarmInfo> getKilnAlarms(System.Guid? kilnId = null)
    {
      List<KilnAlarmInfo> infos = new List<KilnAlarmInfo>();
      string alarmsJson = null;
      if (kilnId.HasValue)
      {
        alarmsJson = Helper.FireRESTWebAccessGET("kilnAlarms/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.Value.ToString());
      }
      else
      {
        alarmsJson = Helper.FireRESTWebAccessGET("alarms/" + ManagerFactory.Instance.SessionManager.SessionId);
      }

      if (!string.IsNullOrWhiteSpace(alarmsJson))
      {
        infos = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Core.webaccess.Alarm>>(alarmsJson).Select(FromWebAccess).ToList();
      }
      return infos;
    }

    private static int getUnacknowledgedAlarms()
    {
      int unacknowledgedAlarms = 0;
      string alarmsJson = null;
      alarmsJson = Helper.FireRESTWebAccessGET("unacknowledgedAlarms/" + ManagerFactory.Instance.SessionManager.SessionId);
      if (!string.IsNullOrWhiteSpace(alarmsJson))
      {
        // The reply is a bare JSON integer. A blank reply counts as 0.
        unacknowledgedAlarms = Newtonsoft.Json.JsonConvert.DeserializeObject<int>(alarmsJson);
      }
      return unacknowledgedAlarms;
    }

    private void acknowledgeAlarm(System.Guid alarmId)
    {
      // Sends an empty PUT body for the alarm id, then signals the listener so the count is
      // checked again without waiting for the full interval.
      Helper.FireRESTWebAccessPUT("alarms/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + alarmId.ToString(), "");
      if (checkEvent != null)
      {
        checkEvent.Set();
      }
    }

    private void check()
    {
      try
      {
        // Sleeps at least five one-second steps, because i<5 holds for i=0..4, and keeps sleeping
        // while another check is in progress. With no check running this waits exactly 5 s before
        // querying.
        for (int i = 0; checkInProgress || i < 5; i++)
        {
          System.Threading.Thread.Sleep(System.TimeSpan.FromSeconds(1));
        }
        // The finally block clears this flag even when the request throws, so later checks are not
        // blocked for good.
        checkInProgress = true;
        int alarms = getUnacknowledgedAlarms();

        Helper.LogDebug("Got " + alarms.ToString() + " unacknowledged alarms");

        // A positive count raises UnacknowledgedAlarms with the number; zero raises
        // AllAlarmsAcknowledged. Both events run on the listener thread.
        if (alarms > 0)
        {
          if (UnacknowledgedAlarms != null)
          {
            UnacknowledgedAlarms(this, new UnacknowledgedAlarmsEventArgs(alarms));
          }
        }
        else
        {
          if (AllAlarmsAcknowledged != null)
          {
            AllAlarmsAcknowledged(this, new System.EventArgs());
          }
        }
      }
      finally
      {
        checkInProgress = false;
      }
    }

    private void listen()
    {
      try
      {
        // The stop signal is tested with a 100 ms timeout before each poll, and the loop ends once
        // StopListen sets it.
        while (!stopEvent.WaitOne(100))
        {
          int? bgId = null;
          try
          {
            bgId = MainController.Instance.PlattformManager.BeginBackgroundTask("ListenForAlarms");
            check();
            MainController.Instance.PlattformManager.EndBackgroundTask(bgId.Value);
            // Cleared right after ending the background task, so the finally block ends it only
            // when check threw first.
            bgId = null;
            System.TimeSpan checkAlarmsInterval = System.TimeSpan.FromSeconds(SettingsManager.Instance.SystemAlarmsIntervall);
            // Waits for the configured interval in seconds, or until checkEvent is set by an
            // acknowledge, CheckAlarms or StopListen.
            checkEvent.WaitOne(checkAlarmsInterval);
          }
          catch (ThreadAbortException)
          {
            // Rethrown so that an abort from StopListen leaves the loop through the outer catch
            // instead of being retried.
            throw;
          }
          catch (System.Exception)
          {
            // After any other failure the loop waits 30 s, or until signalled, before polling
            // again.
            checkEvent.WaitOne(new System.TimeSpan(0, 0, 30));
          }
          finally
          {
            if (bgId != null)
            {

              MainController.Instance.PlattformManager.EndBackgroundTask(bgId.Value);
              bgId = null;
            }
          }
        }
      }
      catch (ThreadAbortException) { }
    }

    public void AcknowledgeAlarm(System.Guid alarmId)
    {
      acknowledgeAlarm(alarmId);
    }

    /// <summary>
    /// Acknowledges the ids one after another with a 150 ms pause between them. Each call sets
    /// checkEvent, but an auto-reset event holds only one signal, so the listener wakes once, not
    /// once per id.
    /// </summary>
    public void AcknowledgeAlarms(List<System.Guid> alarmIds)
    {
      alarmIds.ForEach(alarmId =>
      {
        acknowledgeAlarm(alarmId);
        System.Threading.Thread.Sleep(150);
      });
    }

    public event EventHandler<System.EventArgs> AllAlarmsAcknowledged;

    /// <summary>
    /// Does nothing unless StartListen has run, because checkEvent is null otherwise.
    /// </summary>
    public void CheckAlarms()
    {
      if (checkEvent != null)
      {
        checkEvent.Set();
      }
    }

    public void Dispose()
    {
      if (checkEvent != null)
      {
        checkEvent.Dispose();
      }
      if (stopEvent != null)
      {
        stopEvent.Dispose();
      }
    }

    public List<KilnAlarmInfo> GetAlarms()
    {
      return getKilnAlarms();
    }

    public List<KilnAlarmInfo> GetBlockAlarms(System.Guid blockId)
    {
      if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 4, 0, 0))
      {
        return getBlockAlarms(blockId);
      }
      return new List<KilnAlarmInfo> ();
    }

    public List<KilnAlarmInfo> GetKilnAlarms(System.Guid kilnId)
    {
      return getKilnAlarms(kilnId);
    }

    public int GetUnacknowledgedAlarms()
    {
      return getUnacknowledgedAlarms();
    }

    public void StartListen()
    {
      // A second call while a thread exists is ignored.
      if (listenThread == null)
      {
        listenThread = new Thread(listen);
        stopEvent = new ManualResetEvent(false);
        // Both events exist before the thread starts, so listen never sees them null.
        checkEvent = new AutoResetEvent(false);
        listenThread.Start();
        // The first wait in the loop uses up this pre-set signal, so a second check follows the
        // first one without the interval delay.
        checkEvent.Set();
      }
    }

    public void StopListen()
    {
      if (listenThread != null && listenThread.IsAlive)
      {
        // Setting checkEvent ends any interval wait at once, so the loop reaches its stop test
        // within about 100 ms.
        checkEvent.Set();
        stopEvent.Set();
        // If the thread is still inside check's sleeps after 1 s, it is aborted.
        listenThread.Join(1000);
        if (listenThread.IsAlive)
        {
          listenThread.Abort();
        }
        // Clearing the fields lets a later StartListen create a fresh thread and fresh events, and
        // turns CheckAlarms into a no-op meanwhile.
        checkEvent = null;
        stopEvent = null;
        listenThread = null;
      }
    }

    public event EventHandler<UnacknowledgedAlarmsEventArgs> UnacknowledgedAlarms;
  }
}
