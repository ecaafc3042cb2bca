/*
 * Turns text into a Base64 string and back using TripleDES in ECB mode with PKCS7 padding, keyed
 * from the single Key constant. Encrypt takes UTF-8 bytes, encrypts them and encodes the result as
 * Base64. Decrypt runs the same steps in reverse. A string round-trips only when both calls pass
 * the same isHashing flag, because that flag chooses the key bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// EncryptDecryptEngine
    /// </summary>
    public class EncryptDecryptEngine
    {
        // Private Variables
        private const string Key = "YOUR_24_CHAR_KEY_HERE___";

        /// <summary>
        /// Encrpytion
        /// </summary>
        /// <param name="strEncrypt"></param>
        /// <param name="isHashing"></param>
        /// <returns></returns>
        public static string Encrypt(string strEncrypt, bool isHashing)
        {
            byte[] keyArray;
            // A null strEncrypt throws here, before any key work starts.
            byte[] encryptArray = Encoding.UTF8.GetBytes(strEncrypt);

            if (isHashing)
            {
                MD5CryptoServiceProvider objMD5 = new MD5CryptoServiceProvider();
                // The MD5 digest is always 16 bytes, which TripleDES accepts as a two-part key.
                keyArray = objMD5.ComputeHash(Encoding.UTF8.GetBytes(Key));
                objMD5.Clear();
            }
            else
            {
                // The raw key bytes must total 16 or 24, or the Key setter below throws.
                keyArray = Encoding.UTF8.GetBytes(Key);
            }

            TripleDESCryptoServiceProvider triDES = new TripleDESCryptoServiceProvider();
            triDES.Key = keyArray;
            triDES.Mode = CipherMode.ECB;
            // ECB uses no IV, so the key alone links Encrypt to Decrypt. PKCS7 pads up to the
            // 8-byte block: 5 input bytes become 8 cipher bytes and 12 Base64 characters, while 8
            // input bytes gain a whole extra block, giving 16 bytes and 24 characters.
            triDES.Padding = PaddingMode.PKCS7;

            byte[] cArray = triDES.CreateEncryptor().TransformFinalBlock(encryptArray, 0, encryptArray.Length);
            triDES.Clear();
            return Convert.ToBase64String(cArray, 0, cArray.Length);
        }

        /// <summary>
        /// Decrpytion
        /// </summary>
        /// <param name="strToDecrypt"></param>
        /// <param name="isHashing"></param>
        /// <returns></returns>
        public static string Decrypt(string strToDecrypt, bool isHashing)
        {
            byte[] keyArray;
            // Text that is not valid Base64 throws FormatException here. A key or flag that
            // differs from the one used to encrypt either fails the padding check at
            // TransformFinalBlock or yields garbled text.
            byte[] decryptArray = Convert.FromBase64String(strToDecrypt);

            if (isHashing)
            {
                MD5CryptoServiceProvider objMD5 = new MD5CryptoServiceProvider();
                keyArray = objMD5.ComputeHash(Encoding.UTF8.GetBytes(Key));
                objMD5.Clear();
            }

            else
            {
                keyArray = Encoding.UTF8.GetBytes(Key);
            }

            TripleDESCryptoServiceProvider triDES = new TripleDESCryptoServiceProvider();
            triDES.Key = keyArray;
            triDES.Mode = CipherMode.ECB;
            triDES.Padding = PaddingMode.PKCS7;

            byte[] cArray = triDES.CreateDecryptor().TransformFinalBlock(decryptArray, 0, decryptArray.Length);
            triDES.Clear();
            return Encoding.UTF8.GetString(cArray);
        }
    }
}
