/*
 * Keeps, per GameScenes value, at most one base bundle (type 0) and one map bundle (any other
 * type) in a static dictionary, together with the path each was loaded from. GetAssetBundle
 * returns the cached bundle when the requested path matches. For a different path, it unloads the
 * old bundle with Unload(false) and loads the new one from file. Clear unloads every cached bundle
 * and empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新版 GameBundle类  
/// 不缓存GameAsetBundle对象，从AssetBundleManager中获取。
/// 作用：记录和区分每个游戏当前的ABPath
/// </summary>
public class NewGameAssetBundle {

    /// <summary>
    /// A null bundle or path field means nothing of that kind has been loaded for the scene yet.
    /// </summary>
    protected class NewGameAssetBundleData{
        public AssetBundle mapAb;
        public AssetBundle baseAb;
        public string basePath;
        public string mapPath;
    }

    // 游戏MiniGameID对应的AB路劲
    static Dictionary<GameScenes,NewGameAssetBundleData> AssetBundleDatas;

    // 添加游戏MiniGameID对应的AB包
    static void AddNewSceneABData(GameScenes scenes,NewGameAssetBundleData bundleData){
        if (AssetBundleDatas == null){
            AssetBundleDatas = new Dictionary<GameScenes,NewGameAssetBundleData>();
        }
        
        // Dictionary.Add throws ArgumentException if the scene already has a record.
        AssetBundleDatas.Add(scenes,bundleData);
    }

    /// <summary>
    /// 依据type决定bundlePath的类型，返回Asset
    /// </summary>
    /// <returns>The asset bundle.</returns>
    /// <param name="scenes">场景</param>
    /// <param name="type">类型：scene(0), map(1)</param>
    public static AssetBundle GetAssetBundle(GameScenes scenes,string bundlePath,int type){

        Debug.Log("加载" + scenes + " 地址:" + bundlePath + " 类型 = " + type);

        NewGameAssetBundleData bundleData = GetBundleData(scenes);
        
        return GetOrLoadBundle(bundleData,scenes,bundlePath,type);
    }

    private static AssetBundle GetOrLoadBundle(NewGameAssetBundleData bundleData,GameScenes scenes, string bundlePath, int type)
    {
        AssetBundle ab = null;
        if (bundleData != null)
        {
            if (type == 0)
            {
                if (bundlePath.Equals(bundleData.basePath))
                {
                    ab = bundleData.baseAb;

                }
                else
                {
                    // Unload(false) releases the bundle but leaves assets already loaded from it
                    // in memory.
                    if (bundleData.baseAb != null)
                        bundleData.baseAb.Unload(false);
                    ab = AssetBundle.LoadFromFile(bundlePath);
                    bundleData.basePath = bundlePath;
                    bundleData.baseAb = ab;
                }
            }
            else
            {
                if (bundlePath.Equals(bundleData.mapPath))
                {
                    ab = bundleData.mapAb;
                }
                else
                {
                    if (bundleData.mapAb != null)
                        bundleData.mapAb.Unload(false);
                    ab = AssetBundle.LoadFromFile(bundlePath);
                    bundleData.mapPath = bundlePath;
                    bundleData.mapAb = ab;
                }
            }
        }
        // Reached when the scene has no record. Example: a first type 1 call with path "a" creates
        // a record holding only mapAb and mapPath "a". A later type 0 call with path "b" finds
        // basePath null, loads the bundle and fills the base fields.
        if (ab == null)
        {
            ab = AssetBundle.LoadFromFile(bundlePath);
            NewGameAssetBundleData data = new NewGameAssetBundleData();
            if (type == 0)
            {
                data.baseAb = ab;
                data.basePath = bundlePath;
            }
            else
            {
                data.mapAb = ab;
                data.mapPath = bundlePath;
            }
            AddNewSceneABData(scenes, data);
        }
        return ab;
    }

    static NewGameAssetBundleData GetBundleData(GameScenes scenes){
        if(AssetBundleDatas != null && AssetBundleDatas.ContainsKey(scenes)){
            return AssetBundleDatas[scenes];
        }
        return null;
    }

    /// <summary>
    /// 场景退出清空
    /// </summary>
    public static void Clear(){
        if (AssetBundleDatas != null && AssetBundleDatas.Count > 0)
        {
            foreach (var item in AssetBundleDatas)
            {
                if (item.Value.baseAb != null)
                    item.Value.baseAb.Unload(false);
                if (item.Value.mapAb != null)
                    item.Value.mapAb.Unload(false);
            }
            // After this, the next GetAssetBundle call for any scene loads its bundle from file
            // again.
            AssetBundleDatas.Clear();
        }
    }
}
