/*
 * Manages SQL server definitions, each stored under \Configuration\Servers\ in a subkey named by
 * its guid. Server, UID and PWD are stored encoded, and SSPI is stored as "True" or "False" text.
 * A listener refers to a definition through its own "ConnGuid" value under
 * \Configuration\Listeners\ plus its internal name. Add writes a definition, and Get and
 * RegisteredServers decode it back. InUseBy scans the listeners so that Delete can refuse to
 * remove a definition that a listener still references.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Alravio.Debug;
using Alravio.Listener.Logger;
using Alravio.Listener;

namespace Alravio.Configuration
{
    internal class PredefinedServers
    {
        private static String relPath = "\\Configuration\\Servers\\";
        private static String relListenerPath = "\\Configuration\\Listeners\\";

        /// <summary>
        /// A plain value type; Guid holds the name of the registry subkey. When Get finds nothing,
        /// it returns the default (null strings, IsSSPI false).
        /// </summary>
        internal struct ServerDef
        {
            public String ServerName;
            public String UID;
            public String PWD;
            public bool IsSSPI;
            public String Guid;
        }

        internal static void Add(ServerDef def)
        {
            String guid = def.Guid;
            // With no Guid, Add creates a new subkey under a fresh guid; with a known Guid, it
            // overwrites that entry's values in place.
            if ((guid == null) || (guid == ""))
                guid = System.Guid.NewGuid().ToString();

            // An empty name stops Add before anything is written to the registry.
            if (def.ServerName == "") throw new Exception("Server Name missing");

            Util.Registry.StoreInRegistry("Server", EventUtil.GetHexForStorage(def.ServerName,true), relPath + guid );
            Util.Registry.StoreInRegistry("UID", EventUtil.GetHexForStorage(def.UID, true), relPath + guid);
            Util.Registry.StoreInRegistry("PWD", EventUtil.GetHexForStorage(def.PWD, true), relPath + guid);
            // bool.ToString gives "True" or "False"; readers lowercase it and compare it to
            // "true".
            Util.Registry.StoreInRegistry("SSPI", def.IsSSPI.ToString(), relPath + guid);
        }

        /// <summary>
        /// Walks every configured listener and reads its "ConnGuid" from the registry on each call,
        /// so the cost grows with the number of listeners. Gives the ID of the first listener that
        /// uses the server, "" when none does.
        /// </summary>
        internal static String InUseBy(String guid)
        {
            Listener.ListenerMgr listenerMgr = Storage.GetListenerManagerFromConfig();

            foreach (Listener.Listener l in listenerMgr.Listeners)
            {
                String listenerPath = relListenerPath + Storage.GetInternalNameFromID(l.ID);
                String listenerGuid = (String)Util.Registry.GetFromRegistry("ConnGuid", listenerPath);
                // A listener with no ConnGuid never matches, so a null or empty guid always gives
                // "".
                if ((listenerGuid != null) && (listenerGuid != "") && (listenerGuid == guid))
                    return l.ID;
            }

            return "";
        }

        /// <summary>
        /// Only checks that a ConnGuid is set on the listener. It does not check whether the server
        /// subkey that ConnGuid names still exists.
        /// </summary>
        internal static bool HasServerDef(Listener.Listener listener)
        {
            if (listener != null)
            {
                String listenerPath = relListenerPath + Storage.GetInternalNameFromID(listener.ID);
                String guid = (String)Util.Registry.GetFromRegistry("ConnGuid", listenerPath);
                if ((guid != null) && (guid != ""))
                {
                    return true;
                }
            }

            return false;
        }

        internal static ServerDef Get(String guid)
        {
            ServerDef def = new ServerDef();

            // A null or empty guid returns the default struct without touching the registry.
            if ((guid != null) && (guid != ""))
            {
                def.ServerName = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("Server", relPath + guid), true);
                def.UID = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("UID", relPath + guid), true);
                def.PWD = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("PWD", relPath + guid), true);
                def.IsSSPI = ((String)Util.Registry.GetFromRegistry("SSPI", relPath + guid)).ToLower() == "true";
                def.Guid = guid;
            }

            return def;
        }

        /// <summary>
        /// Resolves the listener's ConnGuid and then reads the same four values as Get(String). A
        /// null listener or an unset ConnGuid gives the default struct.
        /// </summary>
        internal static ServerDef Get(Listener.Listener listener)
        {
            ServerDef def = new ServerDef();

            if (listener != null)
            {
                String listenerPath = relListenerPath + Storage.GetInternalNameFromID(listener.ID);
                String guid = (String)Util.Registry.GetFromRegistry("ConnGuid", listenerPath);
                if ((guid != null) && (guid != ""))
                {
                    def.ServerName = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("Server", relPath + guid), true);
                    def.UID = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("UID", relPath + guid), true);
                    def.PWD = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("PWD", relPath + guid), true);
                    def.IsSSPI = ((String)Util.Registry.GetFromRegistry("SSPI", relPath + guid)).ToLower() == "true";
                    def.Guid = guid;
                }
            }

            return def;
        }

        /// <summary>
        /// An empty guid is ignored, and a null guid is passed on to InUseBy. The in-use check runs
        /// before the delete so that no listener is left pointing at a removed entry.
        /// </summary>
        internal static void Delete(String guid)
        {
            if (guid == "")
                return;

            String listener = InUseBy(guid);
            if (listener != "")
                throw new Exception("This server definition is already in use by Listener " + listener + " - It cannot be deleted.");

            // Removes the guid's whole subkey under \Configuration\Servers\, so all four values go
            // together.
            Util.Registry.DeleteSubKeyTree(guid, relPath);
        }



        /// <summary>
        /// Builds one ServerDef for each subkey under \Configuration\Servers\, in the order
        /// GetSubKeyNames returns them. Subkeys whose server name decodes to null or "" are left
        /// out.
        /// </summary>
        internal static List<ServerDef> RegisteredServers
        {
            get
            {
                List<ServerDef> list = new List<ServerDef>();

                String[] guids = Util.Registry.GetSubKeyNames(relPath);
                foreach (String guid in guids)
                {
                    String serverName = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("Server", relPath + guid), true);
                    String uid = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("UID", relPath + guid), true);
                    String pwd = EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("PWD", relPath + guid), true);
                    bool isSSPI = ((String)Util.Registry.GetFromRegistry("SSPI", relPath + guid)).ToLower() == "true";

                    if (serverName == null)
                        serverName = "";

                    if (serverName != "")
                    {
                        ServerDef def;
                        def.IsSSPI = isSSPI;
                        def.PWD = pwd;
                        def.UID = uid;
                        def.ServerName = serverName;
                        def.Guid = guid;
                        list.Add(def);
                    }

                }

                return list;
            }
        }
    }
}
