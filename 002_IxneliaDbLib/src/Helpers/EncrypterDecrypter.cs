/*
 * Turns strings into Base64 AES ciphertext and back, using one static key and IV for every call.
 * Encrypt and Decrypt handle null or empty input by returning an empty string. Otherwise they
 * delegate to private helpers that stream the text through a CryptoStream over a MemoryStream.
 * Those helpers reject empty input themselves with ArgumentNullException.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace IxneliaDbLib.Helpers
{
    public class EncrypterDecrypter
    {
        /// <summary>
        /// Shared by both directions; text encrypted here decrypts only with this same key and IV
        /// pair.
        /// </summary>
        private static readonly byte[] _key = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");
        private static readonly byte[] _vector = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");

        public static String Encrypt(String plainText)
        {
            String encrypted = "";
            if (!String.IsNullOrEmpty(plainText))
            {
                encrypted = Convert.ToBase64String(EncryptStringToBytes_Aes(plainText, _key, _vector));
            }
            return encrypted;
        }

        public static String Decrypt(String encrypted)
        {
            String decrypted = "";
            if (!String.IsNullOrEmpty(encrypted))
            {
                // Input that is not valid Base64 makes Convert.FromBase64String throw
                // FormatException before any decryption happens.
                decrypted = DecryptStringFromBytes_Aes(Convert.FromBase64String(encrypted), _key, _vector);
            }
            return decrypted;
        }

        static private byte[] EncryptStringToBytes_Aes(String plainText, byte[] Key, byte[] IV)
        {
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key; aesAlg.IV = IV;
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing this writer also closes the CryptoStream, which writes the
                        // final padded block into msEncrypt.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read only after the writer block ends, so the array includes that last
                        // block; reading inside it could return incomplete ciphertext.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;
        }

        [Obsolete]
        static private String DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            String plaintext = null;
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key; aesAlg.IV = IV;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // CryptoStream strips the padding as it reads; ciphertext made with
                            // another key, or with altered bytes, usually ends in
                            // CryptographicException here.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }
    }
}
