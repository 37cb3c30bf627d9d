using System;
using System.Security.Cryptography;
using System.Text;

namespace SyteVia.Common.Cryptography
{
    /// <summary>
    /// Encrypts and decrypts with the default symmetric key (AES).
    /// </summary>
    public static class Cryptographer
    {
        /// <summary>
        /// The 48 derived bytes are split: the first 32 are the AES key and the last 16 the IV (see
        /// CreateDefault). Changing the password, salt or iteration count leaves data already
        /// encrypted unreadable.
        /// </summary>
        private static readonly byte[] DefaultKey = new Rfc2898DeriveBytes("SyteVia.Common.Cryptography", Encoding.UTF8.GetBytes("SyteVia.Default"), 1000).GetBytes(48);

        /// <summary>
        /// Encrypts a string with the default key; the result is Base64.
        /// </summary>
        public static string EncryptDefault(string plainText)
        {
            // Null is encrypted as an empty string, so it decrypts to "" and not to null.
            return Convert.ToBase64String(EncryptDefault(Encoding.UTF8.GetBytes(plainText ?? string.Empty)));
        }

        /// <summary>
        /// Decrypts a Base64 string encrypted with the default key.
        /// </summary>
        public static string DecryptDefault(string cipherText)
        {
            // Input that is not Base64 throws a FormatException here, before anything is
            // decrypted.
            return Encoding.UTF8.GetString(DecryptDefault(Convert.FromBase64String(cipherText)));
        }

        /// <summary>
        /// Encrypts bytes with the default key.
        /// </summary>
        public static byte[] EncryptDefault(byte[] data)
        {
            using (var aes = CreateDefault())
            using (var encryptor = aes.CreateEncryptor())
            {
                return encryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Decrypts bytes encrypted with the default key.
        /// </summary>
        public static byte[] DecryptDefault(byte[] data)
        {
            using (var aes = CreateDefault())
            using (var decryptor = aes.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Aes CreateDefault()
        {
            var aes = Aes.Create();
            // Both ranges must stay inside the 48 derived bytes: key 0–31, IV 32–47.
            aes.Key = DefaultKey.Take(0, 32);
            aes.IV = DefaultKey.Take(32, 16);
            return aes;
        }

        /// <summary>
        /// Copies count bytes starting at offset; a range past the end of the array throws.
        /// </summary>
        private static byte[] Take(this byte[] bytes, int offset, int count)
        {
            var result = new byte[count];
            Buffer.BlockCopy(bytes, offset, result, 0, count);
            return result;
        }
    }
}
