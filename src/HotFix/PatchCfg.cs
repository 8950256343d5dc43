/*
 * Holds the patch manifest deserialized by JsonUtility and the checks run against it.
 * FindPatchState compares the patch's dotted version with the app's version segment by segment,
 * and any difference rejects the patch. PatchData ties a script name to the expected MD5 of
 * "<name>.lua" in the patch folder. ScriptListVerification applies that check to every listed
 * script.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HotFix
{
    [Serializable]
    public class PatchCfg
    {
        #region 属性
        public PatchData main;
        public PatchData dispose;
        public List<PatchData> patchList;

        /// <summary>
        /// Dotted numeric version such as "1.2.3"; an empty value marks the patch for deletion.
        /// </summary>
        public string ver;

        #endregion

        #region 公共方法

        public PatchState FindPatchState(string appVer)
        {
            if (string.IsNullOrEmpty(ver)||string.IsNullOrEmpty(appVer))
            {
                return PatchState.Delete;
            }
            // Versions must match exactly: "1.2" against "1.2.0" fails because the missing third
            // segment counts as -1 against 0.
            return RecursionCheckVer(ver.Split('.'),appVer.Split('.'));
        }
        #endregion
        #region 私有方法

        /// <summary>
        /// 递归检查补丁和app中的正确性
        /// </summary>
        private PatchState RecursionCheckVer(string []appTxtVer,string[] patchTxtVer,int index=0)
        {
            if (appTxtVer==null||patchTxtVer==null)
            {
                return PatchState.Delete;
            }
            // Recurses one segment at a time and stops at the first mismatch. It returns the last
            // segment's result once both arrays are exhausted.
            var nextNum = index + 1;
            var appVer = appTxtVer.Length>index? int.Parse(appTxtVer[index]):-1;
            var patchVer = patchTxtVer.Length > index ? int.Parse(patchTxtVer[index]) : -1;
            var ps = checkVer(appVer,patchVer);
            if (nextNum>=appTxtVer.Length&&nextNum>=patchTxtVer.Length)
            {
                return ps;
            }

            return ps == PatchState.Use ? RecursionCheckVer(appTxtVer,patchTxtVer,nextNum) : PatchState.Delete;

        }

        private PatchState checkVer(int appVer,int patchVer)
        {
            // Equivalent to an equality test: Use only when both numbers are equal.
            return appVer > patchVer || appVer < patchVer ? PatchState.Delete : PatchState.Use;
        }

        /// <summary>
        /// 检查补丁列表
        /// </summary>
        public bool ScriptListVerification(string parentDir)
        {
            // A null patchList throws here; FixBugs catches it as a failed check.
            foreach (var item in patchList)
            {
                if (!item.ScriptVerification(parentDir))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }



    [Serializable]
    public class PatchData
    {
        public string name;
        public string md5;

        public bool ScriptVerification(string parentDir)
        {
            // The expected hash is compared as a case-sensitive string, so md5 in the manifest
            // must be lowercase hex to match FindMD5TextWithFile.
            var findScriptPath = Path.Combine(parentDir, name + ".lua");
            if (string.IsNullOrEmpty(findScriptPath)||!File.Exists(findScriptPath))
            {
                return false;
            }
            return UEncryptUtility.FindMD5TextWithFile(findScriptPath) == md5;
        }
    }

}
