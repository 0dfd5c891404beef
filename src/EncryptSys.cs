/*
 * Encrypts and decrypts strings with AES (256-bit key, 128-bit block, CBC mode, PKCS7 padding),
 * using a fixed key and IV taken from static strings. The ciphertext travels as Base64. Each call
 * builds a new RijndaelManaged, so the shared field only holds the most recent one.
 */
using System;
using System.Text;
using System.Security.Cryptography;



public static  class EncryptSys
{

    static string Key = "YOUR-32-CHAR-ENCRYPTION-KEY-HERE";
    static string IV = "YOUR-16-CHAR-IV!";
    static RijndaelManaged aes;

    public static  string Encrypt(string text)
    {
        // Empty or null input returns "" without encrypting, and Decrypt does the same, so an
        // empty value round-trips.
        if (string.IsNullOrEmpty(text)) return "";
        byte[] bytes = Encoding.ASCII.GetBytes(text);

        aes = new RijndaelManaged();
        aes.BlockSize = 128;
        aes.KeySize = 256;
        // The ASCII bytes must come to 32 for the key and 16 for the IV to fit these sizes.
        aes.Key = Encoding.ASCII.GetBytes(Key);
        aes.IV = Encoding.ASCII.GetBytes(IV);
        aes.Padding = PaddingMode.PKCS7;
        aes.Mode = CipherMode.CBC;

        ICryptoTransform encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
        byte[] encrypted = encrypt.TransformFinalBlock(bytes, 0, bytes.Length);
        encrypt.Dispose();
        return Convert.ToBase64String(encrypted);
    }

    public static string Decrypt(string encrypted)
    {
        if (string.IsNullOrEmpty(encrypted)) return "";
        byte[] bytes = Convert.FromBase64String(encrypted);
        aes = new RijndaelManaged();
        aes.BlockSize = 128;
        aes.KeySize = 256;
        aes.Key = Encoding.ASCII.GetBytes(Key);
        aes.IV = Encoding.ASCII.GetBytes(IV);
        aes.Padding = PaddingMode.PKCS7;
        aes.Mode = CipherMode.CBC;

        ICryptoTransform decrypt = aes.CreateDecryptor(aes.Key, aes.IV);
        byte[] decrypted = decrypt.TransformFinalBlock(bytes, 0, bytes.Length);
        decrypt.Dispose();
        // ASCII is used both ways, so non-ASCII characters become '?' when the input is encoded.
        return Encoding.ASCII.GetString(decrypted);
    }

}
