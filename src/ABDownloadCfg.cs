/*
 * Lazily builds and caches two folder paths, a Capture folder under Unity's temporary cache path
 * and a Temp folder inside it. Each directory is created the first time its getter is read, and
 * TempDownloadPath hands out a unique path inside the Temp folder without creating a file.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;



    public class ABDownloadCfg {
        /// <summary>
        /// Both caches stay null until their getter first runs; after that the directory is not
        /// checked for again.
        /// </summary>
        static string _rootFolderPath = null;
        static string _tempFolderPath = null;
        public static string ABDownloadFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_rootFolderPath))
                {
                    _rootFolderPath = UnityEngine.Application.temporaryCachePath + "/Capture/";
                    if (!Directory.Exists(_rootFolderPath))
                        Directory.CreateDirectory(_rootFolderPath);
                    UnityEngine.Debug.Log("Capture:" + _rootFolderPath);
                }
                return _rootFolderPath;
            }
        }

        public static string ABDownloadTempFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_tempFolderPath))
                {
                    // Goes through ABDownloadFolder, so reading the temp path first also creates
                    // the root folder.
                    _tempFolderPath = ABDownloadFolder + "Temp/";
                    if (!Directory.Exists(_tempFolderPath))
                        Directory.CreateDirectory(_tempFolderPath);
                }
                return _tempFolderPath;
            }
        }
        public static string TempDownloadPath()
        {
            return ABDownloadTempFolder + Guid.NewGuid().ToString();
        }
    }
