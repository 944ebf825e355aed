using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Encrypts settings with Triple DES; the cipher text is Base64, so it can stand in an .ini file.
    /// </summary>
    public class TripleDesCrypter
    {
        private readonly byte[] key;
        private readonly byte[] iv;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="key">A 16 or 24 byte key; its first 8 bytes also serve as the IV.</param>
        public TripleDesCrypter(byte[] key)
        {
            this.key = key;
            this.iv = new byte[8];
            Array.Copy(key, this.iv, 8);
        }

        public string Encrypt(string plainText)
        {
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform transform = des.CreateEncryptor(this.key, this.iv))
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string Decrypt(string cipherText)
        {
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform transform = des.CreateDecryptor(this.key, this.iv))
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
