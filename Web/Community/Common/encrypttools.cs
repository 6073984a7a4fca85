// Encryption of the site's cookies, codes and ids (DES, Base64 text); the key is the web.config key EncryptKey.
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class encrypttools
    {
        /// <summary>The site's key (web.config appSettings EncryptKey).</summary>
        public static string myKey = ConfigurationManager.AppSettings["EncryptKey"];

        /// <summary>
        /// Uses the key's first 8 UTF-8 bytes and pads a shorter key with zero bytes: "abcdefghij"
        /// keeps "abcdefgh", and "abc" becomes a, b, c and five zeros. The same 8 bytes serve as
        /// both key and IV below.
        /// </summary>
        private static byte[] KeyBytes(string key)
        {
            byte[] k = new byte[8];
            byte[] src = Encoding.UTF8.GetBytes(key ?? "");
            Array.Copy(src, k, Math.Min(8, src.Length));
            return k;
        }

        public static string Encrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] k = KeyBytes(key);
                // The CryptoStream must be disposed before ms.ToArray so that the last, padded
                // block is written; reading inside the using would lose it.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(k, k), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] k = KeyBytes(key);
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(k, k), CryptoStreamMode.Write))
                {
                    // Turns spaces back into '+', since plus signs become spaces when Base64 text
                    // passes through URL decoding. Bad Base64 throws FormatException, and a wrong
                    // key usually throws a CryptographicException when the CryptoStream closes.
                    byte[] data = Convert.FromBase64String(text.Replace(' ', '+'));
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
