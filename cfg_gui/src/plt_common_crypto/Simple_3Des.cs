using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace plt_common_crypto
{
    public class Simple_3Des : IDisposable
    {
        // define the triple des provider
        private TripleDESCryptoServiceProvider TripleDes;

        public enum Simple_3Des_status
        {
            S3DES_SUCCESS = 0,
            S3DES_ERROR = 1
        }

        // constructor

        public Simple_3Des(string key)
        {
            // initialize the services
            if (key == null)
            {
                // no key provided
                return;
            }

            TripleDes = new TripleDESCryptoServiceProvider();

            TripleDes.Key = Module1.text_to_binary(key, TripleDes.KeySize / 8);
            TripleDes.IV = Module1.text_to_binary("", TripleDes.BlockSize / 8);
        }

        // private handlers

        private void Dispose_func()
        {
            // deallocate the services
            if (TripleDes != null)
            {
                TripleDes.Dispose();
                TripleDes = null;
            }

            return;
        }



        private string EncryptData(string plaintext)
        {

            MemoryStream ms = null;

            // convert from a text string to a byte array
            byte[] plaintextbytearray = System.Text.Encoding.Unicode.GetBytes(plaintext);

            // perform the encryption

            // create memery stream

            ms = new MemoryStream();

            // create a write-only cryptostream; disposing it closes the memory stream too

            using ICryptoTransform encryptor = TripleDes.CreateEncryptor();
            using CryptoStream encStream = new CryptoStream(ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);

            // write data to the memory stream

            encStream.Write(plaintextbytearray, 0, plaintextbytearray.Length);

            encStream.FlushFinalBlock();

            // convert encrypted data from a Mem Stream to a text string
            string encryptedtext = System.Convert.ToBase64String(ms.ToArray());

            return encryptedtext;
        }


        // decryption

        private string DecryptData(string encryptedtext)
        {

            MemoryStream ms = null;
            CryptoStream encStream = null;

            // convert from text string to a byte array
            byte[] encryptedbytearray = System.Convert.FromBase64String(encryptedtext);

            // capture encrypted data in a memory stream
            ms = new MemoryStream();
            encStream = new CryptoStream(ms, TripleDes.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            encStream.Write(encryptedbytearray, 0, encryptedbytearray.Length);
            encStream.FlushFinalBlock();

            // extracted decrypted data
            string decryptedtext = System.Text.Encoding.Unicode.GetString(ms.ToArray());
            return decryptedtext;
        }


        public Simple_3Des.Simple_3Des_status Encode_pass(string password, ref string en_str)
        {
            Simple_3Des.Simple_3Des_status return_result = Simple_3Des.Simple_3Des_status.S3DES_SUCCESS;

            // check params
            if (password == null)
            {
                return_result = Simple_3Des.Simple_3Des_status.S3DES_ERROR;
            }
            else if (en_str == null)
            {
                return_result = Simple_3Des.Simple_3Des_status.S3DES_ERROR;
            }
            else
            {
                // encode and update return string
                en_str = EncryptData(password);

            }

            if (return_result != Simple_3Des.Simple_3Des_status.S3DES_SUCCESS)
            {
                en_str = string.Empty;
            }

            return return_result;
        }


        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_func();
            }
        }


        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
