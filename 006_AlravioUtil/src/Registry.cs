using System;
using Microsoft.Win32;

namespace Alravio.Util
{
    /// <summary>
    /// The program's settings under one root key of the machine's registry. A relative path may
    /// start with a backslash or not; both reach the same subkey of the root.
    /// </summary>
    public static class Registry
    {
        private const string ROOT = "SOFTWARE\\Alravio\\Audit";

        private static string FullPath(string relPath)
        {
            relPath = relPath.Trim('\\');
            return relPath == "" ? ROOT : ROOT + "\\" + relPath;
        }

        /// <summary>
        /// Opens the subkey; a writable one is created when missing, a read-only one is null then.
        /// </summary>
        public static RegistryKey GetRegistryKey(string relPath, bool writable)
        {
            if (writable)
                return Microsoft.Win32.Registry.LocalMachine.CreateSubKey(FullPath(relPath));
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FullPath(relPath), false);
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
            using (RegistryKey key = GetRegistryKey(relPath, false))
                return key == null ? null : key.GetValue(name);
        }

        public static void StoreInRegistry(string name, object value)
        {
            StoreInRegistry(name, value, "");
        }

        public static void StoreInRegistry(string name, object value, string relPath)
        {
            using (RegistryKey key = GetRegistryKey(relPath, true))
                key.SetValue(name, value);
        }
    }
}
