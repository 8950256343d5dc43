/*
 * Applies a remote hotfix when the object wakes and can also build a hotfix package from local Lua
 * files. Packaging takes the non-.meta files in StreamingAssets/Lua and splits them into a Main
 * script, a Dispose script and the remaining patch scripts. It DES-encrypts a copy of each into a
 * freshly recreated folder and stores each name with the MD5 of its encrypted copy in a JSON
 * config. It then zips that folder.
 */
using HotFix;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HotTest1Control : MonoBehaviour
{
    HotfixControl _hotfixControl;
    private void Awake()
    {
        _hotfixControl = gameObject.AddComponent<HotfixControl>();
        _hotfixControl.FixBugs("https://203.0.113.20/jishu/0%E4%B8%B4%E6%97%B6/hotfix_lua_test1.zip", "1.0", null, 1);

        // Each click adds another HotTest2Control instance, since AddComponent does not check for
        // an existing one.
        transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.AddComponent<HotTest2Control>();
        });
        transform.Find("Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            Package();
        });
    }

    /// <summary>
    /// Copies the file, then overwrites the copy with its encrypted text and returns the copy's
    /// path, so callers hash the encrypted content. CopyTo without overwrite throws if the target
    /// exists.
    /// </summary>
    string EncryptDES(FileInfo fileInfo, string dstFolder, string dstName)
    {
        string desPath = Path.Combine(dstFolder, dstName);
        fileInfo.CopyTo(desPath);

        string encryStr = UEncryptUtility.EncryptDES(File.ReadAllText(desPath), "CHANGEME");
        File.WriteAllText(desPath, encryStr);
        return desPath;
    }
    private void Package()
    {
        List<FileInfo> fileInfos = new DirectoryInfo(Path.Combine(Application.streamingAssetsPath, "Lua")).GetFiles().ToList().FindAll((data) => { return !data.Name.EndsWith(".meta"); });

        //主lua
        FileInfo mainFileInfo = fileInfos.Where((FileInfo data) => { return data.Name.Contains("Main"); }).ToList()[0];
        //释放lua
        FileInfo diposeFileInfo = fileInfos.Where((FileInfo data) => { return data.Name.Contains("Dispose"); }).ToList()[0];
        //补丁lua
        IEnumerable<FileInfo> patchFileInfos = fileInfos.Where((FileInfo data) => { return !data.Name.Contains("Main") && !data.Name.Contains("Dispose"); });

        // The folder is deleted and recreated so EncryptDES never copies onto a leftover file.
        // Main and Dispose each take the first match, and throw if none exists.
        string oldPatchDir = Path.Combine(HotUtility.CreateScriptDir(), "hotfix_lua_test");
        if (Directory.Exists(oldPatchDir))
        {
            HotUtility.DeleteFileOrDirectory(oldPatchDir);
        }
        Directory.CreateDirectory(oldPatchDir);


        PatchCfg patchCfg = new PatchCfg();
        patchCfg.ver = Application.version;

        PatchData mainData = new PatchData();
        // Split('.')[0] keeps text before the first dot, so "Main.lua.txt" gives "Main".
        mainData.name = mainFileInfo.Name.Split('.')[0];
        mainData.md5 = UEncryptUtility.FindMD5TextWithFile(EncryptDES(mainFileInfo, oldPatchDir, mainFileInfo.Name));
        patchCfg.main = mainData;

        PatchData diposeData = new PatchData();
        diposeData.name = diposeFileInfo.Name.Split('.')[0];
        diposeData.md5 = UEncryptUtility.FindMD5TextWithFile(EncryptDES(diposeFileInfo, oldPatchDir, diposeFileInfo.Name));
        patchCfg.dispose = diposeData;

        List<PatchData> patchDatas = new List<PatchData>();
        foreach (FileInfo info in patchFileInfos)
        {
            PatchData patchData = new PatchData();
            patchData.name = info.Name.Split('.')[0];
            patchData.md5 = UEncryptUtility.FindMD5TextWithFile(EncryptDES(info, oldPatchDir, info.Name));
            patchDatas.Add(patchData);
        }
        patchCfg.patchList = patchDatas;

        File.WriteAllText(Path.Combine(oldPatchDir, "cc"), JsonUtility.ToJson(patchCfg));
        // An old zip is removed before the new one is created at the same path.
        string dstFolder = Path.Combine(HotUtility.CreateScriptDir(), "hotfix_lua_test.zip");
        if (File.Exists(dstFolder))
        {
            File.Delete(dstFolder);
        }
        ZipFileUtil.CreateZipFromDirectory(oldPatchDir, dstFolder);
    }

    private void Start()
    {
        transform.Find("Text").GetComponent<Text>().text = "From C#";
    }
}
