/*
 * Stores and reads, for each listener, the name of an external assembly in the "ExternalAssembly"
 * value under \Configuration\Listeners\ plus the listener's internal name.
 */
using System;

namespace Alravio.Configuration
{
    internal class ExternalAssembly
    {
        private static String listenersRelPath = "\\Configuration\\Listeners\\";
        
        internal static void Save(String listenerInternalName, String assemblyName)
        {
            Util.Registry.StoreInRegistry("ExternalAssembly", assemblyName, listenersRelPath + listenerInternalName);
        }

        internal static String GetAssemblyName(String listenerInternalName)
        {
            String assemblyName = (String)Util.Registry.GetFromRegistry("ExternalAssembly", listenersRelPath + listenerInternalName);
            // A listener with nothing stored gives "" rather than null.
            if (assemblyName == null) assemblyName = "";
            
            return assemblyName;
        }
    }
}
