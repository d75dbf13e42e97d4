using System;
using System.Diagnostics;
using System.IO;

namespace Alravio.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer), started on a free port of 127.0.0.1 with an empty
    /// data folder, login sa / Secret1.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public readonly int Port;
        public readonly string Server;
        public readonly Process Process;

        public StandIn()
        {
            Port = SmtpReceiver.FreePort();
            Server = "127.0.0.1," + Port;
            string data = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid());
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStandIn.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" --port " + Port + " --login sa:Secret1 --data \"" + data + "\" --browser-port 1434");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process = Process.Start(psi);
            string line = Process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening")) throw new Exception("stand-in did not start: " + line);
        }

        /// <summary>
        /// With an application name that starts with AlravioAudit, the test listeners leave the
        /// connection's events out, as they leave out the program's own.
        /// </summary>
        public string ConnectionString(string user = "sa", string password = "Secret1", string application = null)
        {
            return "Data Source=" + Server + ";UID=" + user + ";PWD=" + password + ";Pooling=false;"
                + (application == null ? "" : "Application Name=" + application + ";");
        }

        public void Dispose()
        {
            try { Process.Kill(); } catch { }
        }
    }
}
