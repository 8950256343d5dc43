/*
 * Drives the loading screen shown before a map is entered. On init it empties the scene's GameMap
 * root and frees memory, then hands a resource list to a LoadingMapCtrl, which reports back
 * through OnShowSureDialog, OnProgressChange and OnAllDownloadFinish. Once the files are local,
 * the panel loads two asset bundles and reads the map's JSON configs. It then instantiates prefabs
 * under GameMap and, after a short delay, enters the scene or opens the snowball panel depending
 * on the game id. The panel destroys itself on a SceneLoadingEnd or FRAME_START message, on
 * cancel, or when a NoScene load finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Qiniu.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
///     加载场景面板
/// </summary>
public class UI_LoadingMapPanel : UIPanel, ILoadingMapView
{
    public const string NAME = "UI_LoadingMapPanel";

    [SerializeField] public HorizontalProgressBar Progress;
    [SerializeField] public Text PercentText;
    [SerializeField] public Text PercentSizeText;
    private Dictionary<int, MB3_TextureBaker> _TextureBakerList = new Dictionary<int, MB3_TextureBaker>();
    /// <summary>
    /// Root object named "GameMap" found in the active scene during InitUI; MeshMapData returns
    /// early without it, so nothing gets instantiated.
    /// </summary>
    private GameObject GameMap;
    /// <summary>
    /// Created in LoadMapProgress; the dialog's YES callback in OnShowSureDialog goes through it,
    /// so the dialog must not be shown before that coroutine has run.
    /// </summary>
    private LoadingMapCtrl mapCtrl;

    /// get set
    private UI_LoadingMapPanelData mPrivateData;

    /// <summary>
    /// The getter lazily creates default data so it never returns null; the setter also writes
    /// mUIData so the base panel sees the same object.
    /// </summary>
    public UI_LoadingMapPanelData mData
    {
        get { return mPrivateData ?? (mPrivateData = new UI_LoadingMapPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    #region LifyCircle

    /// <summary>
    ///     初始化
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        MessageBoxExtension.HideWaiting(this);
        Singleton<BaseModel>.Instance.HasInGame = true;
        mData = uiData as UI_LoadingMapPanelData ?? new UI_LoadingMapPanelData();
        // Both events end in SceneLoadingEnd, so whichever arrives first tears the panel down;
        // OnDestroy removes both listeners.
        MsgMgr.AddListener(UIEventID.SceneLoadingEnd, SceneLoadingEnd);
        MsgMgr.AddListener(UIEventID.FRAME_START, SceneLoadingEnd);
        // The loading-start request goes over NetMain only when UseUdpNet is false, that is, for
        // any game other than SnowballFight.
        if (!UseUdpNet())
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.LOADING_START_REQUEST, "{}"));
        }

        Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        // GameMap's children are destroyed so the new map's prefabs start from an empty root. The
        // combined-mesh root is removed only when a scene will actually be loaded.
        foreach (var root in scene.GetRootGameObjects())
        {
            if (root.name == "GameMap")
            {
                GameMap = root;
                GameMap.DestroyAllChild();
            }
            else
            {
                if (mData._GameScenes != GameScenes.NoScene)
                {
                    if (root.name == "CombinedMesh-MeshBaker-mesh")
                    {
                        UnityEngine.Object.Destroy(root);
                    }
                }
            }
        }

        // Image cache, unused assets and managed garbage are released before the new map's bundles
        // are loaded.
        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        Resources.UnloadUnusedAssets();
        GC.Collect();
        StartCoroutine(LoadMapProgress());
    }

    private bool UseUdpNet()
    {
        return Singleton<BaseModel>.Instance.gameId == (int) GameId.SnowballFight;
    }

    private void SceneLoadingEnd(EventMessage evt)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // message arriving after destruction returns here.
        if (this == null)
        {
            return;
        }

        if (gameObject)
        {
            gameObject.DestroySelf();
        }

        Debug.Log("销毁了加载场景");
    }

    /// <summary>
    ///     等待加载完成
    /// </summary>
    private IEnumerator LoadMapProgress()
    {
        // The controller is set up a tenth of a second after InitUI rather than inside it.
        yield return new WaitForSeconds(0.1f);
        List<GameResource> arr = new List<GameResource>();
        arr.Add(GameResource.Base);
        arr.Add(GameResource.Map);
        arr.Add(GameResource.ReadyBase);
        arr.Add(GameResource.ReadyMap);
        // Config resources are requested only when a scene will be built; a NoScene load fetches
        // bundles and UI resources only.
        if (mData._GameScenes != GameScenes.NoScene)
        {
            arr.Add(GameResource.AnimConfig);
            arr.Add(GameResource.Config);
            arr.Add(GameResource.ReadyConfig);
        }

        arr.Add(GameResource.GameUiPublic);
        arr.Add(GameResource.GameUI);
        mapCtrl = new LoadingMapCtrl(this);
        mapCtrl.Init(arr);
    }

    public void OnShowSureDialog(long totalSize)
    {
        // Cancel goes back one page and closes this panel; YES starts the zip download, whose
        // progress then arrives through OnProgressChange.
        UI_SureLoadDialog dialog = UIAdapter.GetUI<UI_SureLoadDialog>(new UI_SureLoadDialogData() {TotalSize = totalSize});

        AlertExtension.Dialog(dialog);
        dialog.didTapCancel = () =>
        {
            UIAdapter.BackToPage();
            SceneLoadingEnd(null);
        };
        dialog.didTapYES = () => { mapCtrl.StartDownloadZip(); };
    }

    public void OnProgressChange(long currentSize, long totalSize)
    {
        // Updates are skipped while the bar is missing or inactive. Example: 512 of 2048 bytes
        // sets the bar to 0.25 and shows 25% with two decimals. With totalSize 0, the float
        // division gives NaN or infinity instead of throwing.
        if (Progress && Progress.isActiveAndEnabled)
        {
            Progress.SetProgressValue((float) currentSize / (float) totalSize);
            PercentText.text = ((float) currentSize / (float) totalSize).ToString("P");
            PercentSizeText.text = StringHelper.GetString(currentSize) + "/" + StringHelper.GetString(totalSize);
        }
    }

    public void OnAllDownloadFinish(Dictionary<GameResource, string> mapLocalPath)
    {
        try
        {
            // NoScene loads stop here: the panel is destroyed and then the caller's finish
            // callback runs.
            if (mData._GameScenes == GameScenes.NoScene)
            {
                SceneLoadingEnd(null);
                mData._finishLoadBack?.Invoke();
            }
            else
            {
                // The ready scene reads the Ready* entries and other scenes read Base and Map. A
                // missing key leaves the path null, and the concatenation below then yields just
                // "/base/" or "/map/".
                mapLocalPath.TryGetValue(
                    mData._GameScenes == GameScenes.ReadyScene ? GameResource.ReadyBase : GameResource.Base,
                    out string base_);
                mapLocalPath.TryGetValue(
                    mData._GameScenes == GameScenes.ReadyScene ? GameResource.ReadyMap : GameResource.Map,
                    out string downloadZipPath);
                MeshMapData(base_ + "/base/", downloadZipPath + "/map/");
            }
        }
        catch (Exception )
        {
            // On any failure, every downloaded path is deleted, whether it is a file or a
            // directory, and the game is closed.
            MessageBoxExtension.ShowTip("资源加载失败，请重试", 30, 1.5f);
            
            foreach (var path in mapLocalPath.Values)
            {
                path.DeleteFileIfExists();
                path.DeleteDirIfExists();
            }
            
            Singleton<GameMananger>.Instance.CloseGame();
        }
    }

    private void MeshMapData(string basePath, string mapPath)
    {
        if (!GameMap)
        {
            return;
        }

        // Declared outside the try so the catch can unload whichever bundle was loaded before the
        // failure.
        AssetBundle mapAb = null;
        AssetBundle baseAb = null;
        try
        {
            mapAb = AssetBundle.LoadFromFile(Path.Combine(basePath, "gamebase"));
            baseAb = AssetBundle.LoadFromFile(Path.Combine(mapPath, "gamemap"));

            List<MapModel> mapdata = Base.LoadJsonFromFile<List<MapModel>>(mapPath + "Mapdata.json");
            string source = "";
            int id = 0;

            // The id stays 0 for scenes other than ready and game; that case is only logged, and
            // the lookup below then searches for id 0.
            if (mData._GameScenes == GameScenes.ReadyScene)
            {
                id = Singleton<BaseModel>.Instance.readyMapId;
            }

            if (mData._GameScenes == GameScenes.GameScene)
            {
                id = Singleton<BaseModel>.Instance.mapId;
            }

            if (id == 0)
            {
                Debug.LogError(GameScenes.GameScene + "场景地图ID不对：" + id);
            }

            // Takes the first entry with the matching id. A source containing a slash keeps its
            // last slash, so "maps/forest.json" becomes "/forest.json" before it is appended to
            // mapPath.
            foreach (var mapModel in mapdata)
            {
                if (mapModel.id == id)
                {
                    if (mapModel.source.Contains("/"))
                    {
                        source = mapModel.source.Substring(mapModel.source.LastIndexOf("/"));
                        break;
                    }
                    else
                    {
                        source = mapModel.source;
                        break;
                    }
                }
            }

            // An empty source is only logged; loading continues with mapPath alone as the config
            // file.
            if (source.IsNullOrEmpty())
            {
                Debug.LogError("地图配置不对");
            }

            MeshMapData contentConfigs =
                Base.LoadJsonFromFile<MeshMapData>(mapPath + source);
            // Baker and light prefabs keep their prefab transforms once parented under GameMap.
            // Air walls then get local position, world rotation and local scale parsed from config
            // strings.
            foreach (string t in contentConfigs.MaterialBakerNameList)
            {
                GameObject gameObject = GameObject.Instantiate(baseAb.LoadAsset<GameObject>(t));
                gameObject.transform.parent = GameMap.transform;
            }

            foreach (var t in contentConfigs.LightPrefabList)
            {
                GameObject gameObject = GameObject.Instantiate(baseAb.LoadAsset<GameObject>(t));
                gameObject.transform.parent = GameMap.transform;
            }

            foreach (var airWallData in contentConfigs.AirWallList)
            {
                GameObject gameObject =
                    GameObject.Instantiate(baseAb.LoadAsset<GameObject>(airWallData.AirWallPrefab));
                gameObject.transform.parent = GameMap.transform;
                gameObject.transform.localPosition = Util.StrToVector3(airWallData.Pos);
                gameObject.transform.eulerAngles = Util.StrToVector3(airWallData.Rot);
                gameObject.transform.localScale = Util.StrToVector3(airWallData.Scale);
            }

            List<MeshPrefabData> meshPrefabLists = contentConfigs.PrefabList;
            List<GameObject> hasColliderObject = new List<GameObject>();
            foreach (var t in meshPrefabLists)
            {
                break;
            }

            MB3_MeshBaker meshBaker = GameMap.GetComponentInChildren<MB3_MeshBaker>();

            // Unload(false) releases the bundle files but keeps the objects already instantiated
            // from them.
            baseAb.Unload(false);
            mapAb.Unload(false);

            Resources.UnloadUnusedAssets();
            StartCoroutine(ShowGameCtrlPanel(baseAb, mapAb));
        }
        catch (Exception e)
        {
            // After logging and unloading, the exception is rethrown so OnAllDownloadFinish shows
            // the tip, deletes the downloads and closes the game.
            Debug.LogError(e.Message);
            baseAb?.Unload(false);
            mapAb?.Unload(false);
            Resources.UnloadUnusedAssets();
            throw;
        }
    }

    /// <summary>
    /// Destroys each object in the given list.
    /// </summary>
    private void CloneGameObject(List<GameObject> hasColliderObject)
    {
        foreach (var VARIABLE in hasColliderObject)
        {
            VARIABLE.DestroySelf();
        }
    }

    /// <summary>
    /// Adds at most one collider matching the configured type. A mesh collider only gets its convex
    /// flag; an unknown type adds none, and then isTrigger is not set either.
    /// </summary>
    private void AddCollider(GameObject colliderObj, MeshColliderData colliderData)
    {
        Collider collider = null;
        if (colliderData.Collider == MeshColliderType.Box)
        {
            collider = colliderObj.AddComponent<BoxCollider>();
            ((BoxCollider) collider).center = Util.StrToVector3(colliderData.ColliderInfo.Center);
            ((BoxCollider) collider).size = Util.StrToVector3(colliderData.ColliderInfo.Size);
        }
        else if (colliderData.Collider == MeshColliderType.Capsule)
        {
            collider = colliderObj.AddComponent<CapsuleCollider>();
            ((CapsuleCollider) collider).center = Util.StrToVector3(colliderData.ColliderInfo.Center);
            ((CapsuleCollider) collider).radius = colliderData.ColliderInfo.Radius;
            ((CapsuleCollider) collider).height = colliderData.ColliderInfo.Height;
            ((CapsuleCollider) collider).direction = colliderData.ColliderInfo.Direction;
        }
        else if (colliderData.Collider == MeshColliderType.Sphere)
        {
            collider = colliderObj.AddComponent<SphereCollider>();
            ((SphereCollider) collider).center = Util.StrToVector3(colliderData.ColliderInfo.Center);
            ((SphereCollider) collider).radius = colliderData.ColliderInfo.Radius;
        }
        else if (colliderData.Collider == MeshColliderType.Mesh)
        {
            collider = colliderObj.AddComponent<MeshCollider>();
            ((MeshCollider) collider).convex = colliderData.ColliderInfo.IsConvex;
        }

        if (collider != null)
        {
            collider.isTrigger = colliderData.ColliderInfo.IsTrigger;
        }
    }

    /// <summary>
    /// After 0.1 s, Running enters the scene directly and SnowballFight opens UI_SnowGamePanel with
    /// the current scene type. Other game ids do nothing here.
    /// </summary>
    private IEnumerator ShowGameCtrlPanel(AssetBundle mapAb, AssetBundle baseAb)
    {
        yield return new WaitForSeconds(0.1f);
        BaseNewGamePanelPanelData data = new BaseNewGamePanelPanelData()
        {
            _GameScenes = mData._GameScenes
        };
        switch ((GameId) Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Running:
                Singleton<GameMananger>.Instance.EnterScene(mData._GameScenes);
                break;
            case GameId.SnowballFight:
                UIAdapter.JumpToPage("UI_SnowGamePanel", true, data, false, true);
                break;
        }
    }
    
    protected override void OnResume(IUIData uiData = null)
    {
    }

    /// <summary>
    ///     UI逻辑计算方法
    /// </summary>
    protected override void OnUpdate()
    {
    }

    /// <summary>
    ///     UI事件
    /// </summary>
    protected override void RegisterUIEvent()
    {
    }

    /// <summary>
    ///     返回按钮的点击事件
    /// </summary>
    protected override void OnBackBtnClick()
    {
    }

    protected void OnDestroy()
    {
        // Sends the request to show the snowball HUD, then drops the two listeners registered in
        // InitUI.
        MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD, true);
        MsgMgr.RemoveListener(UIEventID.SceneLoadingEnd, SceneLoadingEnd);
        MsgMgr.RemoveListener(UIEventID.FRAME_START, SceneLoadingEnd);
    }

    /// <summary>
    ///     释放内存
    /// </summary>
    protected override void ClearUIComponents()
    {
        // Progress is the only reference released here.
        Progress = null;
    }

    #endregion
}
