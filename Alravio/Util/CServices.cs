using System;
using System.ServiceProcess;

using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Collections;

namespace Alravio.Util
{
    /// <summary>
    /// Class used to interact with the alravio windows service
    /// </summary>
    class CServices
    {
        private static string _path = "";
        private static string _logpath = "";
        private const string default_path = "c:\\telvinia\\";
        private const int TIMEOUT_SECONDS=30;
		/// <summary>
		/// Gets/sets the log path. By default "c:\telvinia\logs\"
		/// </summary>
        public static string LogPath
        {
            get{
                if(_logpath==""){
                    // An empty cache means the value has not been loaded yet, so a registry value
                    // is read only on first use. Assigning "" through the setter forces a reload
                    // on the next read.
                    if(Registry.GetFromRegistry("LogPath")==null || Registry.GetFromRegistry("LogPath").ToString()=="") 
                        _logpath="c:\\telvinia\\logs";
                    else
                        _logpath=Registry.GetFromRegistry("LogPath").ToString();
                    // Callers join folder names directly onto this path, so it must end with a
                    // backslash.
                    if(!_logpath.EndsWith("\\")) _logpath+="\\";
                }
                return _logpath;
            }
            set
            {
                // The value is stored as given, with no trailing backslash added, so callers
                // setting it must add one themselves.
                _logpath = value;
            }
        }
        /// <summary>
        /// Gets/sets the path. By default "c:\telvinia\" or reads from registry
        /// </summary>
        public static string RootPath
        {
            get
            {
                if (_path == "")
                { //load path from registry

                    // A missing or empty registry value falls back to default_path. The result is
                    // cached after the first read, so later registry changes are not seen until
                    // _path is reset to "".
                    if (Registry.GetFromRegistry("Path") == null || Registry.GetFromRegistry("Path").ToString() == "") _path = default_path;
                    else _path = Registry.GetFromRegistry("Path").ToString();
                    // Callers append "bin\\" and other parts directly, so the path must end with a
                    // backslash.
                    if (!_path.EndsWith("\\")) _path += "\\";
                }
                return _path;
            }
            set
            {
                _path = value;
            }
        }

		/// <summary>
		/// Return the alravio services list
		/// </summary>
		/// <returns></returns>
        public static string[] GetInstances()
        {
            ArrayList a = new ArrayList();
            ServiceController[] sc = ServiceController.GetServices();
            foreach (ServiceController s in sc)
            {
                // Services are matched by display name, case-insensitively, on the "alravio_" prefix.
                // Instances created by CreateInstance must keep that prefix to be listed here.
                if (s.DisplayName.ToLower().StartsWith("alravio_")) a.Add(s.DisplayName);
            }
            string[] ret = new string[a.Count];
            // This copies the ArrayList contents into a typed string array.
            Array.Copy(a.ToArray(), ret, a.Count);
            return ret;
        }
        /// <summary>
        /// Returns a service controller for the specified alravio service instance
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static ServiceController GetInstance(string instanceName)
        {
            return CServices.GetController(instanceName);
        }
        /// <summary>
        /// Gets the configuration path
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static string GetConfigPath(string instanceName)
        {
            string path = "";
            if (CServices.Exists(instanceName))
            {
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\" + instanceName, true);

                // Example: "C:\telvinia\bin\Alravio_A\alravio.exe -n A" has no -x option, so the result
                // is the exe folder plus "alravio.xml": "C:\telvinia\bin\Alravio_A\alravio.xml".
                string imagePath = key.GetValue("ImagePath", "").ToString();
                key.Close();
                //extract the configuration from the imagepath
                int argpos = imagePath.IndexOf(" -x:");
                // All four spellings of the option are four characters long, so argpos + 4 always
                // points at the start of the value.
                if (argpos == -1) argpos = imagePath.IndexOf(" -x ");
                if (argpos == -1) argpos = imagePath.IndexOf(" /x:");
                if (argpos == -1) argpos = imagePath.IndexOf(" /x ");

                if (argpos == -1)
                    path = imagePath.Substring(0, imagePath.LastIndexOf("\\") + 1) + "alravio.xml";
                else
                {
                    // The value ends at the next " -" or " /" option, or at the end of the string.
                    // Example: " -x:cfg.xml -n A" yields "cfg.xml".
                    int posend = imagePath.IndexOf(" -", argpos + 4);
                    if (posend == -1) posend = imagePath.IndexOf(" /", argpos + 4);
                    if (posend == -1) posend = imagePath.Length;
                    path = imagePath.Substring(argpos + 4, posend - argpos - 4);
                }
            }
            // An unknown instance yields "".
            return path;
        }
        /// <summary>
        /// Restart the specified alravio service instance
        /// </summary>
        /// <param name="instanceName"></param>
        public static void RestartInstance(string instanceName)
        {
            ServiceController sc = CServices.GetController(instanceName);
            // An unknown instance is ignored silently.
            if (sc == null) return;
            // A stopped service is only started.
            if (sc.Status != ServiceControllerStatus.Stopped) sc.Stop();
            // If the service is not stopped within TIMEOUT_SECONDS, WaitForStatus throws and Start
            // is never reached.
            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(TIMEOUT_SECONDS)); 
            sc.Refresh();
            // This pause gives the service time to release its resources before it is started
            // again.
            Thread.Sleep(2000);
            sc.Start();
            sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(TIMEOUT_SECONDS)); 
            sc.Refresh();
        }
        /// <summary>
        /// Start the specified alravio service instance
        /// </summary>
        /// <param name="instanceName"></param>
        public static void StartInstance(string instanceName)
        {
            ServiceController sc = CServices.GetController(instanceName);
            if (sc == null) return;    
            // Start throws if the service is already running or starting, so that case returns
            // early.
            if (CServices.IsRunning(instanceName)) return;
            sc.Start();       
            sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(TIMEOUT_SECONDS)); 
            sc.Refresh();
        }
        /// <summary>
        /// Stops the specified alravio service instance. If no wait just sent the event, else
        /// wait until the service is stopped
        /// </summary>
        /// <param name="instanceName"></param>
        /// <param name="waitForEvent"></param>
        /// <returns></returns>
        public static bool StopInstance(string instanceName)
        {
            // This overload sends the stop request without waiting, so it normally returns false
            // while the stop is still pending.
            return CServices.StopInstance(instanceName,false);
        }
        public static bool StopInstance(string instanceName, bool waitForEvent)
        {
            ServiceController sc = CServices.GetController(instanceName);
            if (sc == null) return false;
            if (sc.Status != ServiceControllerStatus.Stopped)
            {
                sc.Stop();
                if (waitForEvent)
                {
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(TIMEOUT_SECONDS));
                    sc.Refresh();
                }
            }
            // Status is a cached value and is only refreshed after a wait, so without waiting it
            // reflects the state before Stop was sent.
            return sc.Status == ServiceControllerStatus.Stopped;
        }
        /// <summary>
        /// Returns if a specified alravio service instance is running.
        /// </summary>
        /// <param name="instanceName"></param>
        /// <returns></returns>
        public static bool IsRunning(string instanceName)
        {
            ServiceController sc = CServices.GetController(instanceName);
            // This is true for Running, StartPending and ContinuePending. StopPending and Paused
            // count as not running.
            if (sc != null) return!(sc.Status!=ServiceControllerStatus.Running && sc.Status!=ServiceControllerStatus.StartPending) ||
                sc.Status==ServiceControllerStatus.ContinuePending;
            else return false;
        }

		/// <summary>
		/// Installs a new alravio service instance.
		/// </summary>
		/// <param name="instanceName">String identification for the new instace. Must start with 'Alravio_'.</param>
		/// <returns>If the service has been successfully created</returns>
        public static bool CreateInstance(string instanceName)
        {
            // Passing "" gives the default configuration path. The second overload never reads
            // overridenConfigPath.
            return CServices.CreateInstance(instanceName, "");
        }

		/// <summary>
		/// Installs a new alravio service instance.
		/// </summary>
		/// <param name="instanceName">String identification for the new instace. Must start with 'Alravio_'.</param>
		/// <param name="overridenConfigPath">Relative path for the xml configuration file</param>
		/// <returns>If the service has been successfully created</returns>
        public static bool CreateInstance(string instanceName,string overridenConfigPath)
        {
            // An existing instance is left untouched and reported as success.
            if(!CServices.Exists(instanceName)){   
                if(!instanceName.ToLower().StartsWith("alravio_")) throw new Exception("The service name must start with 'Alravio_'");  
                //1 create folder intance
                string folder=CServices.RootPath + "bin\\" + instanceName + "\\";
                string logFolder=CServices.LogPath + instanceName + "\\";
                string binFolder=CServices.RootPath+"bin\\";
                if(!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                if(!Directory.Exists(logFolder)) Directory.CreateDirectory(logFolder);
                //2 copy core files from lib path
                string[] files=Directory.GetFiles(binFolder);
                // Only the files directly in bin\ are copied, not subfolders, so the instance
                // folders themselves are not copied. Existing files are overwritten.
                foreach(string f in files){                    
                    string fname=f.Substring(f.LastIndexOf("\\")+1,f.Length-f.LastIndexOf("\\")-1);
                    File.Copy(f,folder + fname,true);
                }
                //3 install service                
                string remoteInstanceName=instanceName;
                // The installer gets the name after the first underscore, for example "Alravio_Sales"
                // gives "Sales". A name that starts with an underscore is passed unchanged.
                if(instanceName.IndexOf("_")>0)
                    remoteInstanceName=instanceName.Substring(instanceName.IndexOf("_")+1,instanceName.Length-instanceName.IndexOf("_")-1);

                Process p=new Process();
                p.StartInfo.FileName=folder + "alravio.exe";
                p.StartInfo.ErrorDialog=false;
                p.StartInfo.Arguments="-i -n " + remoteInstanceName;
                p.StartInfo.CreateNoWindow=true;
                p.StartInfo.WindowStyle=ProcessWindowStyle.Hidden;
                if(!p.Start()) return false;     
                // The wait is capped at 30 seconds. The exit code is never checked.
                p.WaitForExit(30000);
                //4 add the instance name to the service startup params
                RegistryKey key=Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\"+instanceName,true);
                // No key: the installer failed or has not finished.
                if(key==null) return false;
                string imagePath=(string)key.GetValue("ImagePath");
                // Appending -n means the service receives its instance name every time it starts.
                imagePath=imagePath + " -n " + remoteInstanceName;
                key.SetValue("ImagePath",imagePath);
                key.Close();
               // This is false only if the installer was still running after 30 seconds, even
               // though the registry has already been changed.
               return p.HasExited;
            }
            return true;           
        }
        /// <summary>
        /// Removes the specified service instance.
        /// </summary>
        /// <param name="instanceName">String identifier of the service instance. Must begin with 'Alravio_'.</param>
        /// <returns>If the service has been successfully deleted</returns>
        public static bool DeleteInstance(string instanceName)
        {            
            // The uninstaller run here is the copy inside the instance's own folder, so that
            // folder must still exist. The folder and logs are not removed.
            string folder=CServices.RootPath+"bin\\" + instanceName + "\\";
            string remoteInstanceName=instanceName;
            if(instanceName.IndexOf("_")>0)
                remoteInstanceName=instanceName.Substring(instanceName.IndexOf("_") + 1, instanceName.Length - instanceName.IndexOf("_") - 1);

            Process p=new Process();
            p.StartInfo.FileName=folder + "alravio.exe";
            p.StartInfo.ErrorDialog=false;
            p.StartInfo.Arguments="-u -n " + remoteInstanceName;
            p.StartInfo.CreateNoWindow=true;
            p.StartInfo.WindowStyle=ProcessWindowStyle.Hidden;
            if(!p.Start()) return false;
            p.WaitForExit(30000);
            // This is true when the uninstaller exits within 30 seconds with exit code 0.
            return p.HasExited && p.ExitCode == 0;           
        }
        /// <summary>
        /// Gets a service controller for the specified instance.
        /// </summary>
        /// <param name="instanceName">String identifier of the service instance. Must begin with 'Alravio_'.</param>
        /// <returns>The service controller that owns the service instance, or null if not exist</returns>
        private static ServiceController GetController(string instanceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                // The lookup uses the display name, not the service name, and ignores case. It
                // returns the first match.
                if (s.DisplayName.ToLower().Equals(instanceName.ToLower())) return s;
            }
            return null;
        }
		/// <summary>
		/// Check if a service instace exist on the computer
		/// </summary>
		/// <param name="instanceName"></param>
		/// <returns></returns>
        public static bool Exists(string instanceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                if (s.DisplayName.ToLower().Equals(instanceName.ToLower())) return true;
            }
            return false;
        }
    }
}
