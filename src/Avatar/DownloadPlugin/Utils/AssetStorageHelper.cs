/*
 * Maps asset types to cache locations under Unity's temporary cache path and answers whether
 * cached assets are present. Game and Apk use their own top-level folders; every other type lives
 * in Avatar/<type name>. Each path lookup creates the type's base folder if it is missing, so even
 * a pure existence check has that side effect. The checks differ by type. AssetFilesExist also
 * deletes incomplete Texture or Dress folders and zero-length files, so calling it can change what
 * a later check sees.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Avatar.DownloadPlugin.Utils
{
	public static class AssetStorageHelper 
	{
		/// <summary>
		/// 查找装扮缓存文件夹
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string FindCacheDirForDress(this string fileName)
		{
			return AssetType.Dress.FindCacheDir(fileName);
		}
		
		public static bool AssetFileExist(AssetType assetType, string fileName)
		{
			// The path must be a file with non-zero length; a folder at that path gives false.
			var fileInfo = new FileInfo(assetType.FindCacheDir(fileName));
			return fileInfo.Exists && fileInfo.Length > 0;
		}
		
		public static bool GiftFilesExist(string folderName)
		{
			// Counts only top-level files, so a folder holding nothing but subfolders gives false.
			var directoryInfo = new DirectoryInfo(AssetType.Gift.FindCacheDir(folderName));
			if (directoryInfo.Exists && directoryInfo.GetFiles().Length >= 1)
			{
				return true;
			}

			return false;
		}
		
		public static bool GameFilesExist(string folderName)
		{
			var directoryInfo = new DirectoryInfo(AssetType.Game.FindCacheDir(folderName));
			
			if (directoryInfo.Exists)
			{
				// Either a top-level file or any subdirectory counts.
				if (directoryInfo.GetFiles().Length >= 1 || directoryInfo.GetDirectories().Length != 0)
				{
					return true;
				}
			}

			return false;
		}

		public static bool AssetFilesExist(AssetType assetType,string folderName)
		{
			var cacheDir = assetType.FindCacheDir(folderName);
			if (Directory.Exists(cacheDir))
			{
				var directoryInfo = new DirectoryInfo(cacheDir);
				var files = directoryInfo.GetFiles();
				
				// A Texture or Dress folder with at most one top-level file is treated as
				// incomplete. It is deleted with its contents and false is returned, so the next
				// check also reports it missing.
				if (assetType == AssetType.Texture || assetType==AssetType.Dress)
				{
					//贴图和装扮的文件都当目录处理
					if (files.Length <= 1)
					{
						directoryInfo.Delete(true);
						return false;
					}
				}
				
				if (files.Length >= 2)
				{
					var fLists = files;
					var sbc= fLists.Any(file => file.Name.Contains("cc"));
					if (sbc)
						return true;
				}
						
				// For other types, one or more top-level files is enough; an empty folder is kept
				// and gives false.
				if (files.Length >= 1)
				{
					return true;
				}	
			}
			else if (File.Exists(cacheDir))
			{
				//装扮容错处理
				var fileInfo = new FileInfo(cacheDir);

				// A plain file at the path counts when it is non-empty; a zero-length file is
				// deleted and false is returned.
				if (fileInfo.Length > 0)
				{
					return true;
				}

				fileInfo.Delete();	
			}

			return false;
		}

		public static string FindCacheDir(this AssetType assetType)
		{
			var defaultPath = SetFileByAssetType(assetType);
			// Returns the type's base folder, creating it if needed.
			return Path.Combine(
				CheckCreateDirectory(defaultPath));	
		}
		
		private static  string SetFileByAssetType(AssetType assetType)
		{
			var defaultPath = string.Empty;
			switch (assetType)
			{
				case AssetType.Game:
					defaultPath = Path.Combine(Application.temporaryCachePath, "Game");
					break;
				case AssetType.Apk:
					defaultPath = Path.Combine(Application.temporaryCachePath, "Apk");
					break;
				default:
					defaultPath = Path.Combine(Application.temporaryCachePath, "Avatar",
						assetType.ToString());
					break;
			}

			return defaultPath;
		}
		
		public static  string FindCacheDir(this AssetType assetType, string fileName)
		{
			// Only the base folder is created; the named entry under it is just a joined path.
			// Example: Dress with name x gives <cache>/Avatar/Dress/x.
			return Path.Combine(
				CheckCreateDirectory(SetFileByAssetType(assetType)), fileName);
		}

		private static string CheckCreateDirectory(string dir)
		{
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			return dir;
		}

		/// <summary>
		/// 查找互动动画截图缓存文件
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string FindAnimCaptureDir(string fileName)
		{
			// Captures are stored as <name>.png in the Avatar/Capture folder.
			return AssetType.Capture.FindCacheDir($"{fileName}.png");
		}
		
		/// <summary>
		/// 判断互动动画截图文件存不存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static bool AnimCaptureFileExist(string fileName)
		{
			// Names rejected by IsNullOrEmpty return before any path is built, so no folder is
			// created for them.
			if (fileName.IsNullOrEmpty())
			{
				return false;
			}

			var fileInfo = new FileInfo(FindAnimCaptureDir(fileName));
			return fileInfo.Exists && fileInfo.Length > 0;
		}
		
		/// <summary>
		/// 删除互动动画截图
		/// </summary>
		/// <param name="fileName"></param>
		public static void DeleteAnimCaptureFile(string fileName)
		{
			if (fileName.IsNullOrEmpty())
			{
				return;
			}

			var fileDir = FindAnimCaptureDir(fileName);
			var fileInfo = new FileInfo(fileDir);
			// Only non-empty files are deleted; a zero-length capture is left in place.
			if (fileInfo.Exists && fileInfo.Length > 0)
			{
				File.Delete(fileDir);
			}
		}
	}
}
