/*
 * Hashes a URL to a fixed 32-character lowercase hex string; a null URL hashes the same as an
 * empty one.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 把 url 变成可以当文件名用的唯一键：url 的 UTF-8 字节的 MD5，32 位小写十六进制。
/// </summary>
public static class UrlToUniqueKey
{
    public static string createUrlkey(string url)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(url ?? ""));
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                // The x2 format pads each byte to two digits, so the 16 hash bytes always give 32
                // characters.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
