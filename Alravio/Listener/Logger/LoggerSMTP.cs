/*
 * Turns listener events into email alerts. Start subscribes SaveData to the listener's
 * DataColumnsEvent and Stop removes it. For each event, SaveData picks the login, application,
 * host, object, text and process id out of the event's columns and builds a plain-text message. It
 * then queues Email.Send on the thread pool with the settings packed into an ArrayList, so the
 * sending runs off the thread that raised the event. SaveData and every property setter share one
 * lock, alock, so settings cannot change while a message is being built.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Net.Mail;
using System.Collections;

using Alravio.Listener.SQLEventClasses;
using Exception = System.Exception;
using Alravio.Listener.SQLEvents;
using Alravio.Messaging.Smtp;

namespace Alravio.Listener.Logger {
    [Serializable]
    internal sealed class LoggerSMTP : BaseLogger, ILogger {
        private string _smtp = "";
        private string _to = "";
        private bool _enabled = false;
        private int _port = 0;
        private string _from = "";
        private bool _useCredentials = false;
        private string _uid = "";
        private string _pwd = "";
        private bool _important = false;
        private string _subject = "";
        /// <summary>
        /// SaveData holds this lock while it reads the settings and builds the queued list, and
        /// each setter takes it too, so every queued alert reflects one consistent set of settings.
        /// </summary>
        private object alock = new object();

        /// <summary>
        /// In this short form the logger starts enabled, with no credentials, an empty subject
        /// suffix and normal importance.
        /// </summary>
        public LoggerSMTP(Listener listener, string server, int port, string from, string to, string ID) : base(listener) {
            _smtp = server;
            _to = to;
            _enabled = true;
            _port = port;
            _id = ID;
            _uid = "";
            _pwd = "";
            _useCredentials = false;
            _from = from;
            _subject = "";
            _important = false;
        }

        public LoggerSMTP(
            Listener listener
            , string server
            , int port
            , string from
            , string to
            , bool enabled
            , bool useCredentials
            , string uid
            , string pwd
            , bool important
            , string subject
            , string ID) : base(listener) {
            _smtp = server;
            _to = to;
            _enabled = enabled;
            _port = port;
            _id = ID;
            _uid = uid;
            _pwd = pwd;
            _useCredentials = useCredentials;
            _from = from;
            _subject = subject;
            _important = important;
        }

        /// <summary>
        /// The copy shares the listener, but it gets no events until its own Start is called.
        /// </summary>
        public ILogger Clone() {
            return new LoggerSMTP(
                _listener
                ,  _smtp
                , _port
                , _from
                , _to
                , _enabled
                , _useCredentials
                , _uid
                , _pwd
                , _important
                , _subject
                , _id
            );
        }

        /// <summary>
        /// Handles the listener's DataColumnsEvent. The casts to EventInfo happen before the try,
        /// so an argument of another type throws back to whoever raised the event; failures after
        /// that point are only traced.
        /// </summary>
        private void SaveData(object info) {
            IDataColumn[] eventObj;
            IEventClass eventclass;
            string version;
            string sqlserver;
            lock (alock) {
                if (Environment.UserInteractive && Enabled)
                    Console.WriteLine(" Logging smtp eventid: " + ((EventInfo)info).guid);
                version = ((EventInfo)info).Version;
                sqlserver = ((EventInfo)info).SQLServer;
                eventObj = ((EventInfo)info).EventObj;
                eventclass = ((EventInfo)info).EventClass;
            }
            try {
                // Enabled is checked again here, inside the lock, because it can be switched off
                // between the first lock and this one. A disabled logger drops the event without
                // building a message.
                lock (alock) {
                    if (!Enabled) return;

                    string message = "";
                    // Starts at 1 and counts non-null columns, so count > 1 below means at least one
                    // column was present. An empty or all-null array sends no mail.
                    int count = 1;
                    string appName = "";
                    string pid = "";
                    string hostName = "";
                    string loginName = "";
                    string eventText = "";
                    string objectName = "";
                    // Only the six listed column ids feed the message. Any other non-null column
                    // still raises count but is otherwise ignored, and if an id repeats, the last
                    // one wins.
                    foreach (IDataColumn data in eventObj) {
                        if (data != null) {
                            switch (data.DataColumnID) {
                                case DataColumn.ApplicationName:
                                    appName = data.Text;
                                    break;
                                case DataColumn.ClientProcessID:
                                    pid = data.Text;
                                    break;
                                case DataColumn.HostName:
                                    hostName = data.Text;
                                    break;
                                case DataColumn.LoginName:
                                    loginName = data.Text;
                                    break;
                                case DataColumn.TextData:
                                    eventText = data.Text;
                                    break;
                                case DataColumn.ObjectName:
                                    objectName = data.Text;
                                    break;
                            }
                            count++;
                        }
                    }
                    if (count > 1) {
                        // A column that never appears leaves its field empty, so its label is
                        // still printed with nothing after it. The time is the local clock when
                        // the message is built, not a time taken from the event.
                        message = "An SMTP Alert was generated by Alravio Audit (" + _listener.ID + ")."
                            + System.Environment.NewLine
                            + " Login Name: " + loginName + System.Environment.NewLine
                            + " Application Name: " + appName + System.Environment.NewLine
                            + " Host Name: " + hostName + System.Environment.NewLine
                            + " Object Name: " + objectName + System.Environment.NewLine
                            + " Text Data: " + eventText + System.Environment.NewLine
                            + " Client PID: " + pid + System.Environment.NewLine
                            + " Date/Time: " + System.DateTime.Now.ToString();
                        try {
                            // this has to be launched as a new thread, so as to not to disturb the public logging ( non-smtp loggers ) functions
                            ArrayList list = new ArrayList();
                            list.Add(_smtp);
                            list.Add(_port);
                            list.Add(_from);
                            list.Add(_to);
                            list.Add(_useCredentials);
                            list.Add(_uid);
                            list.Add(_pwd);
                            // No separator is added: subject " - prod" gives "Alravio Audit Alert
                            // - prod".
                            list.Add("Alravio Audit Alert" + _subject);
                            list.Add(message);
							list.Add(false);
							list.Add(_important);
							// Queuing returns at once. An exception inside the send happens on a
							// pool thread, so this catch never sees it; the catch only covers
							// building the list and queuing it.
							ThreadPool.QueueUserWorkItem(new WaitCallback(Email.Send), list);
                        } catch (Exception ex) {
                            if (Environment.UserInteractive)
                                Console.WriteLine(" ** Error Logging smtp eventid: " + ((EventInfo)info).guid + " -> " + ex.Message);
                            // The rethrow passes the error to the outer catch, which traces it, so
                            // the event raiser does not see it.
                            throw;
                        }
                    }
                }
            } catch (Exception ex) {
                Alravio.Debug.Log.Trace(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        public LoggerType LogType {
            get { return LoggerType.SMTP; }
        }

        /// <summary>
        /// Getters read without the lock, while setters take alock. A setter therefore waits until
        /// any alert being assembled has been queued.
        /// </summary>
        public string Server {
            get {
                return _smtp;
            }
            set {
                lock (alock) {
                    _smtp = value;
                }
            }
        }

        public string Subject {
            get {
                return _subject;
            }
            set {
                lock (alock) {
                    _subject = value;
                }
            }
        }

        public string UID {
            get {
                return _uid;
            }
            set {
                lock (alock) {
                    _uid = value;
                }
            }
        }

        /// <summary>
        /// The password as given, so that copying it from one logger to another keeps it.
        /// </summary>
        public string PWD {
            get {
                return _pwd;
            }
            set {
                lock (alock) {
                    _pwd = value;
                }
            }
        }

        public string From {
            get {
                return _from;
            }
            set {
                lock (alock) {
                    _from = value;
                }
            }
        }

        public int Port {
            get {
                return _port;
            }
            set {
                lock (alock) {
                    _port = value;
                }
            }
        }

        public string To {
            get {
                return _to;
            }
            set {
                lock (alock) {
                    _to = value;
                }
            }
        }

        /// <summary>
        /// Switching this off stops new alerts from being queued, but it does not recall one
        /// already handed to the thread pool.
        /// </summary>
        public bool Enabled {
            get {
                return _enabled;
            }
            set {
                lock (alock) {
                    _enabled = value;
                }
            }
        }

        public bool Important {
            get {
                return _important;
            }
            set {
                lock (alock) {
                    _important = value;
                }
            }
        }

        public bool UseCredentials {
            get {
                return _useCredentials;
            }
            set {
                lock (alock) {
                    _useCredentials = value;
                }
            }
        }


        public void Start() {
            try {
                // Each call adds another subscription, so calling Start twice sends two mails per
                // event.
                this._listener.DataColumnsEvent += new DataColumnsDelegate(this.SaveData);
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                Alravio.Debug.Log.Trace(ex.Message);
                this.Stop();
            }
        }

        public void Stop() {
            try {
                lock (alock) {
                    // A freshly built delegate can remove the subscription because delegates
                    // compare equal by target and method. One call removes one subscription, and
                    // removing one that was never added does nothing.
                    this._listener.DataColumnsEvent -= new DataColumnsDelegate(this.SaveData);
                }
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                Alravio.Debug.Log.Trace(ex.Message);
            }
        }

        #region Not supported

        /// <summary>
        /// This logger keeps no connection, database or table, so the getter and setter of all
        /// three properties throw a plain Exception. Check LogType before touching them through
        /// ILogger.
        /// </summary>
        public string ConnectionStr {
            get {
                throw new Exception("Property not supported");
            }
            set {
                throw new Exception("Property not supported");
            }
        }

        public string Database {
            get {
                throw new Exception("Property not supported");
            }
            set {
                throw new Exception("Property not supported");
            }
        }

        public string Table {
            get {
                throw new Exception("Property not supported");
            }
            set {
                throw new Exception("Property not supported");
            }
        }

        #endregion
    }
}
