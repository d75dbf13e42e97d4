/*
 * Keeps a list of Listener objects and starts, stops, pauses, resumes and reports on them, either
 * one at a time or all together. Add, AddRange, Clear, the indexer setter and most loops take a
 * private lock. Listeners, the indexer getter, Count, both enumerators and GetStatusMsg read the
 * list without it. The asynchronous start and stop methods hand each listener to the thread pool.
 * StopMonitoring(Listener) queues a stop, then polls the listener's state every 50 ms for up to 30
 * seconds before killing its trace. Clear waits, with no time limit, for every listener that is
 * not Closed to reach Closed, and only then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alravio.Listener.Logger;
using Alravio.Debug;

namespace Alravio.Listener
{
    [Serializable]
    public sealed class ListenerMgr : IEnumerable<Listener>
    {
        private Object alock = new object();
        /// <summary>
        /// Upper bound, in seconds, that StopMonitoring(Listener) waits for a listener to leave the
        /// Listening state before it kills the trace.
        /// </summary>
        const int TIMEOUT_SEC = 30;

        private List<Listener> _listeners = new List<Listener>();

        public ListenerMgr()
        {
        }

        /// <summary>
        /// Returns the live list itself, so callers who add or remove through it do so without
        /// taking alock.
        /// </summary>
        public List<Listener> Listeners
        {
            get { return _listeners; }
        }

        public void Clear()
        {
            // The lock is held through every wait, so all locked members block until each listener
            // has reached Closed.
            lock (this.alock) 
            {
                foreach (Listener l in _listeners)
                {
                    if (l.State != Listener.ListenerState.Closed)
                    {
                        l.StopMonitoring();
                        while (l.State != Listener.ListenerState.Closed)
                            Thread.Sleep(50);
                    }
                }
                _listeners.Clear();
            }
        }
        
        public void Add(Listener l)
        {
            lock (this.alock)
            {
                _listeners.Add(l);
            }
        }

        /// <summary>
        /// Hands out the list's own enumerator without locking; if the list is changed while a
        /// caller iterates, List&lt;T&gt; makes the enumerator throw.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _listeners.GetEnumerator();
        }

        /// <summary>
        /// Only the setter locks; an index outside 0..Count-1 throws ArgumentOutOfRangeException
        /// from the list.
        /// </summary>
        public Listener this[int index]
        {
            get { return _listeners[index]; }
            set
            {
                lock (this.alock)
                {
                    _listeners[index] = value;
                }
            }
        }

        public int Count
        {
            get { return _listeners.Count; }
        }

        /// <summary>
        /// Counts only listeners in the Listening state; Paused, Suspended, ShuttingDown and Closed
        /// listeners are left out, whereas Count includes every entry.
        /// </summary>
        public int RunningCount
        {
            get
            {
                int count = 0;
                lock (this.alock)
                {
                    foreach (Listener l in _listeners)
                    {
                        if (l.State == Listener.ListenerState.Listening) count++;
                    }
                }
                return count;
            }
        }

        public void AddRange(Listener[] l)
        {
            lock (this.alock)
            {
                _listeners.AddRange(l);
            }
        }

        /// <summary>
        /// Stops each listener and then its loggers, one after another on the calling thread, but
        /// does not wait for any of them to reach Closed.
        /// </summary>
        public void StopMonitoring()
        {
            lock (this.alock)
            {
                foreach (Listener l in _listeners)
                {
                    l.StopMonitoring();
                    l.LoggerManager.StopAll();
                }
            }
        }

        /// <summary>
        /// The wait ends as soon as the state is anything other than Listening, or once 30 seconds
        /// pass. KillTrace runs in either case, using the TraceId and GUID from the listener's
        /// EventManager.
        /// </summary>
        public void StopMonitoring(Listener l)
        {
            lock (this.alock)
            {
                // This takes alock a second time on the same thread, which the reentrant Monitor
                // lock allows; the stop itself then runs on a pool thread.
                StopMonitoringAsynch(l);
                // The deadline is t plus 30 seconds, checked after each 50 ms sleep, so the loop
                // sleeps at most about 600 times.
                TimeSpan ts = new TimeSpan(0, 0, TIMEOUT_SEC);
                DateTime t = DateTime.Now;

                while ((l.State == Listener.ListenerState.Listening) && (t.Add(ts) > DateTime.Now)) Thread.Sleep(50);
                l.KillTrace(l.EventManager.TraceId, l.EventManager.GUID);
            }
        }

        private void StopMonitoring(object l)
        {
            // No alock here: StopMonitoring(Listener) holds it while it waits for this stop.
            ((Listener)l).StopMonitoring();
        }

        public void StopMonitoringAsynch(Listener l)
        {
            lock (this.alock)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(StopMonitoring), l);
            }
        }

        public void Pause()
        {
            lock (this.alock)
            {
                foreach (Listener l in _listeners)
                {
                    l.Pause();
                }
            }
        }

        public void Pause(Listener l)
        {
            lock (this.alock)
            {
                l.Pause();
            }
        }

        public void Resume()
        {
            lock (this.alock)
            {
                foreach (Listener l in _listeners)
                {
                    l.Resume();
                }
            }
        }

        public void Resume(Listener l)
        {
            lock (this.alock)
            {
                l.Resume();
            }
        }

        /// <summary>
        /// Builds one status line. For example, a connected, listening listener with ID "A" gives
        /// "Connection ID: A  -&gt;  Connected Listening...". Any state not matched by the four
        /// tests is reported as Closed.
        /// </summary>
        public string GetStatusMsg(Listener l)
        {
            string outMsg = "Connection ID: " + l.ID + "  ->  " + (l.IsConnected ? "Connected" : "Not Connected");

            if (l.State == Listener.ListenerState.Listening) outMsg += " Listening...";
            else if (l.State == Listener.ListenerState.Suspended) outMsg += " Suspended";
            else if (l.State == Listener.ListenerState.ShuttingDown) outMsg += " Shutting Down...";
            else if (l.State == Listener.ListenerState.Paused) outMsg += " Paused";
            else outMsg += " Closed";

            return outMsg;
        }

        /// <summary>
        /// Joins one line per listener with Environment.NewLine. The ++count == 1 test puts no
        /// separator before the first line. An empty list gives "No Listeners Found".
        /// </summary>
        public string GetStatusMsg()
        {
            string msg = "";
            int count = 0;
            if (_listeners.Count > 0)
            {
                foreach (Listener l in _listeners)
                {
                    msg += ((++count == 1) ? "" : Environment.NewLine) + GetStatusMsg(l);
                }
            }
            else msg = "No Listeners Found";

            return msg;
        }

        /// <summary>
        /// Compares IDs exactly, including case, and scans the whole list even after a match.
        /// </summary>
        public bool ListenerExists(string id)
        {
            bool found = false;
            lock (this.alock) {
                foreach (Listener l in _listeners)
                {
                    if (l.ID == id) found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Unlike ListenerExists, this compares IDs without regard to case; if several listeners
        /// match, the last one wins, and null is returned when none do.
        /// </summary>
        public Listener GetListener(string id)
        {
            Listener found = null;
            lock (this.alock)
            {
                foreach (Listener l in _listeners)
                {
                    if (l.ID.ToLower().Equals(id.ToLower())) found = l;
                }
            }
            return found;
        }

        /// <summary>
        /// Queues the private StartMonitoring(object) overload, so a failure is logged on the pool
        /// thread instead of reaching the caller.
        /// </summary>
        public void StartMonitoringAsynch(Listener l)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartMonitoring), l);
        }

        public void StartMonitoringAsynch()
        {
            lock (this.alock)
            {
                foreach (Listener l in _listeners) {

                    StartMonitoringAsynch(l);
                }
            }
        }

        /// <summary>
        /// Starts the listener's loggers before the listener itself on the calling thread; any
        /// exception reaches the caller, unlike the pooled path.
        /// </summary>
        public void StartMonitoring(Listener l)
        {
            l.LoggerManager.StartAll();
            l.StartMonitoring();
        }

        /// <summary>
        /// A listener that cannot start logs the reason and stays Closed; the others go on.
        /// </summary>
        private void StartMonitoring(object l)
        {
            try
            {
                ((Listener)l).LoggerManager.StartAll();
                ((Listener)l).StartMonitoring();
            }
            catch (Exception ex)
            {
                Log.LogError("Listener " + ((Listener)l).ID + " could not start: " + ex.Message);
            }
        }

        IEnumerator<Listener> IEnumerable<Listener>.GetEnumerator()
        {
            return _listeners.GetEnumerator();
        }


    }
}
