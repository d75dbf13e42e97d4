using System;
using System.Diagnostics;
using System.Text;
using System.Net.Sockets;
using Alravio.Util;

namespace Alravio.Messaging.Syslog
{
   /// <summary>
   /// Sends one text event to a central logging server as a single UDP datagram, cut to at most
   /// 1024 bytes.
   /// </summary>
   class Message
   {
      internal static void Send(object parameters)
      {
         // Thread-start form: parameters must be an ArrayList holding server, port, message and
         // silenceExceptions in that order, or the casts throw.
         Send((string)((System.Collections.ArrayList)parameters)[0],
              (int)((System.Collections.ArrayList)parameters)[1],
              (string)((System.Collections.ArrayList)parameters)[2],
              (bool)((System.Collections.ArrayList)parameters)[3]);
      }

      internal static bool Send(string server, int port, string message, bool silenceExceptions)
      {
         UdpClient udpc = null;

         try
         {
            // The local socket takes any free port, so sends never compete for one.
            udpc = new UdpClient();

            byte[] bMessage = Encoding.ASCII.GetBytes(message);
            // Characters outside ASCII become '?'; a 3000-byte message sends only its first 1024
            // bytes.
            byte[] bData = CByteConverter.SubByte(bMessage, 0, (bMessage.Length > 1024 ? 1024 : bMessage.Length));

            int nMessageLength = bData.Length;

            udpc.Connect(server, port);
            udpc.Send(bData, nMessageLength);
         }
         catch (Exception exc)
         {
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

            if (Environment.UserInteractive)
               Console.WriteLine(" ** Error Logging syslog event: " + exc.Message);

            // Any failure, including binding or a null message, is reported by returning false
            // rather than throwing.
            return false;
         }
         finally
         {
            // Errors while closing are only traced, so they never replace the return value.
            try
            {
               if (udpc != null)
                  udpc.Close();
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
