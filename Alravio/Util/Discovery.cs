using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace Alravio.Util
{
	/// <summary>
	/// Discovery server found structure
	/// </summary>
    struct ServersFound
    {
		/// <summary>
		/// Server name
		/// </summary>
        public string server;
		/// <summary>
		/// Ip address
		/// </summary>
        public string ip;
		/// <summary>
		/// Listening port
		/// </summary>
        public string port;
		/// <summary>
		/// Server version
		/// </summary>
        public string version;
		/// <summary>
		/// Server instance name
		/// </summary>
        public string instance;
		/// <summary>
		/// Server type
		/// </summary>
        public string type;
    }

	/// <summary>
	/// Class to scan the LAN for different servers
	/// </summary>
    class Discovery
    {
		/// <summary>
		/// Run a scan for SQL Servers
		/// </summary>
        public static List<ServersFound> SQLServers
        {
            get
            {
                List<ServersFound> servers=new List<ServersFound>();                
                try
                {
                    Socket sUDP = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    sUDP.EnableBroadcast = true;
                    sUDP.ReceiveTimeout = 3000;
                    // This broadcasts a single-byte request to UDP port 1434, where SQL Server
                    // instances on the local subnet answer. The registry value
                    // DiscoveryAddress, when set, is asked instead of the broadcast address.
                    IPEndPoint target = new IPEndPoint(IPAddress.Parse((string)Registry.GetFromRegistry("DiscoveryAddress") ?? IPAddress.Broadcast.ToString()), 1434);

                    Byte[] sendBytes = { 0x02 };
                    sUDP.SendTo(sendBytes, target);                        
                    try
                    {
                        // Replies are read until Receive times out after 3 seconds. The
                        // timeout exception ends the loop and is swallowed, so that is the
                        // normal exit.
                        while (true)
                        {
                            // A datagram holds at most 65535 bytes; the reply's length is the
                            // two bytes after its type, low byte first.
                            byte[] buffer = new byte[65535];
                            sUDP.Receive(buffer);
                            try
                            {
                                byte[] res = CByteConverter.SubByte(buffer, 3, buffer[1] + buffer[2] * 256);
                                string str = Encoding.ASCII.GetString(res);
                                // The reply text holds name;value pairs separated by
                                // semicolons, so odd indexes hold the values. A short reply
                                // is passed over.
                                string[] vals = str.Split(';');
                                ServersFound s = new ServersFound();
                                s.type = "SQLSERVER";
                                s.server = vals[1];
                                s.instance = vals[3];
                                s.version = vals[7];
                                s.port = vals[9];
                                // A failed DNS lookup passes over this reply only.
                                IPHostEntry hostEntry = Dns.GetHostEntry(s.server);
                                if (hostEntry.AddressList.GetLength(0) > 0)
                                            s.ip = hostEntry.AddressList[0].ToString();
                                else s.ip = "";
                                // ServersFound is a struct, so IndexOf compares by field
                                // values. An identical reply from the same instance is added
                                // only once.
                                if (servers.IndexOf(s) == -1) servers.Add(s);
                            }
                            catch { }
                        }
                    }
                    catch { }
                    sUDP.Close();
                }
                catch { }
                // Any failure returns only the servers gathered so far, possibly none.
                return servers;
            }
        }
    }
}
