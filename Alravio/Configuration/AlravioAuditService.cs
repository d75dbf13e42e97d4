using System;
using Alravio.Util;

namespace Alravio.Configuration
{
    /// <summary>
    /// The Windows service AlravioIDSWS, through the service control manager.
    /// </summary>
    public static class AlravioAuditService
    {
        private const String SERVICE_NAME = "AlravioIDSWS";

        /// <summary>
        /// False also where the machine has no service control manager to ask.
        /// </summary>
        public static bool IsServiceFound
        {
            get
            {
                try { return CServices.Exists(SERVICE_NAME); }
                catch (NotImplementedException) { return false; }
            }
        }

        public static bool IsServiceRunning
        {
            get { return IsServiceFound && CServices.IsRunning(SERVICE_NAME); }
        }

        public static void Start()
        {
            CServices.StartInstance(SERVICE_NAME);
        }

        public static void Stop()
        {
            CServices.StopInstance(SERVICE_NAME, true);
        }
    }
}
