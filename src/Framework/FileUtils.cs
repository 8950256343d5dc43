/*
 * Singleton that writes byte arrays to files under the application's persistent data folder,
 * creating any missing subfolders named in fileName first.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 文件读写工具。
/// </summary>
public class FileUtils : Singleton<FileUtils>
{
    private FileUtils()
    {
    }

    /// <summary>
    /// 把 bytes 写到 persistentDataPath 下的 fileName（已有就覆盖），返回完整路径。
    /// </summary>
    public string WriteFileWithBinary(string fileName, byte[] bytes)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        string dir = Path.GetDirectoryName(path);
        // fileName may include subfolders such as "a/b.png". Their folder is created here because
        // WriteAllBytes does not create directories.
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, bytes);
        return path;
    }
}
