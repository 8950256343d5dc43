/*
 * Loads Lua patch scripts into an xLua environment after checking them against a JSON manifest.
 * FixBugs finds the patch folder named after the URI's file name, reads the manifest file "cc",
 * and checks the app version and each script's MD5. If every check passes, it stores the manifest
 * and folder and runs the main script. If any check fails, it wipes the Patch root and, for http
 * URIs, downloads and unzips the archive, then calls itself once more on the local folder. The
 * custom loader added in Awake resolves every require, and OnDisable runs the manifest's dispose
 * script.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

namespace HotFix
{
    public class HotfixControl : MonoBehaviour
    {
        private const bool debug = false;
        private LuaEnv _luaEnv;
        private PatchCfg _patchCfg;
        private string _patchDirName;

        /// <summary>
        /// Strips everything up to the first dot and loads a Resources text asset, e.g. "xlua.util"
        /// with root "xlua" loads "xlua/util.lua".
        /// </summary>
        private byte[] FindXluaFileBytes(string root, string filePath)
        {
            var startLen = filePath.IndexOf(".", StringComparison.Ordinal) + 1;
            filePath = filePath.Substring(startLen, filePath.Length - startLen);
            var text = Resources.Load<TextAsset>(root+"/" + filePath + ".lua").text;
            return Encoding.UTF8.GetBytes(text);
        }
        
        /// <summary>
        /// Answers every Lua require: names starting with "xlua" or "pref" come from Resources, and
        /// all others are read from the current patch folder and decrypted.
        /// </summary>
        private byte[] EncryptFileLoader(ref string filePath)
        {
            
            if (filePath.StartsWith("xlua"))
            {
                return FindXluaFileBytes("xlua",filePath);
            }

            if (filePath.StartsWith("pref"))
            {
                return FindXluaFileBytes("pref",filePath);
            }
            
            // _patchDirName is absolute, so Path.Combine drops the Patch root and reads
            // "<patchDir>/<name>.lua". If the text cannot be decrypted, DecryptDES returns it
            // unchanged, so it is passed to Lua as is.
            var fileScript =  UEncryptUtility.DecryptDES(File.ReadAllText(Path.Combine(HotUtility.CreateScriptDir(),_patchDirName, filePath+".lua")),"DES_KEY_");
            Debug.LogWarning(fileScript);
            return Encoding.UTF8.GetBytes(fileScript);
        }

    
        /// <summary>
        /// The loader must be registered before any DoString, since every require goes through it.
        /// </summary>
        private void Awake()
        {
            _luaEnv = new LuaEnv();
            _luaEnv.AddLoader(EncryptFileLoader);
        }

        /// <summary>
        /// Runs the manifest's dispose script only when a patch has been accepted and declares one.
        /// </summary>
        private void OnDisable()
        {
            if (_patchCfg?.dispose!=null)
            {
                _luaEnv.DoString(@"require '"+_patchCfg.dispose.name+"'");
            }
        }

        private void OnDestroy()
        {
            _luaEnv?.Dispose();
            _luaEnv = null;
        }

        /// <summary>
        /// retryNum limits downloads: the retry call passes the local folder path, which does not
        /// start with "http", so at most one download happens per call chain.
        /// </summary>
        public void FixBugs(string patchUri,string appVer,Action<string> resultAction=null,int retryNum=1)
        {
            var scriptRootDir = HotUtility.CreateScriptDir();
            if (string.IsNullOrEmpty(patchUri))
            {
                HotUtility.DeleteFileOrDirectory(scriptRootDir);
                return;
            }
            
            // The patch folder name is the URI's file name without extension, e.g. ".../fix_1.zip"
            // maps to "<Patch>/fix_1".
            var patchDir = Path.Combine(scriptRootDir, HotUtility.FindNameWithUrl(patchUri));
            var patchCfgFile = Path.Combine(patchDir, "cc");
            try
            {
                if (!File.Exists(patchCfgFile))
                {
                    // Each thrown exception only routes control to the catch block below; its type
                    // is not checked there.
                    throw  new DirectoryNotFoundException();
                }
                var patchTemp = JsonUtility.FromJson<PatchCfg>(File.ReadAllText(patchCfgFile));
                // Version parsing uses int.Parse, so a non-numeric segment also throws and lands
                // in the catch.
                if (patchTemp.FindPatchState(appVer)==PatchState.Delete)
                {
                    throw  new CheckoutException();
                }

                if (!patchTemp.main.ScriptVerification(patchDir))
                {
                    throw new ArgumentException();
                }

                if (!patchTemp.dispose.ScriptVerification(patchDir))
                {
                    throw new ArgumentException();
                }
                if (!patchTemp.ScriptListVerification(patchDir))
                {
                    throw  new ArgumentException();
                }
                
                // State is stored only after every check passes, so a rejected patch never reaches
                // the loader.
                _patchCfg = patchTemp;
                _patchDirName = patchDir;
                DoScript();
                Debug.Log("热更代码注入成功");
                resultAction?.Invoke("拉取信息成功~");
            }
            catch (Exception e)
            {
                Debug.Log("Hotfix:"+e.Message);
                // Deleting the whole root also removes older patch folders and any earlier
                // downloads.
                HotUtility.DeleteFileOrDirectory(scriptRootDir);
                _patchCfg = null;
                //retryNum>0搞的重试
                if (retryNum > 0 && patchUri.StartsWith("http"))
                {
                    scriptRootDir = HotUtility.CreateScriptDir();
                    // The download file name is the current file time, so repeated retries never
                    // overwrite each other.
                    var fileName = Path.Combine(scriptRootDir, DateTime.Now.ToFileTime().ToString());
                    //重试开始
                    StartCoroutine(HotUtility.DownloadFile(patchUri,fileName,patchDir,()=>{
                        NorrovelDebug.InfoGreen("热修复文件下载完成");
                        FixBugs(patchDir,appVer,resultAction,--retryNum);
                    }));
                }
                // This runs even when a retry download has started, so a caller may get the
                // failure message and later the success message.
                resultAction?.Invoke("拉取信息失败~");
            }
        }

     
        /// <summary>
        /// Runs the manifest's main script; does nothing until FixBugs has accepted a patch.
        /// </summary>
        public void DoScript()
        {
            if (_patchCfg?.main?.name != null)
            {
                _luaEnv.DoString(@"require '" + _patchCfg.main.name + "'");
            }
        }
        
        public void DoScript(string name)
        {
            _luaEnv.DoString(@"require '" + name + "'");
        }
    }



}
