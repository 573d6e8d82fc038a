// Stands in for the phone's main (UI) thread and its message loop: one thread that runs queued
// actions one after another, with a SynchronizationContext so that awaits on it resume on it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace SmartClient.Host
{
    /// <summary>
    /// The host's single UI thread. Device.BeginInvokeOnMainThread queues onto it; everything that
    /// touches pages runs on it. It also knows when the app is idle: nothing queued, nothing running
    /// on it and no work counted as busy (progress dialogs, page refreshes).
    /// </summary>
    public class UiLoop
    {
        // Work counted as busy for longer than this no longer holds WaitIdle back (e.g. a page
        // refresh that failed before it could report its end).
        private static readonly TimeSpan maxBusyAge = TimeSpan.FromSeconds(30);

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Dictionary<int, Stopwatch> busyWork = new Dictionary<int, Stopwatch>();
        private readonly object busyLocker = new object();
        private readonly Thread thread;
        private int nextBusyId;
        private int pendingActions;

        /// <summary>
        /// Runs on the UI thread after each action, e.g. to send the lifecycle events of the page
        /// that became visible.
        /// </summary>
        public event Action AfterAction;

        /// <summary>
        /// Exceptions that escaped an action on the UI thread (on a phone they would end the app).
        /// </summary>
        public event Action<Exception> ActionFailed;

        public bool IsOnUiThread => Thread.CurrentThread == thread;

        public UiLoop()
        {
            thread = new Thread(run) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        /// <summary>
        /// Queues the action onto the UI thread and returns at once.
        /// </summary>
        public void Post(Action action)
        {
            Interlocked.Increment(ref pendingActions);
            queue.Add(action);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; its exception is rethrown here.
        /// </summary>
        public void Invoke(Action action)
        {
            Invoke<object>(() => { action(); return null; });
        }

        /// <summary>
        /// Runs the function on the UI thread and returns its result; its exception is rethrown here.
        /// </summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsOnUiThread)
            {
                return function();
            }

            var result = default(T);
            var error = (Exception)null;
            using (var done = new ManualResetEventSlim(false))
            {
                Post(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            if (error != null)
            {
                throw new InvalidOperationException("Action on the UI thread failed: " + error.Message, error);
            }
            return result;
        }

        /// <summary>
        /// Counts work as busy until EndBusy is called with the returned id.
        /// </summary>
        public int BeginBusy()
        {
            lock (busyLocker)
            {
                var id = ++nextBusyId;
                busyWork[id] = Stopwatch.StartNew();
                return id;
            }
        }

        public void EndBusy(int id)
        {
            lock (busyLocker)
            {
                busyWork.Remove(id);
            }
        }

        /// <summary>
        /// True when nothing is queued or running on the UI thread and no busy work is counted.
        /// </summary>
        public bool IsIdle
        {
            get
            {
                if (Volatile.Read(ref pendingActions) > 0)
                {
                    return false;
                }
                lock (busyLocker)
                {
                    foreach (var age in busyWork.Values)
                    {
                        if (age.Elapsed < maxBusyAge)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Waits until the app has been idle for the settle time in a row (work started by other
        /// threads, e.g. a page refresh woken by an event, gets that long to show up), or until
        /// maxWait has passed. Returns false on timeout.
        /// </summary>
        public bool WaitIdle(TimeSpan settle, TimeSpan maxWait)
        {
            var total = Stopwatch.StartNew();
            var idleSince = (Stopwatch)null;
            while (total.Elapsed < maxWait)
            {
                if (IsIdle)
                {
                    idleSince = idleSince ?? Stopwatch.StartNew();
                    if (idleSince.Elapsed >= settle)
                    {
                        return true;
                    }
                }
                else
                {
                    idleSince = null;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        private void run()
        {
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    AfterAction?.Invoke();
                }
                catch (Exception ex)
                {
                    ActionFailed?.Invoke(ex);
                }
                finally
                {
                    Interlocked.Decrement(ref pendingActions);
                }
            }
        }

        /// <summary>
        /// Continuations of awaits started on the UI thread come back to it through this context.
        /// </summary>
        private class UiSynchronizationContext : SynchronizationContext
        {
            private readonly UiLoop loop;

            public UiSynchronizationContext(UiLoop loop)
            {
                this.loop = loop;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                loop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                loop.Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
