/*
 * Extracts zip archives into a folder and packs a folder tree into an uncompressed zip. UnZip
 * reads entries in order and copies each file out in 2048-byte chunks. It skips directory entries,
 * entries with zero compressed size, and entries whose joined path IsUnderDestination rejects.
 * CreateZipFromDirectory opens the archive and hands it to the recursive CreateZipFiles, which
 * names each entry by its path relative to the source root.
 */
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System;
using System.IO;
using UnityEngine;

public static class ZipFileUtil
{
    /// <summary>
    /// 解压zip文件    解压到指定目标
    /// </summary>
    /// <param name="sourceFile"></param>
    /// <param name="destinationFile"></param>
    /// <returns></returns>
    public static bool UnZip(string sourceFile, string destinationFile)
    {
        try
        {
            ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(sourceFile));
            ZipEntry zipEntry;
            while ((zipEntry = zipInputStream.GetNextEntry()) != null)
            {
                string _directoryName;
                // A name ending in a separator has no file name, so directory entries are skipped;
                // their folders are made when a file inside needs them.
                if (Path.GetFileName(zipEntry.Name) != String.Empty)
                {
                    // An entry with zero compressed size is skipped; later entries are still
                    // extracted.
                    if (zipEntry.CompressedSize == 0)
                    {
                        continue;
                    }
                    // Paths are joined by plain concatenation, so "out/" plus "a/b.txt" gives
                    // "out/a/b.txt", and a missing trailing separator merges the two names.
                    if (!IsUnderDestination(destinationFile, destinationFile + zipEntry.Name))
                    {
                        continue;
                    }
                    _directoryName = Path.GetDirectoryName(destinationFile + zipEntry.Name);
                    if (!Directory.Exists(_directoryName))
                    {
                        Directory.CreateDirectory(_directoryName);
                    }
                    // File.Create replaces any existing file of that name.
                    FileStream fs = File.Create(destinationFile + zipEntry.Name);
                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        size = zipInputStream.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            fs.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    fs.Close();
                }
            }
            zipInputStream.Close();
            return true;
        }
        catch (ZipException exception)
        {
            NorrovelDebug.WarningRed(exception.Message);
            return false;
        }
    }

    private static bool IsUnderDestination(string destinationFile, string targetPath)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(destinationFile) ? "." : destinationFile);
        if (!string.IsNullOrEmpty(destinationFile))
        {
            char last = destinationFile[destinationFile.Length - 1];
            // Without a trailing separator the destination acts as a name prefix, so its parent
            // becomes the root: "C:\out\pre" joined with "a.txt" lands in "C:\out".
            if (last != Path.DirectorySeparatorChar && last != Path.AltDirectorySeparatorChar)
            {
                root = Path.GetDirectoryName(root) ?? root;
            }
        }
        // The trailing separator stops "C:\out2\x" from matching the root "C:\out"; the ordinal
        // comparison is case-sensitive.
        root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullTarget = Path.GetFullPath(targetPath);
        return fullTarget.StartsWith(root, StringComparison.Ordinal);
    }
    /// <summary>
    /// 另存压缩包
    /// </summary>
    /// <param name="sourceFilePath"></param>
    /// <param name="destinationZipFilePath"></param>
    public static void CreateZipFromDirectory(string sourceFilePath,string destinationZipFilePath)
    {
        // An empty path throws here. The added separator makes the path's length the exact prefix
        // to cut: "C:\data\" is 8 characters, so "C:\data\sub\a.txt" becomes the entry
        // "sub\a.txt".
        if (sourceFilePath[sourceFilePath.Length-1] != Path.DirectorySeparatorChar)
            sourceFilePath += Path.DirectorySeparatorChar;
        ZipOutputStream zipStream = new ZipOutputStream(File.Create(destinationZipFilePath));
        // Level 0 stores files without compressing them.
        zipStream.SetLevel(0);  //压缩级别 0-9
        CreateZipFiles(sourceFilePath, zipStream, sourceFilePath.Length);
        zipStream.Finish();
        zipStream.Close();
    }

    private static void CreateZipFiles(string sourceFilePath, ZipOutputStream zipStream,int subIndex)
    {
        Crc32 crc32 = new Crc32();
        // Empty directories yield no entry at all.
        string[] fileSystemEntries = Directory.GetFileSystemEntries(sourceFilePath);
        foreach (string file in fileSystemEntries)
        {
            if (Directory.Exists(file))
            {
                CreateZipFiles(file, zipStream, subIndex);
            }
            else
            {
                FileStream fileStream = File.OpenRead(file);
                // Each file is held whole in memory.
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                ZipEntry entry = new ZipEntry(file.Substring(subIndex));//subIndex是保存根目录 除根目录文件其他保存子目录
                entry.DateTime = System.DateTime.Now;
                entry.Size = fileStream.Length;
                fileStream.Close();
                crc32.Reset();
                crc32.Update(bytes);
                entry.Crc = crc32.Value;
                // Size and CRC are set before PutNextEntry so the entry header can carry them.
                zipStream.PutNextEntry(entry);
                zipStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
