using System;

namespace Alravio.Util
{
    public static class CByteConverter
    {
        /// <summary>
        /// Each byte of key XORed with the vector's bytes in turn; the result is as long as key.
        /// </summary>
        public static byte[] ByteXOR(byte[] key, byte[] vector)
        {
            byte[] res = new byte[key.Length];
            for (int i = 0; i < key.Length; i++)
                res[i] = (byte)(key[i] ^ vector[i % vector.Length]);
            return res;
        }

        public static byte[] SubByte(byte[] data, int start, int length)
        {
            byte[] res = new byte[length];
            Array.Copy(data, start, res, 0, length);
            return res;
        }
    }
}
