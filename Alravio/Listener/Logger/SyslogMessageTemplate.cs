/*
 * Formats one syslog line: a header of "<priority>", local timestamp, host and source tag,
 * followed, for an empty template, by colon-separated event fields and the custom text. Priority
 * is facility*8+severity, so local_use_0 (16) with Warning (4) gives "<132>".
 */
using System;

namespace Alravio.Listener.Logger
{
	[Serializable]
	internal class SyslogMessageTemplate
	{
		internal static string BuildMessageFromTemplate(string template, LoggerSyslog.Facility facility,LoggerSyslog.Severity severity, string hostname, string source,  string appName, string clientPID, string clientHost, 
							string loginName, string tsql, string objectName, string serverName, string eventClass, string IP_MAC,
							string databaseId, string duration, string reads, string spid, string writes, string cpu, string custom)
		{
			string ret = "";
			
			int priority = (int)facility*8+(int)severity;
			string priorityText = "<"+priority.ToString()+">";

			// Day is zero-padded, no year or zone is written, and the month name follows the
			// current culture.
			string timestamp = DateTime.Now.ToString("MMM dd HH:mm:ss");

			// Blank values fall back to fixed defaults: source becomes "Alravio" and hostname
			// becomes the local DNS name.
			if (source.Trim() == "")  source = "Alravio";
			if (hostname.Trim() == "") hostname = System.Net.Dns.GetHostName();
			
			string firstline = priorityText +  timestamp + " " +  hostname.Trim() + " " + source.Trim() + " ";


			string nextlines = "";
			
			// Only an empty template produces a body; any other value leaves just the header.
			if (template == "")
			{
				nextlines = eventClass + ":" + serverName + ":" + IP_MAC + ":" + clientHost + ":" + appName  + ":" + clientPID  + ":" + loginName + ":";
				nextlines += custom;
			}

			ret += firstline + nextlines;

			// The whole line is cut to 1024 characters, keeping the header and dropping the end of
			// the body.
			if (ret.Length > 1024)
				ret = ret.Remove(1024);

			return ret;
	
		}

		
	}
}
