// Stand-in for Microsoft SQL Server (not the real product): it speaks TDS 7.4 on 127.0.0.1 to
// Mono's SqlClient, keeps its databases in SQLite files and runs SQL Trace, for the T-SQL that
// Alravio Audit sends and no more. SQL logins only; no integrated security.
//
//   mono SqlServerStandIn.exe --port 14330 --login sa:Secret1 --data <folder> [--browser-port 1434]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433, browserPort = 1434;
            string data = "sqldata";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--browser-port": browserPort = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--login":
                        int colon = args[i + 1].IndexOf(':');
                        Session.AddLogin(args[i + 1].Substring(0, colon), args[i + 1].Substring(colon + 1));
                        break;
                    default:
                        Console.Error.WriteLine("usage: SqlServerStandIn --port N --login user:password --data folder [--browser-port N]");
                        return 2;
                }
            }
            Store.Open(data);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread browser = new Thread(() => Browser(browserPort, port));
            browser.IsBackground = true;
            browser.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Thread t = new Thread(new Session(client).Run);
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>
        /// SQL Server Browser: a request byte 0x02 gets the instance list with its tcp port.
        /// </summary>
        static void Browser(int browserPort, int port)
        {
            try
            {
                using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, browserPort)))
                {
                    while (true)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] req = udp.Receive(ref from);
                        if (req.Length == 0 || req[0] != 0x02) continue;
                        byte[] text = Encoding.ASCII.GetBytes("ServerName;127.0.0.1;InstanceName;MSSQLSERVER;IsClustered;No;Version;15.0.2000.5;tcp;" + port + ";;");
                        byte[] reply = new byte[text.Length + 3];
                        reply[0] = 0x05;
                        reply[1] = (byte)text.Length;
                        reply[2] = (byte)(text.Length >> 8);
                        text.CopyTo(reply, 3);
                        udp.Send(reply, reply.Length, from);
                    }
                }
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("SQL Browser on udp " + browserPort + " not started: " + ex.Message);
            }
        }
    }
}
