/*
 * Finds entries in the "Running" key whose listener still has the status Tracing while the audit
 * service is stopped and the LastUpdate time is more than the grace period old. Such names are
 * returned as "runaway" traces. HasRunawayTraces is true when that list has any entries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Alravio.Debug;
using Alravio.Util;
using Alravio.Listener;

namespace Alravio.Configuration
{
    internal class RunawayTraces
    {
        /// <summary>
        /// With 1, a LastUpdate of 10:00 makes entries count only after 10:01.
        /// </summary>
        private static int TRACEGRACEPERIOD = 1; // Minutes


        internal static String [] List
        {
            get
            {
                ArrayList list = new ArrayList();

                try
                {
                    // Empty if the Running key is missing.
                    String[] names = Registry.GetValueNames("Running");
                    foreach (String name in names)
                    {
                        // Value names are expected to look like "server|trace id|listener ID". A name with
                        // fewer parts throws, and the exception ends the whole scan, not just that
                        // entry.
                        String listenerID = name.Split('|')[2];
                        String listener = Storage.GetInternalNameFromID(listenerID);

                        String status = (String)Registry.GetFromRegistry("Status", @"Configuration\Listeners\" + listener);
                        if (status == Listener.Listener.ListenerState.Tracing.ToString())
                        {
                            // LastUpdate is read with no path, so every entry is compared against
                            // the same single time. A missing or unparsable value throws and ends
                            // the scan.
                            DateTime lastTime = DateTime.Parse((String)Registry.GetFromRegistry("LastUpdate"));
                            if ((lastTime.AddMinutes(TRACEGRACEPERIOD) < DateTime.Now) && (!AlravioAuditService.IsServiceRunning))
                            {
                                list.Add(name);
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // The error is only traced; the names collected before the failure are still
                    // returned.
                    Log.Trace(err.Message);
                }

                return (String[])list.ToArray(typeof(String));
            }
        }

        internal static bool HasRunawayTraces
        {
            get
            {
                // Rebuilds the full list, with all its registry reads, on every call.
                return List.GetLength(0) > 0;
            }
        }
    }
}
