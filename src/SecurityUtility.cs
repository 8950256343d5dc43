/*
 * Returns the MD5 hash of a string's UTF-8 bytes as lowercase hex text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class SecurityUtility
{
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] bytes = new UTF8Encoding(false).GetBytes(strToEncrypt);
		byte[] hash = new MD5CryptoServiceProvider().ComputeHash(bytes);
		string hex = string.Empty;
		for (int i = 0; i < hash.Length; i++)
		{
			// Each byte gives two hex digits, so the 16 hash bytes give 32 characters.
			hex += Convert.ToString(hash[i], 16).PadLeft(2, '0');
		}
		return hex.PadLeft(32, '0');
	}
}
