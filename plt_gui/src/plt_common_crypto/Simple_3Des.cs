/*
 * Encrypts a password with Triple DES and returns the result as Base64 text. The constructor
 * builds the provider from a key string, Encode_pass checks its arguments and calls EncryptData,
 * and Dispose releases the provider. With a null key no provider is created, and Dispose has
 * nothing to release.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace plt_common_crypto
{
    public class Simple_3Des : IDisposable
    {
        public enum Simple_3Des_status
        {
            S3DES_SUCCESS,
            S3DES_ERROR
        };

        private TripleDESCryptoServiceProvider TripleDes;

        public Simple_3Des(string key)
        {
            if (key != null)
            {
                TripleDes = new TripleDESCryptoServiceProvider();
                // The key is made KeySize/8 bytes long, which is 24 for the provider's default
                // 192-bit size. The IV is made BlockSize/8 bytes, which is 8.
                TripleDes.Key = Module1.text_to_binary(key, TripleDes.KeySize / 8);
                TripleDes.IV = Module1.text_to_binary("", TripleDes.BlockSize / 8);
            }
        }

        private void Simple_3Des_td_close()
        {
            if (TripleDes != null)
            {
                TripleDes.Dispose();
                // Cleared so that a second Dispose does nothing.
                TripleDes = null;
            }
        }

        private string EncryptData(string plaintext)
        {
            // UTF-16 gives two bytes per character. "ab" gives 4 bytes, which padding fills out to
            // one 8-byte block, written as 12 Base64 characters.
            byte[] plaintextBytes = Encoding.Unicode.GetBytes(plaintext);
            MemoryStream ms = new MemoryStream();
            using ICryptoTransform encryptor = TripleDes.CreateEncryptor();
            using CryptoStream encStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);   // closes ms too
            encStream.Write(plaintextBytes, 0, plaintextBytes.Length);
            // Writes the final padded block; without it the output would lack its last block.
            encStream.FlushFinalBlock();

            return Convert.ToBase64String(ms.ToArray());
        }

        private string DecryptData(string encryptedtext)
        {
            byte[] encryptedBytes = Convert.FromBase64String(encryptedtext);
            MemoryStream ms = new MemoryStream();
            CryptoStream decStream = new CryptoStream(ms, TripleDes.CreateDecryptor(), CryptoStreamMode.Write);
            decStream.Write(encryptedBytes, 0, encryptedBytes.Length);
            decStream.FlushFinalBlock();

            // The reverse of EncryptData: Base64 goes in and UTF-16 text comes out.
            return Encoding.Unicode.GetString(ms.ToArray());
        }

        public Simple_3Des_status Encode_pass(string password, ref string en_str)
        {
            Simple_3Des_status status;

            // A null password or a null en_str both fail, and en_str is then set to the empty
            // string.
            if (password == null)
            {
                status = Simple_3Des_status.S3DES_ERROR;
            }
            else if (en_str == null)
            {
                status = Simple_3Des_status.S3DES_ERROR;
            }
            else
            {
                en_str = EncryptData(password);        // Encrypt with TripleDES 
                status = Simple_3Des_status.S3DES_SUCCESS;
                return status;
            }

            en_str = string.Empty;
            return status;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Simple_3Des_td_close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
