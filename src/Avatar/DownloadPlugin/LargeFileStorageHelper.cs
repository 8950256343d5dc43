/*
 * Maps each FileType to a subfolder of Application.temporaryCachePath, creating folders on demand,
 * and answers whether a download job's target already exists. A Game target counts as present when
 * its folder holds at least one file or subfolder. Any other target must be a non-empty file.
 * Archives are unpacked through ZipStorageStrategy, and the archive is deleted only after a
 * successful unpack.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Avatar.DownloadPlugin.Utils;
using UnityEngine;

namespace Avatar.DownloadPlugin
{
    public class LargeFileStorageHelper
    {
        #region 缓存路径

        /// <summary>
        /// 检测指定文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool FileExist(FileType fileType, string fileName)
        {
            // A zero-length file counts as missing, so an empty leftover is treated as not
            // downloaded. A path that names a folder also reports false here.
            FileInfo fileInfo = new FileInfo(FindCacheDir(fileType, fileName));
            return fileInfo.Exists && fileInfo.Length > 0;
        }

        //判断资源是否已经下载
        public static bool CheckDataExist(LargeFileDownData downloadData)
        {
            var lastChildName = downloadData.GenLastChildName();
            var exist = false;
            // Only FileType.Game is checked as a folder; every other type is checked as a single
            // file.
            if (downloadData.FileType == FileType.Game)
            {
                exist = GameFilesExist(lastChildName);
            }
            else
            {
                exist = FileExist(downloadData.FileType, lastChildName);
            }

            return exist;
        }

        /// <summary>
        /// 游戏文件目录是否存在
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static bool GameFilesExist(String folderName)
        {
            //本地游戏文件路径
            var dirInfo = new DirectoryInfo(FindCacheDir(FileType.Game, folderName));
            //检测是否是文件夹，并且此文件加文件是否存在
            if (dirInfo.Exists)
            {
                var fileInfos = dirInfo.GetFiles();
                var dirInfos = dirInfo.GetDirectories();
                // One file or one subfolder is enough to count the game as present.
                if (fileInfos.Length >= 1 || dirInfos.Length != 0) return true;
            }

            return false;
        }

        /// <summary>
        /// 获取路径
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static string FindCacheDir(FileType fileType)
        {
            string dir = SetFileByAssetType(fileType);
            // Path.Combine with a single argument returns it unchanged; the useful effect is that
            // CheckCreateDirectory makes sure the folder exists.
            return Path.Combine(CheckCreateDirectory(dir));
        }

        /// <summary>
        /// 通过AssetType 创建对应文件夹路径
        /// </summary>
        private static string SetFileByAssetType(FileType fileType)
        {
            // Any type not listed here shares the Other folder.
            switch (fileType)
            {
                case FileType.Game:
                    return Path.Combine(Application.temporaryCachePath, "Game");
                case FileType.Apk:
                    return Path.Combine(Application.temporaryCachePath, "Apk");
                case FileType.Mp4:
                    return Path.Combine(Application.temporaryCachePath, "Mp4");
                default:
                    return Path.Combine(Application.temporaryCachePath, "Other");
            }
        }

        /// <summary>
        /// 返回需要单独下载文件名称
        /// </summary>
        /// <param name="fileType"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string FindCacheDir(FileType fileType, string fileName)
        {
            // The type folder is created if needed, but the named file or folder inside it is not.
            return Path.Combine(CheckCreateDirectory(SetFileByAssetType(fileType)), fileName);
        }

        /// <summary>
        /// 检查和创建目录
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private static string CheckCreateDirectory(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        #endregion


        #region 解压操作

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        public static bool UnCompress(string sourceFile, string destinationFile)
        {
            //创建目录的操作
            IOExtension.CreateDirIfNotExists(destinationFile);
    
            ZipStorageStrategy zipStorageStrategy = new ZipStorageStrategy();
            // A trailing slash is appended to the destination before it is passed on. On failure
            // the archive is left in place, and DownloadFile deletes it.
            if (!zipStorageStrategy.UnCompress(sourceFile, destinationFile + "/"))
            {
                return false;
            }

            //解压成功后删除压缩文件
            IOExtension.DeleteFileIfExists(sourceFile);
            // Returns true only after the strategy reports success and the archive has been
            // removed.
            return true;
        }

        #endregion
    }
}
