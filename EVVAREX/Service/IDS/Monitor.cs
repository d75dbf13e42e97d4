/*
 * Runs the listener host, either as a Windows service or in Program's console mode: it starts the
 * listeners configured as active, subject to a licence count, then polls a command queue every two
 * seconds to add, start, stop or reconfigure listeners and their loggers. StartListeners must run
 * first, because it sets the running flag and fills _mgr, which UpdateListeners and StopListeners
 * both use. UpdateListeners runs on a thread-pool thread until StopListeners clears _isRunning.
 * Each listener's state is mirrored into its own registry key, and a global LastUpdate value is
 * rewritten on every polling pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;

using static Alravio.Command;
using Alravio.Listener;
using Alravio.Listener.Logger;
using Alravio.Configuration;
using Alravio.Util;
using Alravio.Debug;

namespace EVVAREX.Service.IDS
{
	public class Monitor : ServiceBase
	{
		/// <summary>
		/// Message prefixes; each log call appends the exception text, the raw command, or the
		/// listener name.
		/// </summary>
		const string ERR_MT001 = "MT001 - ERROR - Error while starting listeners: ";
		const string ERR_MT004 = "MT004 - WARNING - Alravio IDS Monitor - Unknown Command: ";
		const string ERR_MT002 = "MT002 - ERROR - An error took place while updating existing listeners: ";
		const string ERR_MT005 = "MT005 - WARNING - Alravio IDS Monitor - Unknown Listener: ";
		const string ERR_MT003 = "MT003 - ERROR - Alravio Service Failed to Start: ";
		const string ERR_MT006 = "MT006 - ERROR - An error occurred while shutting down: ";

		private System.ComponentModel.IContainer components = null;
		private object alock = new object();
		/// <summary>
		/// Loop condition for UpdateListeners; once StopListeners sets it false, the polling loop
		/// ends after its current pass and sleep.
		/// </summary>
		private bool _isRunning = false;
		/// <summary>
		/// Holds the live listener set; it stays null until StartListeners loads it from
		/// configuration.
		/// </summary>
		private ListenerMgr _mgr = null;
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public Monitor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Uses the same service name that the installer registers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ServiceName = "AlravioIDSWS";
		}

		internal void StartListeners()
		{
			lock (alock)
			{
				_isRunning = true;
			}

			if (Environment.UserInteractive)
				Console.WriteLine("Starting Listeners Automatically...");

            // Global timestamp, rewritten here, on every polling pass and on stop.
            Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString());
            
			try
			{
				Alravio.Command.Clear();
				
				_mgr = Storage.GetListenerManagerFromConfig();

				foreach (Alravio.Listener.Listener l in _mgr)
				{
					// An active listener that is not connected is started only with a valid
					// licence key, and only while the running count differs from the licence
					// count. For example, with 3 licences and 3 running, a fourth is logged as out
					// of licences and left stopped. An invalid key skips it without a log entry.
					if (Storage.IsActive(l))
					{
						if (!l.IsConnected)
						{
							if (Storage.IsValidLicenseKey(Storage.LicenseKey))
							{
								if (_mgr.RunningCount == Storage.ConcurrentLicenses(Storage.LicenseKey))
								{
									if(Environment.UserInteractive)
										Console.WriteLine("Out of licenses: " + l.ID);
									Log.LogMessage("Alravio IDS Monitor did not start listener - out of licenses: " + l.ID);
								}
								else
								{
									_mgr.StartMonitoringAsynch(l);
									
									if (Environment.UserInteractive)
										Console.WriteLine("Listener Started: " + l.ID);
									Log.LogMessage("Alravio IDS Monitor Started Listener Successfully: " + l.ID);
								}
							}						
						}
					}
					else
					{
						// An inactive listener is stopped only if it is still connected and in the
						// Active state.
						if (l.IsConnected && l.State == Alravio.Listener.Listener.ListenerState.Active)
						{
							l.StopMonitoring();

							if (Environment.UserInteractive)
								Console.WriteLine("Listener Stopped: " + l.ID);
							Log.LogMessage("Alravio IDS Monitor Stopped Successfully: " + l.ID);
						}
					}
					
					// Status is written for every listener, whichever branch ran.
					UpdateListenerStatus(l);
				}
			}
			catch (Exception e)
			{
				// One exception ends the loop for all remaining listeners; it is logged here and
				// is not rethrown to OnStart.
				Log.LogError(ERR_MT001 + e.Message);
			}
		}

		/// <summary>
		/// The param argument is unused; it exists only so the method fits the WaitCallback
		/// signature.
		/// </summary>
		internal void UpdateListeners(object param)
		{
			while (_isRunning)
			{
				try
				{
					Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString());

					// A separate try keeps a status-refresh failure from skipping the command step
					// of the same pass.
					try
					{
						foreach (Alravio.Listener.Listener l in _mgr)
							UpdateListenerStatus(l);
					}
					catch (Exception ex)
					{
						Log.Trace(ex.Message);
					}

					// Takes at most one command per pass, so queued commands are handled no faster
					// than one every two seconds.
					ProcessCommand cmd = Alravio.Command.Next;

					if (cmd.HasCommand)
					{
						if (Environment.UserInteractive)
							Console.Write("Processing command: " + cmd.ActualCmd + " {" + cmd.UniqueID + "}");
						
						// Commands are matched by type name. AddListener looks the listener up in
						// freshly loaded configuration, because it is not in _mgr yet; it is added
						// but not started here.
						if (cmd.Cmd.GetType().Name == typeof(AddListener).Name)
						{
							ListenerMgr configured = Storage.GetListenerManagerFromConfig();
							Alravio.Listener.Listener newListener = configured.GetListener(Storage.GetIDFromInternalName(cmd.Listener));

							if (newListener != null)
							{
								_mgr.Add(newListener);
								if(Environment.UserInteractive)
									Console.WriteLine(" - Done");
								Log.LogMessage("Alravio IDS Monitor successfully added listener: "+ newListener.ID);
							}
							else
							{
								if(Environment.UserInteractive)
									Console.WriteLine(" - Could not find Listener to add");
								Log.LogError(ERR_MT005 + cmd.Listener);
							}
						}
						else
						{
							// Every other command first needs the target listener to already be in
							// _mgr; Syslog and SMTP updates reach the null branch below.
							Alravio.Listener.Listener runningListener = _mgr.GetListener(Storage.GetIDFromInternalName(cmd.Listener));
							
							if (runningListener != null)
							{
								if (cmd.Cmd.GetType().Name == typeof(StartListener).Name)
								{						
									// Start on an active listener stops it unless it is already
									// Stopped, swaps the _mgr entry for a freshly configured
									// instance so edited settings take effect, then applies the
									// same licence check as StartListeners.
									if (Storage.IsActive(runningListener))
									{
										if (runningListener.State != Alravio.Listener.Listener.ListenerState.Stopped)
											_mgr.StopMonitoring(runningListener);

										//get the updated value from configuration
										ListenerMgr configured = Storage.GetListenerManagerFromConfig();
										_mgr.Listeners.Remove(runningListener);
										// runningListener.ID still refers to the old instance when
										// the replacement is looked up.
										runningListener = configured.GetListener(runningListener.ID);
										_mgr.Listeners.Add(runningListener);
										
										if (Storage.IsValidLicenseKey(Storage.LicenseKey))
										{
											if (_mgr.RunningCount == Storage.ConcurrentLicenses(Storage.LicenseKey))
											{
												if(Environment.UserInteractive)
													Console.WriteLine(" - Out of licenses: " + runningListener.ID);
												Log.LogMessage("Alravio IDS Monitor did not start listener - out of licenses: " + runningListener.ID);
											}
											else
											{
												_mgr.StartMonitoringAsynch(runningListener);
												
												if (Environment.UserInteractive)
													Console.WriteLine(" - Done");
												Log.LogMessage("Alravio IDS Monitor Started Listener Successfully: " + runningListener.ID);
											}
										}
										else
										{
											if (Environment.UserInteractive)
												Console.WriteLine(" - Failed - License Key Expired or Invalid");
											Log.LogMessage("Alravio IDS Monitor could not start listener - expired or invalid license key: " + runningListener.ID);						
										}
									}
									else
									{
										if (Environment.UserInteractive)
											Console.WriteLine(" - Cancelled: Listener inactive");
									}
								}
								else if (cmd.Cmd.GetType().Name == typeof(RestartLogger).Name)
								{
									// Replaces all loggers of an active listener with a Clone of
									// each logger now configured for its ID, then restarts them;
									// an inactive listener is left unchanged.
									if (Storage.IsActive(runningListener))
									{
										runningListener.LoggerManager.StopAll();
										runningListener.LoggerManager.Clear();

										//get the updated value from configuration
										ListenerMgr configured = Storage.GetListenerManagerFromConfig();
										foreach (ILogger logger in configured.GetListener(runningListener.ID).LoggerManager.LoggersCollection)
											runningListener.LoggerManager.Add(logger.Clone());
										
										runningListener.LoggerManager.StartAll();
										Log.LogMessage("Listener Logging Successfully Modified: " + runningListener.ID);

										if (Environment.UserInteractive)
											Console.WriteLine(" - Logger changed and restarted");
									}
								}
								else if (cmd.Cmd.GetType().Name == typeof(StopListener).Name)
								{
									// Stop does not check whether the listener is active in
									// configuration.
									runningListener.StopMonitoring();
									
									if (Environment.UserInteractive)
										Console.WriteLine(" - Done");
									Log.LogMessage("Alravio IDS Monitor Stopped Successfully: " + runningListener.ID);
								}
								else
								{
									if (Environment.UserInteractive)
										Console.WriteLine(" - Ignored");
									Log.LogError(ERR_MT004 + cmd.ActualCmd);
								}

								// Status is written after any command on a known listener,
								// including an ignored one.
								UpdateListenerStatus(runningListener);
							}
							else
							{
								// Pushes the current syslog server and port to every syslog logger
								// of every listener; each logger is stopped, updated, and
								// restarted only if Enabled.
								if (cmd.Cmd.GetType().Name == typeof(UpdateSyslog).Name)
								{
									LoggerSyslog syslogSettings = Alravio.Configuration.Syslog.Get();
									
									foreach (Alravio.Listener.Listener l in _mgr.Listeners)
									{
										if (l.LoggerManager != null && l.LoggerManager.LoggersCollection.Count > 0)
										{
											foreach (ILogger logger in l.LoggerManager.LoggersCollection)
											{
												if (logger.LogType == LoggerType.Syslog)
												{
													LoggerSyslog syslogLogger = (LoggerSyslog)logger;
													syslogLogger.Stop();
													syslogLogger.Server = syslogSettings.Server;
													syslogLogger.Port = syslogSettings.Port;

													if (syslogLogger.Enabled)
														syslogLogger.Start();
												}
											}
										}
									}
								}
								else if (cmd.Cmd.GetType().Name == typeof(UpdateSmtp).Name)
								{
									// Same pattern for SMTP loggers, copying server, port,
									// credentials and addresses.
									LoggerSMTP smtpSettings = Alravio.Configuration.SMTP.Get();
									
									foreach (Alravio.Listener.Listener l in _mgr.Listeners)
									{
										if (l.LoggerManager != null && l.LoggerManager.LoggersCollection.Count > 0)
										{
											foreach (ILogger logger in l.LoggerManager.LoggersCollection)
											{
												if (logger.LogType == LoggerType.SMTP)
												{
													LoggerSMTP smtpLogger = (LoggerSMTP)logger;
													smtpLogger.Stop();
													smtpLogger.Server = smtpSettings.Server;
													smtpLogger.Port = smtpSettings.Port;
													smtpLogger.PWD = smtpSettings.PWD;
													smtpLogger.To = smtpSettings.To;
													smtpLogger.UID = smtpSettings.UID;
													smtpLogger.UseCredentials = smtpSettings.UseCredentials;
													smtpLogger.From = smtpSettings.From;

													if (smtpLogger.Enabled)
														smtpLogger.Start();
												}
											}
										}
									}
								}
								else
								{
									if(Environment.UserInteractive)
										Console.WriteLine(" - Listener not found");
									// Any other command whose listener is not in _mgr ends here.
									Log.LogError(ERR_MT005);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Logging is itself guarded so that a logging failure cannot end the polling
					// thread; it falls back to Trace.
					try
					{
						Log.LogError(ERR_MT002 + ex.Message);
					}
					catch (Exception exx)
					{
						Log.Trace(exx.Message);
					}
				}
				
				Thread.Sleep(2000);
			}
		}

		/// <summary>
		/// Writes the state to the listener's registry key when it differs from the stored status,
		/// or when it is at least a minute old. With an empty LastUpdate the age runs from
		/// DateTime.MinValue, so it is rewritten.
		/// </summary>
		internal void UpdateListenerStatus(Alravio.Listener.Listener l)
		{
			string internalName = Storage.GetInternalNameFromID(l.ID);
			string statusListenInReg = (string)Registry.GetFromRegistry("Status", @"Configuration\Listeners\" + internalName);
			DateTime updateTimeInReg = new DateTime();
			
			if (((string)Registry.GetFromRegistry("LastUpdate", @"Configuration\Listeners\" + internalName)) != "")
				updateTimeInReg = DateTime.Parse(((string)Registry.GetFromRegistry("LastUpdate", @"Configuration\Listeners\" + internalName)));
			
			// The state comparison ignores case. For example, a stored "active" with state Active
			// matches, so the key is rewritten only once LastUpdate is a minute or more old: not
			// at 30 seconds, but at 90.
			if ((statusListenInReg.ToLower() != l.State.ToString().ToLower()) || ((DateTime.Now.Subtract(updateTimeInReg)).TotalMinutes >= 1))
			{
				Registry.StoreInRegistry("Status", l.State.ToString(), @"Configuration\Listeners\" + internalName);
				Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString(), @"Configuration\Listeners\"  + internalName);
			}
		}

		/// <summary>
		/// Listeners start synchronously before the poller is queued, so _mgr is already set when
		/// UpdateListeners first reads it.
		/// </summary>
		protected override void OnStart( string[] args )
		{
			try
			{
				StartListeners();
				ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateListeners));
				Log.LogMessage("Alravio Service Started Successfully");
			}
			catch (Exception e)
			{
				Log.LogMessage(ERR_MT003 + e.Message);
			}
		}

		protected override void OnStop()
		{
			try
			{
				// An exception here is logged, and the service still reports itself stopped.
				StopListeners();
			}
			catch (Exception e)
			{
				Log.LogError(ERR_MT006 + e.Message);
			}
		}

		/// <summary>
		/// Clears the flag first so that the poller leaves its loop, then stops monitoring and
		/// writes a final status for each listener. Each status write is guarded, so one failure
		/// does not skip the rest.
		/// </summary>
		internal void StopListeners()
		{
			lock (alock)
			{
				_isRunning = false;
			}

			// _mgr is null if configuration was never loaded, for example when StartListeners
			// failed before assigning it.
			if (_mgr != null)
			{
				foreach (Alravio.Listener.Listener l in _mgr.Listeners)
					_mgr.StopMonitoring();
			}

			if (_mgr != null)
			{
				foreach (Alravio.Listener.Listener l in _mgr)
				{
					try
					{
						UpdateListenerStatus(l);
					}
					catch (Exception ex)
					{
						Log.Trace(ex.Message);
					}
				}
			}
            
            Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString());
            
            Log.LogMessage("Alravio Service Stopped Successfully");
		}
	}
}
