using System;
using System.Security.Cryptography;
using System.Text;

public static class SecurityUtility
{
	/// <summary>
	/// Produces lowercase hex with two digits per byte, so the result is always 32 characters; the
	/// final pad never changes it.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] bytes = new UTF8Encoding(false).GetBytes(strToEncrypt);
		byte[] array = new MD5CryptoServiceProvider().ComputeHash(bytes);
		string text = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			text += Convert.ToString(array[i], 16).PadLeft(2, '0');
		}
		return text.PadLeft(32, '0');
	}
}
