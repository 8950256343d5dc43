/*
 * Loads UI assets either from AssetBundles or from Resources. Load asks UIABConfig whether the
 * path belongs to a bundle. If it does, the manifest is read to load the bundle's dependencies,
 * then the bundle itself, and the asset is taken by its last path segment. Every bundle opened
 * this way stays in cacheDic, keyed by its file path, until DisposeCache or DisposeCacheOne
 * unloads it. The manifest bundle is cached there too, under a fixed key.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// class of assetbundle loading AB 
/// </summary>
public class UIABManager : MonoSingleton<UIABManager>
{
	//缓存字典
	public Dictionary<string, AssetBundle> cacheDic = new Dictionary<string, AssetBundle>();
	/// <summary>
	/// Serves both as the cache key for the manifest bundle and as the asset name loaded from it.
	/// </summary>
	const string DEPENDENCIES_KEY = "AssetBundleManifest";

   

	/// <summary>
	/// 5.6加载AB资源入口
	/// </summary>
	/// <returns>The from resources.</returns>
	/// <param name="url">URL.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T Load<T>(string url) where T : Object
	{
		if (string.IsNullOrEmpty(url))
		{
            Debug.LogError("预制体路径为空 : " + url);
			return null;
		}

		string abUrl;
		//是否需要通过ab包加载的预制体路径,需要加载则返回AB的位置
		if (UIABConfig.getABUrl(url, out abUrl))
		{
			// The bundle is searched by bare asset name, so
			// "Prefab/UIPrefab/Panel/UI_MinePlayPanel" becomes "UI_MinePlayPanel".
			url = url.Substring(url.LastIndexOf("/") + 1);
			// An empty path means UIABConfig has no registered location; both cases log and return
			// null rather than falling back to Resources.
			if (string.IsNullOrEmpty(abUrl) || !File.Exists(abUrl))
			{
                Debug.LogError("指定AssetBundle的文件路径不存在，预制体名：" + url + "AB 路径 ：" + abUrl);
				return null;
			}
			return GetObjFromAB<T>(abUrl, url);
		}
		else
		{
			// Paths that are not mapped to a bundle are loaded from Resources.
			T go = Resources.Load<T>(url);
			if (go==null)
			{
                Debug.LogError("你想加载的物体为空 " + url);
				return null;
			}
			return go;
		}
	}

	#region 5.6内容
	/// <summary>
	/// 获取AB中指定的物体加载
	/// </summary>
	/// <returns>The ob.</returns>
	private T GetObjFromAB<T>(string abUrl, string objUrl) where T : Object
	{
		//判断AB文件是否已经加载到内存中，如果没有，就加载到内存中
		string url = abUrl.Substring(abUrl.LastIndexOf("/") + 1);

        string[] dependencies = GetDependenciesByABName(url);

        if (dependencies != null)
        {
            foreach (string item in dependencies)
            {
                string dependenciesAbUrl;
                // Each dependency name is resolved through the same config lookup; names it cannot
                // map are skipped without a log.
                if (UIABConfig.getABUrl(item, out dependenciesAbUrl))
                {
                    if (!cacheDic.ContainsKey(dependenciesAbUrl))
                    {
                        // LoadFromFile can return null; a null bundle is not cached, so a later
                        // load tries the file again.
                        AssetBundle dependenciesAB = AssetBundle.LoadFromFile(dependenciesAbUrl);
                        if (dependenciesAB != null)
                        {
                            cacheDic.Add(dependenciesAbUrl, dependenciesAB);
                        }
                    }
                }
            }
        }

        // The cache is keyed by full file path, so each bundle file is opened at most once until
        // the cache is disposed.
        if (!cacheDic.ContainsKey(abUrl))
		{
            AssetBundle ab = AssetBundle.LoadFromFile(abUrl);
            if (ab == null)
            {
                return null;
            }
			cacheDic.Add(abUrl, ab);
		}
		//判断AB中是否存在我们指定加载的物体，如果存在就加载，不存在就报错
		return cacheDic[abUrl].LoadAsset<T>(objUrl);
	}

	/// <summary>
	/// 通过Manifest资源文件得到依赖关系资源文件的路径
	/// </summary>
	/// <returns>The dependencies by ab name.</returns>
	private string[] GetDependenciesByABName(string currAb)
	{
		// The manifest bundle is opened once and then reused for every later lookup.
		if (!cacheDic.ContainsKey(DEPENDENCIES_KEY))
		{
			//把Manifest文件加载到DependenciesKey中
			string manifestFile = UIABConfig.GetABPathByName(UIABConfig.ABName.manifest);
			// A null return tells GetObjFromAB to skip dependency loading altogether.
			if (string.IsNullOrEmpty(manifestFile))
			{
                Debug.LogError("AssetBundle的依赖关系包没有下载……");
				return null;
			}
			else
			{
				try
				{
					// The missing, null and exception cases return an empty list without caching
					// anything, so the next call tries the manifest again.
					if (!File.Exists(manifestFile))
					{
                        Debug.Log("资源依赖文件未设置");
						return new string[] { };
					}
					//娱乐游戏自定义的Manifest是二进制文件
					 AssetBundle ab =AssetBundle.LoadFromFile(manifestFile);
					 
					if (ab == null)
					{
						return new string[] { };
					}
					else
					{
						cacheDic.Add(DEPENDENCIES_KEY, ab);
					}
				}
				catch
				{
					return new string[] { };
				}
			}
		}

		//加载AssetBundleManifest 并读取其中文件对应的依赖关系表名
		AssetBundleManifest manifest = cacheDic[DEPENDENCIES_KEY].LoadAsset<AssetBundleManifest>(DEPENDENCIES_KEY);
		// The first manifest entry containing "/" plus the bundle's file name wins. For "mine",
		// both "game/mine" and "game/minesweeper" would match, and the order of GetAllAssetBundles
		// decides between them.
		foreach (var url in manifest.GetAllAssetBundles())
		{
			//找到对应该AB文件的依赖关系
			if (url.Contains("/" + currAb))
			{
				return manifest.GetAllDependencies(url);
			}
		}
		return new string[] { };
	}


    #endregion

		
	/// <summary>
	/// 跳场景/注销登录时调用，清理所有打开的Assetbundle
	/// </summary>
	/// <param name="byForce">If set to <c>true</c> by force.</param>
	public void DisposeCache(bool byForce = false)
	{
		// Unload(true) also destroys objects already instantiated from the bundle, while false
		// keeps them alive. The manifest bundle is unloaded along with the others.
		foreach (AssetBundle item in cacheDic.Values)
		{
			item.Unload(byForce);
		}
		Resources.UnloadUnusedAssets();	//清理没有使用过的资源,在调用loadAB和UnloadAB之后调用他，会进行内存优化，但是也会浪费cpu时间
		// After clearing, the next Load reopens the manifest and every bundle from disk.
		cacheDic.Clear();
	}

	/// <summary>
	/// 关闭界面时，根据URL尝试关闭这个界面所在的AssetBundle，至少80%界面提供了这个功能
	/// </summary>
	/// <param name="prefabUrl">界面URL</param>
	/// <param name="byForce">是否强制</param>
	public void DisposeCacheOne(string prefabUrl, bool byForce = false)
	{
		string abUrl;
		// Only the prefab's own bundle is released; its dependencies and the manifest stay cached.
		if (UIABConfig.getABUrl(prefabUrl, out abUrl) && cacheDic.ContainsKey(abUrl))
		{
			cacheDic[abUrl].Unload(byForce);
			cacheDic.Remove(abUrl);
		}
	}
}
