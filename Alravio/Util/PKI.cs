using System;
using System.Security.Cryptography;

namespace Alravio.Util
{
    public static class PKI
    {
        /// <summary>
        /// A new random key and initialisation vector for PWEncryptionStorage.
        /// </summary>
        public static void GetKeyIV(out byte[] key, out byte[] iv)
        {
            using (Rijndael alg = Rijndael.Create())
            {
                alg.GenerateKey();
                alg.GenerateIV();
                key = alg.Key;
                iv = alg.IV;
            }
        }
    }
}
