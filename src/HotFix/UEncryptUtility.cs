/*
 * Provides DES string encryption and decryption with a fixed IV, plus a file MD5 helper. Patch
 * scripts are decrypted with DecryptDES before Lua runs them, and PatchCfg compares their MD5
 * values with the manifest. Both DES methods return their input unchanged on any failure instead
 * of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace HotFix
{
    public class UEncryptUtility
    {
        /// <summary>
        /// Shared IV for both directions; DES needs exactly eight bytes, and this ASCII string
        /// supplies eight.
        /// </summary>
        private static byte[] Keys = Encoding.ASCII.GetBytes("DES_IV__");

        public static string EncryptDES(string encryptString, string encryptKey)
        {
            try
            {
                // Only the first eight characters are used as the key, and a shorter key throws
                // and returns the plaintext.
                var rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                var rgbIV = Keys;
                var inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                var dcsp = new DESCryptoServiceProvider();
                var mStream = new MemoryStream();
                var cStream = new CryptoStream(mStream, dcsp.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }

        /// <summary>
        /// The whole key is used, so it must encode to exactly eight bytes, matching the first
        /// eight characters EncryptDES used.
        /// </summary>
        public static string DecryptDES(string decryptString, string decryptKey)
        {
            try
            {
                var rgbKey = Encoding.UTF8.GetBytes(decryptKey);
                var rgbIV = Keys;
                // Non-Base64 input throws here and falls through to return the text unchanged.
                var inputByteArray = Convert.FromBase64String(decryptString);
                var dcsp = new DESCryptoServiceProvider();
                var mStream = new MemoryStream();
                var cStream = new CryptoStream(mStream, dcsp.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch { }

            return decryptString;
        }

        /// <summary>
        /// METHOD INFO:获取文件的MD5码
        /// </summary>
        /// <param name="fileName">文件绝对路径</param>
        /// <returns>MD5码</returns>
        public static string FindMD5TextWithFile(string fileName) {
            try {
                var file = new FileStream(fileName, FileMode.Open);
                var md5 = new MD5CryptoServiceProvider();
                var retVal = md5.ComputeHash(file);
                file.Close();

                var sb = new StringBuilder();
                for (var i = 0; i < retVal.Length; i++) {
                    sb.Append(retVal [i].ToString("x2"));
                }
                return sb.ToString();
            } catch (Exception ex) {
                throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
            }
        }
    }
}
