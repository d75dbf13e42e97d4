using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alravio.Util
{
    public static class Encryption
    {
        /// <summary>
        /// Lower-case hex MD5 of the text's UTF-16 bytes followed by the salt.
        /// </summary>
        public static string getMd5Hash(string input, byte[] salt)
        {
            // The salt goes after the UTF-16 text. For example, "ab" (4 bytes) with an 8-byte salt
            // hashes 12 bytes. Changing the order or the encoding stops stored hashes from
            // matching.
            byte[] text = Encoding.Unicode.GetBytes(input);
            byte[] data = new byte[text.Length + salt.Length];
            text.CopyTo(data, 0);
            salt.CopyTo(data, text.Length);
            using (MD5 md5 = MD5.Create())
                return PWEncryptionStorage.Bytes2Hex(md5.ComputeHash(data)).ToLower();
        }

        /// <summary>
        /// Stored passwords and settings: Rijndael over the text's UTF-16 bytes, kept as hex.
        /// </summary>
        public static class PWEncryptionStorage
        {
            public static byte[] Encrypt(string plain, byte[] key, byte[] iv)
            {
                using (Rijndael alg = Rijndael.Create())
                using (ICryptoTransform t = alg.CreateEncryptor(key, iv))
                    return Transform(t, Encoding.Unicode.GetBytes(plain));
            }

            public static byte[] Decrypt(byte[] cipher, byte[] key, byte[] iv)
            {
                using (Rijndael alg = Rijndael.Create())
                using (ICryptoTransform t = alg.CreateDecryptor(key, iv))
                    return Transform(t, cipher);
            }

            private static byte[] Transform(ICryptoTransform t, byte[] data)
            {
                // The CryptoStream must be disposed before ToArray, because disposing writes the
                // final padded block.
                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, t, CryptoStreamMode.Write))
                    cs.Write(data, 0, data.Length);
                return ms.ToArray();
            }

            public static string Bytes2Hex(byte[] bytes)
            {
                // BitConverter gives upper-case pairs joined by dashes, such as "0A-FF"; removing
                // the dashes leaves "0AFF", two digits per byte.
                return BitConverter.ToString(bytes).Replace("-", "");
            }

            /// <summary>
            /// Takes upper or lower case digits.
            /// </summary>
            public static byte[] Hex2Bytes(string hex)
            {
                // Length / 2 truncates, so an odd last digit is dropped: "0aF" gives one byte,
                // 0x0A.
                byte[] res = new byte[hex.Length / 2];
                for (int i = 0; i < res.Length; i++)
                    res[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                return res;
            }
        }
    }
}
