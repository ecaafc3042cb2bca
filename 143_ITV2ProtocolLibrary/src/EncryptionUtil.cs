/*
 * Rijndael encryption and decryption of raw byte arrays. GetRijndaelKey builds a key object from
 * bytes supplied by the caller. Encrypt and Decrypt each take that object and make one pass
 * through an in-memory CryptoStream. Both return null instead of throwing when anything fails.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace ITV2ProtocolLibrary
{
    public class EncryptionUtil
    {
        public static RijndaelManaged GetRijndaelKey(byte[] encryptionBytes)
        {
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Key = encryptionBytes;
            symmetricKey.Mode = CipherMode.ECB;
            // With no padding, inputs must be whole blocks. ECB transforms each block on its own,
            // so output length always equals input length.
            symmetricKey.Padding = PaddingMode.None;
            return symmetricKey;
        }

        public static byte[] Encrypt(byte[] plainText, RijndaelManaged symmetricKey)
        {
            try
            {
                ICryptoTransform encryptor = symmetricKey.CreateEncryptor();
                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                csEncrypt.Write(plainText, 0, plainText.Length);
                // FlushFinalBlock pushes the last block into msEncrypt before ToArray reads it.
                csEncrypt.FlushFinalBlock();
                byte[] cipherTextBytes = msEncrypt.ToArray();
                msEncrypt.Close();
                csEncrypt.Close();
                return cipherTextBytes;
            }
            catch (Exception)
            {
                // Any exception, such as a wrong key size or a length that is not a whole number
                // of blocks, yields null, so callers must check.
                return null;
            }
        }

        public static byte[] Decrypt(byte[] cipherTextBytes, RijndaelManaged symmetricKey)
        {
            try
            {
                ICryptoTransform decryptor = symmetricKey.CreateDecryptor();
                MemoryStream msDecrypt = new MemoryStream(cipherTextBytes);
                CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                // The buffer is sized to the ciphertext because, with no padding, the plaintext
                // has the same length.
                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                csDecrypt.Read(plainTextBytes, 0, plainTextBytes.Length);
                msDecrypt.Close();
                csDecrypt.Close();
                return plainTextBytes;                
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
