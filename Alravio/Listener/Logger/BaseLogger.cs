/*
 * Abstract serializable base for loggers that keeps a string ID and the Listener given to its
 * constructor, each with a read-write property.
 */
namespace Alravio.Listener.Logger {
    using System;

    [Serializable()]
    public abstract class BaseLogger {
        internal string _id = "";
        internal Listener _listener = null;
        public BaseLogger(Listener listener) {
            _listener = listener;
        }
        public Listener Listener {
            get { return _listener; }
            set { _listener = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
