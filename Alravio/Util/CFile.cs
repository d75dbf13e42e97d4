using System;
using System.IO;

namespace Alravio.Util
{
    /// <summary>
    /// Whole-file reads and writes.
    /// </summary>
    public static class CFile
    {
        /// <summary>
        /// With shared set, the file may be open for writing elsewhere while it is read.
        /// </summary>
        public static byte[] ReadFile(string file, bool shared)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, shared ? FileShare.ReadWrite : FileShare.None))
            {
                byte[] data = new byte[fs.Length];
                int read = 0;
                while (read < data.Length)
                    read += fs.Read(data, read, data.Length - read);
                return data;
            }
        }

        /// <summary>
        /// With overwrite set an existing file is replaced; otherwise it throws.
        /// </summary>
        public static void WriteFile(string file, byte[] data, bool overwrite)
        {
            using (FileStream fs = new FileStream(file, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                fs.Write(data, 0, data.Length);
        }
    }
}
