using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Diagnostics;
using Alravio.Util;

namespace EVVAREX.Service.IDS
{
	/// <summary>
	/// Registers the service to run automatically under LocalSystem. The installers are added
	/// whether or not the service exists, so that it can also be uninstalled.
	/// </summary>
	[RunInstaller(true)]
	public class AlravioIDSWSInstaller : Installer
	{		
		private ServiceInstaller		serviceInstaller;
		private ServiceProcessInstaller	processInstaller;
        private System.ComponentModel.IContainer components = null;
		
        public AlravioIDSWSInstaller()
        {
			InitializeComponent();
			
			try
			{
				processInstaller = new ServiceProcessInstaller();
				serviceInstaller = new ServiceInstaller();

				//service settings
				//default service user
				processInstaller.Account = ServiceAccount.LocalSystem;
				//run automatically
				serviceInstaller.StartType = ServiceStartMode.Automatic;
				serviceInstaller.ServiceName = "AlravioIDSWS";
				serviceInstaller.DisplayName = "AlravioIDSWS";
				serviceInstaller.Description = "Manages Listeners for Alravio Audit.";			
				
				Installers.Add(serviceInstaller);
				Installers.Add(processInstaller);
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("AlravioIDSWS Service Install", ex.Message, EventLogEntryType.Error);
				// Rethrown after logging so that installation fails instead of finishing without
				// the service.
				throw;
			}

			try
			{
                // Start the Alravio Management service if it is stopped so it picks up the new service
				if (CServices.Exists("AlravioIDSWS"))
				{
				   ServiceController sc = new ServiceController ("Alravio Management Service");
				   if (sc != null)
				   {
					   // Refresh reads the current status from the service control manager before
					   // it is checked.
					   sc.Refresh();
					   if (sc.Status == ServiceControllerStatus.Stopped)
					      sc.Start();
					   sc.Close();
				   }
				}
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("AlravioIDSWS Service Install", ex.Message, EventLogEntryType.Error);
				throw;
			}
		}
		
        protected override void Dispose(bool disposing)
        {
          if(disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }
        
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
        }
	}
}
