/*
 * Manages the on-disk patch area under the app's temporary cache folder and downloads patch
 * archives into it. CreateScriptDir yields the Patch root that HotfixControl uses for every patch.
 * DeleteFileOrDirectory wipes that root when a patch fails its checks. DownloadFile runs as a
 * Unity coroutine: it saves the response body to a file, unzips it into a target folder when
 * asked, and then calls the finish callback.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace HotFix
{
    public static class HotUtility
    {
        /// <summary>
        /// Returns the full path of the Patch folder, creating it if needed, so callers can call it
        /// at any time and always get an existing directory.
        /// </summary>
        public static string CreateScriptDir()
        {
            var createDir = Path.Combine(Application.temporaryCachePath, "Patch");
            // A plain file with the folder's name would block CreateDirectory, so it is removed
            // first.
            if (File.Exists(createDir))
            {
                File.Delete(createDir);
            }

            var directoryInfo = !Directory.Exists(createDir) ? Directory.CreateDirectory(createDir) : new DirectoryInfo(createDir);
            return directoryInfo?.FullName;
        }


        /// <summary>
        /// Picks the subdirectory with the latest creation time; returns null when there are none.
        /// Because the comparison is strict, the first-listed directory wins on a tie.
        /// </summary>
        public static DirectoryInfo GetLastDirInfo(string patchRootDir)
        {
            var dirInfos = new DirectoryInfo(patchRootDir).GetDirectories();
            DirectoryInfo temp = null;
            foreach (var item in dirInfos)
            {
                if (temp == null)
                {
                    temp = item;
                    continue;
                }

                if (item.CreationTime.ToFileTime() > temp.CreationTime.ToFileTime())
                {
                    temp = item;
                }
            }

            return temp;
        }

        /// <summary>
        /// Deletes depth-first because Directory.Delete without the recursive flag fails on a
        /// non-empty folder. A missing path is a no-op.
        /// </summary>
        public static void DeleteFileOrDirectory(string dir)
        {
            if (!Directory.Exists(dir))
            {
                return;
            }
            string[] filesOrDirs = Directory.GetFileSystemEntries(dir);
            foreach (var local in filesOrDirs)
            {
                if (File.Exists(local))
                {
                    File.Delete(local);
                }
                else
                {
                    DeleteFileOrDirectory(local);
                }
            }
            Directory.Delete(dir);
        }

        public static string FindNameWithUrl(string url)
        {
            return Path.GetFileNameWithoutExtension(url);
        }

        /// <summary>
        /// Coroutine: the caller must run it with StartCoroutine. finishAction fires on both
        /// success and failure, so the callback cannot tell them apart except by inspecting the
        /// files.
        /// </summary>
        public static IEnumerator DownloadFile(string url, string downFullName, string unzipFullName,Action finishAction,bool extract = true)
        {
            var failed = false;
            using (var request = UnityWebRequest.Get(url))
            {
                yield return request.SendWebRequest();
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogError(request.error);
                    failed = true;
                } 
                else
                {
                    using (Stream stream = new MemoryStream( request.downloadHandler.data ))
                    {
                        // The response is already fully in memory; the loop copies it to disk in 1
                        // MiB chunks, so a 2.5 MiB body takes three writes.
                        byte[] bytes = new byte[1024 * 1024];
                        int length = 0;

                        var fileStream = File.Open(downFullName, FileMode.OpenOrCreate);
                        while ((length = stream.Read(bytes, 0, bytes.Length)) > 0)
                        {
                            fileStream.Write(bytes, 0, length );
                        }
                        fileStream.Close();
                    }

                }
            }
            // Extraction is skipped on network or HTTP errors, leaving unzipFullName untouched.
            if (extract && !failed)
            {
                // The trailing slash is added so the unzip target is passed as a folder path.
                ZipFileUtil.UnZip(downFullName,unzipFullName+"/");
            }

            finishAction?.Invoke();
        }
    }
    
}
