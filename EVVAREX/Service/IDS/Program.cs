/*
 * Entry point: with a single "-c" argument it runs the listeners in a console until Escape is
 * pressed; otherwise it hands a Monitor to the service control manager.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Alravio.Util;

namespace EVVAREX.Service.IDS
{
	internal static class Program
	{
		const string ERR_MT101 = "MT101 - ERROR - Error while starting AlravioIDSWS: ";

		static Monitor alravioMonitorSrv = new Monitor();

		static void Main()
		{
			string[] cmdArgs = Environment.GetCommandLineArgs();

			// GetCommandLineArgs puts the executable path at index 0, so a length of 2 means "-c"
			// is the only argument given.
			if(cmdArgs != null && cmdArgs.GetLength(0) == 2 && cmdArgs[1] == "-c")
			{
				Console.WriteLine("Alravio Audit Service - Copyright 2007");
				Monitor consoleMonitor = new Monitor();
				consoleMonitor.StartListeners();
				ThreadPool.QueueUserWorkItem(new WaitCallback(consoleMonitor.UpdateListeners));

				// Only Escape (character 27) stops the listeners and exits; any other key is
				// ignored.
				while(true)
				{
					if (Console.ReadKey().KeyChar == (char)27)
					{
						consoleMonitor.StopListeners();
						break;
					}
				}

				return;
			}
			else
			{
				ServiceBase.Run(alravioMonitorSrv);
				return;
			}
		}
	}
}
