/*
 * Drives a mini-game's lifecycle on top of the network layer in ModelHandle. EnterGame reads the
 * game and room ids from BaseModel, loads the duplicate game scene and opens a loading map panel
 * for either the ready scene or the game scene. EnterScene then creates the scene UI once and
 * reports loading progress to the server. ExitGame sends a leave request before calling CloseGame.
 * CloseGame tears down game state, forces portrait, returns to the Game scene if needed and then
 * runs ExitToHome, which resets the ids and quits the ModelHandle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///     游戏管理器
/// </summary>
public class GameMananger : Singleton<GameMananger>
{
    /// <summary>
    ///     游戏状态
    /// </summary>
    private enum GameStatus
    {
        /// <summary>
        ///     等待中
        /// </summary>
        Waiting = 1,

        /// <summary>
        ///     准备好了
        /// </summary>
        Ready,

        /// <summary>
        ///     游戏中
        /// </summary>
        Playing,

        /// <summary>
        ///     游戏结束
        /// </summary>
        Over
    }

    /// <summary>
    /// Reset to 0 by ExitToHome. EnterScene casts it to GameId to choose the scene UI.
    /// </summary>
    public int CurrentGameId;
    public long CurrentRoomId;

    public IBaseSceneUI CurrentSceneUI;

    public GameScenes CurrentGameScene;

    /// <summary>
    /// Set when EnterGame sees room status 3, and consumed by the next EnterScene into the game
    /// scene.
    /// </summary>
    private bool IsReconnetInFrameRoom;

    /// <summary>
    ///     进入场景
    /// </summary>
    /// <param name="scene"></param>
    public void EnterScene(GameScenes scene)
    {
        // The scene UI is built only once per game and survives scene changes until ExitToHome
        // releases it. Only Running has a UI prefab here, so for SnowballFight the UI stays null
        // and InitUI is skipped.
        if (CurrentSceneUI == null)
        {
            switch ((GameId)CurrentGameId)
            {
                case GameId.Running:
                    CurrentSceneUI =
                        ResLoader.LoadAndCreat("Prefab/Game/Running/AB/RunningGameSceneUI", UIAdapter.Instance.Interactive)
                            .GetComponent<RunningSceneUI>();
                    break;
                case GameId.SnowballFight:
                    break;
            }

            if (CurrentSceneUI != null) CurrentSceneUI.InitUI();
        }

        CurrentGameScene = scene;
        if (scene == GameScenes.GameScene)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~进入游戏场景GameScene~~~~~~~~~~~~~~~~~~~~~~~~~~");
            // The reconnect flag becomes the speed-up argument of the frame loading message. It is
            // then cleared, so a later entry starts without it.
            ModelHandle.GetInstance().SendFrameLoadingData(new NorrovelInt32(), IsReconnetInFrameRoom);
            IsReconnetInFrameRoom = false;
        }
        else
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~进入准备场景ReadyScene~~~~~~~~~~~~~~~~~~~~~~~~~~");
            // Any scene other than GameScene is treated as the ready scene and only reports that
            // preloading finished.
            ModelHandle.GetInstance().SendData(NewGameNetCode.PRE_LOADING_FINISH_REQUEST);
        }
    }

    /// <summary>
    ///     进入游戏
    /// </summary>
    /// <param name="RoomStatus"></param>
    public void EnterGame(int RoomStatus)
    {
        CurrentGameId = Singleton<BaseModel>.Instance.gameId;
        CurrentRoomId = Singleton<BaseModel>.Instance.roomId;
        // Other game ids do nothing and leave the current scene as it is.
        switch ((GameId)CurrentGameId)
        {
            case GameId.Running:
            case GameId.SnowballFight:
                Debug.Log("~~~~~~~~~~~~~~~~~~~进入游戏~~~~~~~~~~~~~~~~~~~~~~~~~~");
                LoadSceneHelper.Instance.Load(SceneName.GameDuplicate, () =>
                {
                    UIAdapter.Dispose("UI_IMFrameworkPanel");
                    // Room status 3 marks a rejoin of a running game; ReadyToChangeScene then also
                    // picks the game scene.
                    IsReconnetInFrameRoom = RoomStatus == 3;
                    ReadyToChangeScene(RoomStatus);
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    ///     关闭游戏
    /// </summary>
    public void CloseGame()
    {
        var currentGameId = CurrentGameId;
        // Only the Running game has a game manager to destroy here.
        if (currentGameId == (int)GameId.Running) RuningGameManager.GetInstance().DestroyGameManager();
        Singleton<HomeHallModel>.Instance.ClearGameList();
        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        // Listeners are detached early so that no server callback reaches the model during
        // teardown. ExitToHome later clears and quits it.
        ModelHandle.GetInstance().RemoveNetListener();

        //强制竖屏
        AppUtils.SetPortrait();
        if (AlertExtension.TopConTrans)
            AlertExtension.TopConTrans.DestroyAllChild();
        UIAdapter.JumpToPage("ChangeRocationPanel", true);
        var activeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        //加载3d场景资源
        if (activeScene.name.Equals(SceneName.Game.ToString()))
        {
            ExitToHome();
            return;
        }

        LoadSceneHelper.Instance.Load(SceneName.Game, () => { ExitToHome(); });
    }

    /// <summary>
    ///     退出当前页面，回到特定的游戏大厅
    /// </summary>
    private void ExitToHome()
    {
        UIABManager.Instance.DisposeCache(false);
        Singleton<BaseModel>.Instance.ClearGameData();
        if (Singleton<BaseModel>.instance.IsLogin())
        {
            //删除游戏界面 并且跳转到home页面
            UIAdapter.Dispose("UI_IMFrameworkPanel");
            UIAdapter.JumpToPage("UI_IMFrameworkPanel", true);
        }

        //关闭等待菊花页面
        UIAdapter.Instance.HideWaiting();
        // Releasing the UI and zeroing the ids lets the next EnterScene build a fresh UI and the
        // next EnterGame reread the ids.
        CurrentSceneUI?.Release();
        CurrentSceneUI = null;
        CurrentGameId = 0;
        CurrentRoomId = 0;
        // This drops the ModelHandle singleton and its network object, so the next GetInstance
        // starts a new client.
        ModelHandle.GetInstance().ClearAndQuit();
        Debug.Log("~~~~~~~~~~~~~~~~~~~退出游戏~~~~~~~~~~~~~~~~~~~~~~~~~~");

        Input.multiTouchEnabled = true;
    }

    /// <summary>
    ///     退出游戏
    /// </summary>
    public void ExitGame()
    {
        ModelHandle.GetInstance().SendData(NewGameNetCode.LEAVE_ROOM_REQUEST);
        CloseGame();
    }

    /// <summary>
    ///     准备切换场景
    /// </summary>
    /// <param name="RoomStatus"></param>
    public void ReadyToChangeScene(int RoomStatus)
    {
        var panelData = new UI_LoadingMapPanelData();
        // Statuses 1 and 2 load the ready scene; every other status, including 3 for a rejoin,
        // loads the game scene. For example, EnterGame with status 2 opens the map panel for
        // ReadyScene.
        if (RoomStatus == 1 || RoomStatus == 2)
            panelData._GameScenes = GameScenes.ReadyScene;
        else
            panelData._GameScenes = GameScenes.GameScene;
        AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(panelData, true), 1.0f);
    }
}
