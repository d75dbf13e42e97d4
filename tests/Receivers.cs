using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Alravio.Tests
{
    /// <summary>
    /// An SMTP server (Debian's python3-aiosmtpd) on 127.0.0.1 that takes AUTH for alert/Mail1
    /// and keeps each mail as a file.
    /// </summary>
    public sealed class SmtpReceiver : IDisposable
    {
        /// <summary>
        /// Picked when the object is created, before the constructor passes it to the script.
        /// </summary>
        public readonly int Port = FreePort();
        readonly string _folder = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid());
        readonly Process _p;

        public SmtpReceiver()
        {
            Directory.CreateDirectory(_folder);
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtp_receiver.py");
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" " + Port + " \"" + _folder + "\" alert Mail1");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardInput = true;
            _p = Process.Start(psi);
            // Blocks until the receiver writes its first line; anything other than "ready" means
            // it did not start.
            if (_p.StandardOutput.ReadLine() != "ready") throw new Exception("SMTP receiver did not start");
        }

        public List<string> Mails
        {
            get
            {
                List<string> mails = new List<string>();
                // Each .eml file holds one mail; the list is read afresh on every call.
                foreach (string f in Directory.GetFiles(_folder, "*.eml")) mails.Add(File.ReadAllText(f));
                return mails;
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system choose; the port is released before return, so nothing
        /// listens on it until a caller binds it.
        /// </summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // Closing standard input comes first, then a wait of up to five seconds before Kill;
            // errors, such as those from a process that has already exited, are swallowed.
            try { _p.StandardInput.Close(); _p.WaitForExit(5000); _p.Kill(); } catch { }
        }
    }

    /// <summary>
    /// A syslog receiver: a UDP socket on 127.0.0.1.
    /// </summary>
    public sealed class SyslogReceiver : IDisposable
    {
        public const string Address = "127.0.0.1";
        public readonly int Port;
        readonly UdpClient _udp;
        public readonly List<string> Messages = new List<string>();

        public SyslogReceiver()
        {
            Port = SmtpReceiver.FreePort();
            _udp = new UdpClient(new IPEndPoint(IPAddress.Parse(Address), Port));
            Thread t = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        // Each datagram is one message, decoded as ASCII.
                        string msg = Encoding.ASCII.GetString(_udp.Receive(ref from));
                        // Locked because the test thread reads the list while this thread adds to
                        // it.
                        lock (Messages) Messages.Add(msg);
                    }
                }
                catch { }
            });
            // The loop never ends by itself: Dispose closes the socket, Receive throws, and the
            // catch ends the thread.
            t.IsBackground = true;
            t.Start();
        }

        public int Count { get { lock (Messages) return Messages.Count; } }

        public void Dispose() { _udp.Close(); }
    }
}
