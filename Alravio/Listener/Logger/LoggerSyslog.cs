/*
 * Forwards audited SQL events raised by the listener to a syslog server. Start subscribes SaveData
 * to the listener's DataColumnsEvent and Stop removes it. For each event, SaveData copies the
 * event's version, server, columns and class under alock and keeps a fixed set of column values.
 * It then builds the text with SyslogMessageTemplate.BuildMessageFromTemplate and queues
 * Message.Send on the thread pool, so the raising thread does not wait for the send. Members that
 * belong to other logger kinds (credentials, mail addresses, database settings) throw when
 * touched.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using Alravio.Listener;
using Alravio.Listener.SQLEvents;
using IEventClass = Alravio.Listener.SQLEventClasses.IEventClass;
using Alravio.Messaging.Syslog;

namespace Alravio.Listener.Logger
{
	[Serializable]
	internal sealed class LoggerSyslog : BaseLogger, ILogger
	{
		#region Private props
		private string _server = "";
		private bool _enabled = false;
		private int _port = 0;
		/// <summary>
		/// Defaults kept by the four-argument constructor; log_audit (13) with Alert (1) gives
		/// syslog priority 13*8+1 = 105.
		/// </summary>
		private Facility _facility = Facility.log_audit;
		private Severity _severity = Severity.Alert;
		/// <summary>
		/// Sent as the source tag of every message; because it is never blank, the template's
		/// fallback to "Alravio" does not apply to this logger.
		/// </summary>
		private string _source = "AlravioAudit";
		private string _messageTemplate = "";
		private string _customMsg = "";
		#endregion

		/// <summary>
		/// Values are the syslog facility codes 0 to 23; the template multiplies them by 8 to form
		/// the priority, so the numbers must not change.
		/// </summary>
		public enum Facility
		{		
			kernel_messages				=	0,
			user_level_messages				=	1,
			mail_system				=	2,
			system_daemons				=	3,
			security_authorization_messages				=	4,
			messages_generated_internally_by_syslogd				=	5,
			line_printer_subsystem				=	6,
			network_news_subsystem		=	7,
			UUCP_subsystem				=	8,
			clock_daemon				=	9,
			security_authorization_messages2				=	10,
			FTP_daemon			=	11,
			NTP_subsystem				=	12,
			log_audit					=	13,
			log_alert					=	14,
			clock_daemon2				=	15,
			local_use_0				=	16,
			local_use_1						=	17,
			local_use_2					=	18,
			local_use_3		=	19,
			local_use_4					=	20,
			local_use_5					=	21,
			local_use_6					=	22,
			local_use_7			=	23,
		}

		/// <summary>
		/// Syslog severity levels, 0 most severe to 7 least; they are added to facility*8, so
		/// values must stay within 0 to 7.
		/// </summary>
		public enum Severity
		{
			Emergency				=	0,
			Alert					=	1,	
			Critical				=	2,
			Error					=	3,
			Warning					=	4,
			Notice					=	5,
			Informational			=	6,
			Debug					=	7,
		}
		/// <summary>
		/// Shared by the Server, Port and Enabled setters, SaveData and Stop, so a setter cannot
		/// change settings while a message is being built.
		/// </summary>
		private object alock = new Object();

		/// <summary>
		/// Leaves the logger disabled with an empty template and custom message, so SaveData sends
		/// nothing until Enabled is set to true.
		/// </summary>
		public LoggerSyslog(Listener listener, string server, int port, string ID) : base(listener)
		{
			_server =server;
			_port = port;
			_id = ID;
		}

		
		public LoggerSyslog(Listener listener, string server, int port, string messageTemplate, Facility facility, Severity severity, bool enabled, string customMsg, string ID) : base(listener)
		{
			_server =server;
			_enabled = enabled;
			_port = port;
			_id = ID;
			_messageTemplate = messageTemplate;
			_facility = facility;
			_severity = severity;
			_customMsg = customMsg;
		}

		internal string Template
		{
			get {return _messageTemplate;}
			set { _messageTemplate = value; }
		}

		public Facility SyslogFacility
		{
			get {return _facility;}
			set { _facility = value; }
		}

		public Severity SyslogSeverity
		{
			get {return _severity;}
			set { _severity = value; }
		}

		public string CustomMessage
		{
			get {return _customMsg;}
			set {_customMsg = value;}
		}

		/// <summary>
		/// Copies every setting into a new instance bound to the same listener; the copy receives
		/// no events until its own Start is called.
		/// </summary>
		public ILogger Clone()
		{
			return new LoggerSyslog(_listener, _server, _port, _messageTemplate, _facility, _severity, _enabled, _customMsg, _id);
		}

		#region SaveData
		/// <summary>
		/// info must be an EventInfo; the casts in the first lock run outside the try, so an
		/// InvalidCastException there goes back to the code raising the event.
		/// </summary>
		private void SaveData(Object info)
		{
			IDataColumn[] cols;
			string version;
			string sqlServer;
			IEventClass eventClass;
			lock(alock)
			{
				if (Environment.UserInteractive && Enabled)
					Console.WriteLine(" Logging syslog eventid: " + ((EventInfo)info).guid);

				version = ((EventInfo)info).Version;
				sqlServer = ((EventInfo)info).SQLServer;
				cols = ((EventInfo)info).EventObj;
				eventClass = ((EventInfo)info).EventClass;
			}

			try
			{
				lock(alock)
				{
					// Enabled is read under the lock, so an event that arrives after Enabled is
					// set false sends nothing.
					if (!Enabled)
						return;
			
					string logMsg = "";
					// count counts non-null columns from 1, so count > 1 means at least one column
					// was present, even one with no matching case.
					int count = 1;
					string	appName = "";
					string	clientPid = "";
					string	hostName = "";
					string	loginName = "";
					string	tsql = "";
					string  objName = "";
					string databaseId = "";
					string duration = "";
					string reads = "";
					string spid = "";
					string writes = "";
					string cpu = "";
					
					// A later column with the same ID overwrites the earlier value; columns with
					// other IDs are ignored by the switch but still counted.
					foreach (IDataColumn col in cols)
					{
						if (col != null)
						{
							switch (col.DataColumnID)
							{
								case DataColumn.ApplicationName:
									appName = col.Text;
									break;
								case DataColumn.ClientProcessID:
									clientPid = col.Text;
									break;
								case DataColumn.HostName:
									hostName = col.Text;
									break;
								case DataColumn.LoginName:
									loginName = col.Text;
									break;
								case DataColumn.TextData:
									tsql = col.Text;
									break;
								case DataColumn.ObjectName:
									objName = col.Text;
									break;
								case DataColumn.DatabaseID:
									databaseId = col.Text;
									break;
								case DataColumn.Duration:
									duration = col.Text;
									break;
								case DataColumn.Reads:
									reads = col.Text;
									break;
								case DataColumn.SPID:
									spid = col.Text;
									break;
								case DataColumn.Writes:
									writes = col.Text;
									break;
								case DataColumn.CPU:
									cpu = col.Text;
									break;
								default:
									break;
							}
							count++;
						}
					}
					
					if (count > 1)
					{
						//Format the message using the default template
						logMsg = SyslogMessageTemplate.BuildMessageFromTemplate("", _facility, _severity, hostName, _source, appName, clientPid, hostName, loginName, tsql, objName, sqlServer, eventClass.EventClassID.ToString(), "", databaseId, duration, reads, spid, writes, cpu, _customMsg);
						
						//pass it to Syslog.Message.Send and forget...						
						try
						{							
							// Message.Send gets this ArrayList as its single state object, holding
							// server, port, message and false in that order.
							ArrayList parameters = new ArrayList();
							parameters.Add(_server);
							parameters.Add(_port);
							parameters.Add(logMsg);
							parameters.Add(false);

							// QueueUserWorkItem returns once the item is queued, so errors thrown
							// during the send happen on a pool thread and never reach the catch
							// below.
							ThreadPool.QueueUserWorkItem(new WaitCallback(Message.Send), parameters);
						}
						catch (Exception x)
						{
							if (Environment.UserInteractive)
								Console.WriteLine(" ** Error Logging syslog eventid: " + ((EventInfo)info).guid + " -> " + x.Message);
							// Rethrown so the outer catch also writes it to the trace log.
							throw;
						}
					}
				}
			}
			catch (Exception x)					
			{
				// Failures after the casts end here: they are traced and swallowed, so no
				// exception goes back to the code raising the event.
				Alravio.Debug.Log.Trace(x.Message);
				System.Diagnostics.Debug.WriteLine(x.Message);
			}
		}

		#endregion

		#region ILogger Members
		public LoggerType LogType
		{
			get {return LoggerType.Syslog;}
		}

		public string Server
		{
			get{return _server;}
			set{lock(alock){_server = value;}}
		}

		public string UID
		{
			// Syslog needs no credentials; each unsupported member throws on both get and set.
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		public string PWD
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		public string From
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		public int Port
		{
			get {return _port;}
			set {lock(alock){_port = value;}}
		}

		public string To
		{
			get {throw new Exception("Property not supported");}
			set{throw new Exception("Property not supported");}
		}

		public bool Enabled
		{
			get{return _enabled;}
			set{lock(alock){_enabled = value;}}
		}

		public bool UseCredentials
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		/// <summary>
		/// Each call adds one more subscription, so calling Start twice without Stop sends every
		/// event twice.
		/// </summary>
		public void Start()
		{
			try
			{
				//Register self to MainEventClass
				_listener.DataColumnsEvent += new DataColumnsDelegate(SaveData);
			}
			catch (Exception x)
			{
				System.Diagnostics.Debug.WriteLine(x.Message);
				Alravio.Debug.Log.Trace(x.Message);						
				// Removes the handler again if subscribing failed, so the logger is not left
				// partly registered.
				Stop();
			}
		}

		/// <summary>
		/// A new delegate removes the handler because delegates for the same method and target
		/// compare equal; removing when not subscribed does nothing.
		/// </summary>
		public void Stop()
		{
			try
			{
				lock(alock)
				{
					//Deregister from MainEventClass
					_listener.DataColumnsEvent -= new DataColumnsDelegate(SaveData);
				}
			}
			catch (Exception x)				
			{
				Alravio.Debug.Log.Trace(x.Message);
				System.Diagnostics.Debug.WriteLine(x.Message);				
			}
		}

		public string ConnectionStr
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		public string Database
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}

		public string Table
		{
			get {throw new Exception("Property not supported");}
			set {throw new Exception("Property not supported");}
		}
		#endregion
	}
}
