/*
 * Loads the first file found in a directory as an AssetBundle and passes its GameObjects to a
 * completion delegate as a name-to-object dictionary. The public methods only start the loading
 * coroutine, either on the shared UIAdapter instance or on a given MonoBehaviour, and return at
 * once. The result arrives later through the delegate.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Avatar
{
    public class NrAssetBundleService
    {
        public static NrAssetBundleService Create()
        {
            return new NrAssetBundleService();
        }

        public void LoadAssetBundleFromFileSync(string assetBundle, LoadAssetCompleteDelegate completeDelegate)
        {
            UIAdapter.Instance.StartCoroutine(LoadAssetBundleFromFile(assetBundle, completeDelegate));
        }

        public void LoadAssetBundleFromFileSync(MonoBehaviour mono, string assetBundle, LoadAssetCompleteDelegate completeDelegate)
        {
            // With a null MonoBehaviour no coroutine starts and the delegate is never called.
            if (mono != null)
            {
                mono.StartCoroutine(LoadAssetBundleFromFile(assetBundle, completeDelegate));
            }
        }
        
        IEnumerator LoadAssetBundleFromFile(string assetBundlePath, LoadAssetCompleteDelegate completeDelegate)
        {
            string assetName = "";
            // A null or empty path, a missing directory, or a directory with no files each report
            // null to the delegate and end the coroutine.
            if (!string.IsNullOrEmpty(assetBundlePath) && Directory.Exists(assetBundlePath))
            {
                DirectoryInfo androidAssetsDir = new DirectoryInfo(assetBundlePath);
                if (!androidAssetsDir.Exists || androidAssetsDir.GetFiles().Length == 0)
                {
                    if(completeDelegate != null)
                        completeDelegate(null);
                    yield break;
                }
                // Only the first entry returned by GetFiles is loaded as the bundle.
                assetName = androidAssetsDir.GetFiles()[0].FullName;
            }
            else
            {
                if (completeDelegate != null)
                    completeDelegate(null);
                yield break;
            }
            AssetBundleCreateRequest abCreateRequest = AssetBundle.LoadFromFileAsync(assetName);
            yield return abCreateRequest;
            AssetBundle ab = abCreateRequest.assetBundle;
            if (ab == null)
            {
                NorrovelDebug.ErrorRed("LoadAssetBundleFromFile:" + "Failed to load AssetBundle!");
                if (completeDelegate != null)
                    completeDelegate(null);
                yield break;
            }
            AssetBundleRequest abRequest = ab.LoadAllAssetsAsync<GameObject>();
            yield return abRequest;
            var gos = new Dictionary<string, GameObject>();
            foreach (var obj in abRequest.allAssets)
            {
                // Assets that are not GameObjects are skipped; each GameObject is keyed by its
                // asset name.
                if (obj is GameObject)
                    gos.Add(obj.name, obj as GameObject);
            }
            // Unloading with false frees the bundle itself but keeps the already loaded
            // GameObjects usable for the delegate.
            ab.Unload(false);
            if (completeDelegate != null)
                completeDelegate(gos);
        }


    }
}
