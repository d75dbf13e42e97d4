/*
 * Sends a text message as one UDP datagram to a given server and port, encoded as ASCII and cut to
 * at most 1024 bytes. The object overload unpacks an ArrayList holding server, port, message and
 * silence flag, in that order, and calls the typed overload. That overload reports failure by
 * returning false and logging instead of throwing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Net.Sockets;
using Alravio.Util;

namespace Alravio.Messaging.Syslog
{
   class Message
   {
      internal static void Send(object parameters)
      {
         ArrayList list = (ArrayList)parameters;
         // The true or false result is discarded here, so failures from this path show only in the
         // logs.
         Send((string)list[0],
              (int)list[1],
              (string)list[2],
              (bool)list[3]);
      }

      internal static bool Send(string server, int port, string message, bool silenceExceptions)
      {
         UdpClient udpClient = null;

         try
         {
            // The local socket takes any free port, so sends never compete for one.
            udpClient = new UdpClient();

            byte[] bMessage = Encoding.ASCII.GetBytes(message);
            // A 1500-byte message sends its first 1024 bytes, and a 200-byte message is sent
            // whole.
            byte[] bData = CByteConverter.SubByte(bMessage, 0, Math.Min(bMessage.Length, 1024));

            udpClient.Connect(server, port);
            udpClient.Send(bData, bData.Length);
         }
         catch (Exception exc)
         {
            // Silenced errors still reach the trace, but without the inner message and stack
            // trace.
            if (!silenceExceptions)
            {
            Debug.Log.LogError(exc.Message
                             + Environment.NewLine
                             + (exc.InnerException == null ? "" : exc.InnerException.Message)
                             + Environment.NewLine
                             + exc.StackTrace, EventLogEntryType.Error);
            }
            else
               Debug.Log.Trace(exc.Message);

            // The console echo runs whether or not errors are silenced.
            if (Environment.UserInteractive)
               Console.WriteLine(" ** Error Logging syslog event: " + exc.Message);

            return false;
         }
         finally
         {
            // A failure while closing is only traced, so the result reflects the send alone.
            try
            {
               if (udpClient != null)
                  udpClient.Close();
            }
            catch (Exception exc)
            {
               Debug.Log.Trace(exc.Message);
            }
         }

         return true;
      }
   }
}
