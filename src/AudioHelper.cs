/*
 * Downloads audio in a coroutine through WWW and decodes it into an AudioClip of the given
 * AudioType. It can also cache the raw bytes under persistentDataPath/MusicData, named by the MD5
 * of the URL. Results reach the caller only through the callback.
 */
using Core.Tool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AudioHelper
{
    /// <summary>
    /// 下载音频文件
    /// </summary>
    /// <param name="url">音频url</param>
    /// <param name="saveToLocal">是否保存到本地</param>
    /// <param name="saveCallback">下载成功回调，返回文件存储到本地路径以及loadCompleteAudioClip</param>
    /// <returns></returns>
    public static IEnumerator DownloadAudio(string url, AudioType type, bool saveToLocal, Action<string, AudioClip> saveCallback)
    {
        // An empty URL ends the coroutine without calling the callback at all.
        if (url.IsNullOrEmpty())
            yield break;
        WWW http = new WWW(url);
        yield return http;
        if (http.error != null)
        {
            Debug.LogError("音效下载失败" + http.error);
            // On failure, the callback receives null for both the path and the clip.
            saveCallback?.CanInvoke()?.Invoke(null, null);
            yield break;
        }
        else
        {
            AudioClip audioClip = http.GetAudioClip(true, true, type);
            if (saveToLocal == true)
            {
                string MusicName = Util.md5(url);
                // Every file gets ".aac" whatever the AudioType, so one URL always maps to one
                // path.
                string newPath = Application.persistentDataPath + "/MusicData/" + MusicName + ".aac";
                if (!Directory.Exists(Application.persistentDataPath + "/MusicData/"))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/MusicData/");
                }
                FileInfo filesp = new FileInfo(newPath);
                // An existing cached file is kept as is, but its path is still passed to the
                // callback.
                if (!filesp.Exists)
                {
                    Stream fs;
                    fs = filesp.Create();
                    fs.Write(http.bytes, 0, http.bytes.Length);
                    fs.Close();
                }
                saveCallback?.CanInvoke()?.Invoke(newPath, audioClip);
            }
            else
            {
                // Without saving, the path argument is null.
                saveCallback?.CanInvoke()?.Invoke(null, audioClip);
            }
        }
    }
}
