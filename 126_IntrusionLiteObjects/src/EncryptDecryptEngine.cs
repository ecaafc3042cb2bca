/*
 * Encrypts strings to Base64 and decrypts them back with TripleDES in ECB mode and PKCS7 padding,
 * keyed from the class constant. Both methods derive the key the same way, so a value decrypts
 * correctly only when Decrypt gets the same isHashing flag that Encrypt used. Each call builds and
 * clears its own providers and shares no state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IntrusionLiteObjects
{
    public class EncryptDecryptEngine
    {
        private const string Key = "PLACEHOLDER_KEY_24_BYTES";

        public static string Encrypt(string strEncrypt, bool isHashing)
        {
            byte[] keyArray;
            byte[] encryptArray = Encoding.UTF8.GetBytes(strEncrypt);
            // With hashing, the MD5 digest yields a 16-byte key; without it, the constant's UTF-8
            // bytes are used directly and must be 16 or 24 bytes long, or assigning Key throws.
            if (isHashing)
            {
                System.Security.Cryptography.MD5CryptoServiceProvider objMD5CryptoService = new MD5CryptoServiceProvider();
                keyArray = objMD5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(Key));
                objMD5CryptoService.Clear();
            }
            else
            {
                keyArray = Encoding.UTF8.GetBytes(Key);
            }
            TripleDESCryptoServiceProvider objTripleDesCryptoService = new TripleDESCryptoServiceProvider();
            objTripleDesCryptoService.Key = keyArray;
            objTripleDesCryptoService.Mode = CipherMode.ECB;
            objTripleDesCryptoService.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = objTripleDesCryptoService.CreateEncryptor();
            // PKCS7 always pads up to the 8-byte block, so a 5-byte input gives 8 bytes, an 8-byte
            // input gives 16, and an empty string gives 8.
            byte[] resultArray = cTransform.TransformFinalBlock(encryptArray, 0, encryptArray.Length);
            objTripleDesCryptoService.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string strToDecrypt, bool isHashing)
        {
            byte[] keyArray;
            // Non-Base64 input throws FormatException here, while a wrong key or flag can instead
            // surface as a CryptographicException from the padding check in TransformFinalBlock.
            byte[] decryptArray = Convert.FromBase64String(strToDecrypt);
            if (isHashing)
            {
                System.Security.Cryptography.MD5CryptoServiceProvider objMD5CryptoService = new MD5CryptoServiceProvider();
                keyArray = objMD5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(Key));
                objMD5CryptoService.Clear();
            }
            else
            {
                keyArray = Encoding.UTF8.GetBytes(Key);
            }
            TripleDESCryptoServiceProvider objTripleDesCryptoService = new TripleDESCryptoServiceProvider();
            objTripleDesCryptoService.Key = keyArray;
            objTripleDesCryptoService.Mode = CipherMode.ECB;
            objTripleDesCryptoService.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = objTripleDesCryptoService.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(decryptArray, 0, decryptArray.Length);
            objTripleDesCryptoService.Clear();
            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
