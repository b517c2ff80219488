using System;
using System.Security.Cryptography;

/// <summary>
/// The project's own global functions.
/// </summary>
public static partial class Module1
{
    /// <summary>
    /// Key derivation of Simple_3Des: the SHA1 hash of the text's Unicode bytes, cut or padded
    /// with zeros to length bytes. The same text always gives the same bytes.
    /// </summary>
    public static byte[] text_to_binary(string text, int length)
    {
        byte[] hash;
        using (SHA1 sha1 = SHA1.Create())
        {
            hash = sha1.ComputeHash(System.Text.Encoding.Unicode.GetBytes(text));
        }
        Array.Resize(ref hash, length);
        return hash;
    }
}
