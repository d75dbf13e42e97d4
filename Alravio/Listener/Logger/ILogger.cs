using System;

namespace Alravio.Listener.Logger
{
	/// <summary>
	/// A listener's logger: it subscribes to the listener's DataColumnsEvent on Start.
	/// </summary>
	public interface ILogger
	{
		ILogger Clone();
		Listener Listener { get; set; }
		void Start();
		void Stop();
		LoggerType LogType { get; }
		bool Enabled { get; }
		string Database { get; }
		string Table { get; }
	}

	/// <summary>
	/// The registry Type of a logger entry.
	/// </summary>
	public enum LoggerType
	{
		SQLServer = 1,
		SMTP = 2,
		Syslog = 3,
	}
}
