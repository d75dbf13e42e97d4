/*
 * Holds one captured trace event: its array of data columns, its event class, a version string, a
 * server string and a guid string made once per instance. Every property getter and setter takes
 * the same private lock, so each single read or write is done while holding that lock. Holding it
 * across one call does not keep a sequence of calls consistent. Clone also takes the lock and
 * builds a new instance that refers to the same column array and event class objects and carries
 * the original's guid.
 */
using System;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;

namespace Alravio.Listener
{
    [Serializable]
    public sealed class EventInfo
    {
        private IDataColumn[] _eventObj;
        private IEventClass _eventClass;
        private string _version;
        private string _SQLServer;

        /// <summary>
        /// Generated when the instance is created; it is internal and assignable so Clone can
        /// replace the copy's own new value with the original's.
        /// </summary>
        internal string guid = Guid.NewGuid().ToString();

        /// <summary>
        /// Private to each instance, so locking one EventInfo never blocks another; Clone locks the
        /// source here while the copy's setters take the copy's own lock.
        /// </summary>
        private Object alock = new object();

        public EventInfo()
        {
        }

        public EventInfo Clone()
        {
            lock (this.alock)
            {
                EventInfo newEv = new EventInfo();
                newEv.EventClass = _eventClass;
                newEv.EventObj = _eventObj;
                newEv.SQLServer = _SQLServer;
                newEv.Version = _version;
                // Overwrites the guid the copy generated for itself, so original and copy report
                // the same guid.
                newEv.guid = guid;
                return newEv;
            }
        }

        public IDataColumn[] EventObj
        {
            get
            {
                lock (this.alock)
                {
                    return _eventObj;
                }
            }
            set
            {
                lock (this.alock)
                {
                    _eventObj = value;
                }
            }
        }

        public IEventClass EventClass
        {
            get
            {
                lock (this.alock)
                {
                    return _eventClass;
                }
            }
            set
            {
                lock (this.alock)
                {
                    _eventClass = value;
                }
            }
        }

        public string Version
        {
            get
            {
                lock (this.alock)
                {
                    return _version;
                }
            }
            set
            {
                lock (this.alock)
                {
                    _version = value;
                }
            }
        }

        public string SQLServer
        {
            get
            {
                lock (this.alock)
                {
                    return _SQLServer;
                }
            }
            set
            {
                lock (this.alock)
                {
                    _SQLServer = value;
                }
            }
        }
    }
}
