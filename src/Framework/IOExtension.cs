/*
 * Thin string extension methods over System.IO. They combine paths, create or delete folders and
 * files only when needed, and read a path's extension or bare file name.
 */
using System.IO;

/// <summary>
/// 文件和目录的扩展方法。
/// </summary>
public static class IOExtension
{
    public static string CombinePath(this string path, string name)
    {
        // If name is rooted, Path.Combine returns name and drops path.
        return Path.Combine(path, name);
    }

    /// <summary>
    /// 目录不存在就创建，返回目录路径。
    /// </summary>
    public static string CreateDirIfNotExists(this string dirFullPath)
    {
        if (!Directory.Exists(dirFullPath))
        {
            Directory.CreateDirectory(dirFullPath);
        }
        return dirFullPath;
    }

    /// <summary>
    /// 目录存在就连同里面的内容一起删除。
    /// </summary>
    public static void DeleteDirIfExists(this string dirFullPath)
    {
        if (Directory.Exists(dirFullPath))
        {
            // Passing true makes the delete recursive, so a non-empty folder is removed instead of
            // causing an exception.
            Directory.Delete(dirFullPath, true);
        }
    }

    public static void DeleteFileIfExists(this string fileFullPath)
    {
        if (File.Exists(fileFullPath))
        {
            File.Delete(fileFullPath);
        }
    }

    /// <summary>
    /// 扩展名，带点，如 "a/b.ktx" 得到 ".ktx"；没有扩展名时是空字符串。
    /// </summary>
    public static string GetFileExtendName(this string fileName)
    {
        return Path.GetExtension(fileName);
    }

    public static string GetFileNameWithoutExtend(this string fileName)
    {
        // Only the last extension is removed, so "a/b.tar.gz" gives "b.tar".
        return Path.GetFileNameWithoutExtension(fileName);
    }
}
