/*
 * Encrypts a text with a pass phrase and decrypts it again. Both directions derive a 256-bit AES
 * key from the phrase and a random per-message salt through CreateAes. The Base64 result holds the
 * salt, the IV and the cipher text in that order, so DecryptString can rebuild the same key and IV
 * from the text alone.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Symmetric encryption of texts with a pass phrase (AES, key derived with PBKDF2); the
    /// result is Base64 text holding salt, IV and cipher text.
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// Both methods depend on this size: the first 16 bytes of the decoded data are always the
        /// salt.
        /// </summary>
        const int SaltSize = 16;

        public static string EncryptString(string text, string key)
        {
            byte[] salt = new byte[SaltSize];
            using (var random = new RNGCryptoServiceProvider())
                random.GetBytes(salt);
            using (Aes aes = CreateAes(key, salt))
            using (var output = new MemoryStream())
            {
                aes.GenerateIV();
                // The salt and IV go out before any cipher text; DecryptString reads them back
                // from exactly these positions.
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    crypto.Write(plain, 0, plain.Length);
                }
                // This runs after the CryptoStream was disposed, which wrote the last padded block
                // into output.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecryptString(string cryptoText, string key)
        {
            byte[] data = Convert.FromBase64String(cryptoText);
            byte[] salt = new byte[SaltSize];
            Array.Copy(data, salt, SaltSize);
            using (Aes aes = CreateAes(key, salt))
            {
                // AES has a 128-bit block, so the IV is 16 bytes and the cipher text starts at
                // offset 32.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (var input = new MemoryStream(data, offset, data.Length - offset))
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        static Aes CreateAes(string key, byte[] salt)
        {
            Aes aes = Aes.Create();
            // The same phrase and salt with 10000 iterations always give the same 32 bytes, so the
            // key can be rebuilt from the stored salt; a 32-byte key selects AES-256.
            using (var derived = new Rfc2898DeriveBytes(key, salt, 10000))
                aes.Key = derived.GetBytes(32);
            return aes;
        }
    }
}
