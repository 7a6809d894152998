using System;
using System.Security.Cryptography;
using System.Text;

namespace NortaRixShared
{
    /// Descifrado de system.dat.
    public static class CryptoHelper
    {
        /// <summary>
        /// cipherText is the Base64 of a 16-byte IV followed by the AES-256-CBC (PKCS7) ciphertext
        /// of UTF-8 text; the AES key is the SHA-256 of the UTF-8 key. Throws on bad input.
        /// </summary>
        public static string Decrypt(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText.Trim());
            byte[] iv = new byte[16];
            Array.Copy(data, iv, 16);
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
            }
        }
    }
}
