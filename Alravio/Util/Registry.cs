using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace Alravio.Util
{
    /// <summary>
    /// The program's settings under one root key of the machine's registry. A relative path may
    /// start with a backslash or not; both reach the same subkey of the root. Every key is closed
    /// before the call returns.
    /// </summary>
    public static class Registry
    {
        private const string ROOT = "SOFTWARE\\Alravio\\Audit";

        // Mono's registry is not thread-safe, and it rewrites a key's whole file when the key is
        // closed, so another process can read it half written. Each access holds this process's
        // lock and a lock on a file that the program's processes share.
        private static readonly object _sync = new object();
        private static FileStream _lockFile;

        private static string FullPath(string relPath)
        {
            relPath = relPath.Trim('\\');
            return relPath == "" ? ROOT : ROOT + "\\" + relPath;
        }

        /// <summary>
        /// Opens the subkey; a writable one is created when missing, a read-only one is null then.
        /// </summary>
        private static RegistryKey GetRegistryKey(string relPath, bool writable)
        {
            if (writable)
                return Microsoft.Win32.Registry.LocalMachine.CreateSubKey(FullPath(relPath));
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FullPath(relPath), false);
        }

        /// <summary>
        /// Runs action on the subkey under the locks; null when a read-only key is missing.
        /// </summary>
        private static object Use(string relPath, bool writable, Func<RegistryKey, object> action)
        {
            lock (_sync)
            {
                if (_lockFile == null)
                    _lockFile = new FileStream(Path.Combine(Path.GetTempPath(), "Alravio.Registry.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                while (true)
                {
                    try { _lockFile.Lock(0, 1); break; }
                    catch (IOException) { Thread.Sleep(1); }
                }
                try
                {
                    using (RegistryKey key = GetRegistryKey(relPath, writable))
                        return key == null ? null : action(key);
                }
                finally
                {
                    _lockFile.Unlock(0, 1);
                }
            }
        }

        public static object GetFromRegistry(string name)
        {
            return GetFromRegistry(name, "");
        }

        /// <summary>
        /// Null when the key or the value is missing.
        /// </summary>
        public static object GetFromRegistry(string name, string relPath)
        {
            return Use(relPath, false, key => key.GetValue(name));
        }

        public static void StoreInRegistry(string name, object value)
        {
            StoreInRegistry(name, value, "");
        }

        public static void StoreInRegistry(string name, object value, string relPath)
        {
            Use(relPath, true, key => { key.SetValue(name, value); return null; });
        }

        /// <summary>
        /// Empty when the key is missing.
        /// </summary>
        public static string[] GetValueNames(string relPath)
        {
            return (string[])Use(relPath, false, key => key.GetValueNames()) ?? new string[0];
        }

        /// <summary>
        /// Empty when the key is missing.
        /// </summary>
        public static string[] GetSubKeyNames(string relPath)
        {
            return (string[])Use(relPath, false, key => key.GetSubKeyNames()) ?? new string[0];
        }

        public static void DeleteValue(string name, string relPath)
        {
            Use(relPath, true, key => { key.DeleteValue(name, false); return null; });
        }

        /// <summary>
        /// Deletes the subkey name of relPath with all below it; nothing when it is missing.
        /// </summary>
        public static void DeleteSubKeyTree(string name, string relPath)
        {
            Use(relPath, true, key => { key.DeleteSubKeyTree(name, false); return null; });
        }
    }
}
