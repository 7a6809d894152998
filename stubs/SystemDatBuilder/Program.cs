// Stand-in for the tool that writes system.dat, which can't be had here.
// SystemDatBuilder <in.xml> <out.dat> encrypts a plain XML file in system.dat's format: the Base64
// text of a random 16-byte IV followed by the AES-256-CBC (PKCS7) ciphertext of the UTF-8 XML,
// keyed with the SHA-256 of AppKeys.MasterKey.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using NortaRixShared;

namespace SystemDatBuilder
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2) { Console.Error.WriteLine("uso: SystemDatBuilder <in.xml> <out.dat>"); return 2; }
            byte[] plain = Encoding.UTF8.GetBytes(File.ReadAllText(args[0]));
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(AppKeys.MasterKey));
                aes.GenerateIV();
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (var encryptor = aes.CreateEncryptor())
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, 16);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    ms.Write(cipher, 0, cipher.Length);
                    File.WriteAllText(args[1], Convert.ToBase64String(ms.ToArray()));
                }
            }
            return 0;
        }
    }
}
