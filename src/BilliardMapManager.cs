/*
 * Runs one billiard match scene: it builds the table, creates and keeps ball objects for the local
 * player, the other players and unowned balls, and turns bus events into aiming, shots and rounds.
 * Each Init call (from a shot result, a panel refresh or CreateBilliardGame) matches the three
 * collections against the model's map data and then removes entries that are no longer in it.
 * Every frame, Update checks whether all balls have stopped; once a shot has been flagged and
 * nothing moves, SendRoundEndMessage posts DISS_BALL_RESULT and clears the flag. Awake and
 * OnDestroy set and restore the listeners, the frame rate and the fixed timestep as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Shared state is keyed by strings: BilliardDic by each ball's map id and OtherPlayerControlDic by
/// userId.ToString(). RemoveBilliard looks entries up with those same strings, so the key formats
/// must stay as they are.
/// </summary>
public class BilliardMapManager : MonoBehaviour {
    //单例对象
    public static BilliardMapManager Instance;
    //其他玩家控制对象字典
    public Dictionary<string,BilliardOtherPlayerControl> OtherPlayerControlDic = new Dictionary<string, BilliardOtherPlayerControl>();
    //档板字典
    public Dictionary<string,Billiard> BilliardDic = new Dictionary<string, Billiard>();
    //本地玩家控制对象
    public BilliardPlayerControl SelfPlayerControl;
    //资源路径
    string ResPath = "Prefab/Game/Billiard/AB/";

    //台球根节点
    public GameObject BilliardRoot;
    //准星
    public GameObject Gunsight;
    //箭头
    public UI_BilliardArrows Arrows;

    //当前射击人id
    public long CurShootUserId = 0;
    //是否射击
    public bool IsShoot = false;

    //游戏是否开始
    private bool IsStart;
    //台球桌
    private GameObject tempBilliardTable;

    /// <summary>
    /// The listener registrations here mirror the removals in OnDestroy one for one, so add or
    /// remove them as a pair. SetCameraInfo reads UI_CommonPlayingPanel, so that page must already
    /// exist when this component wakes.
    /// </summary>
    private void Awake()
    {
        // The static pointer is overwritten by whichever manager wakes last. CreateBilliardGame's
        // load callback reads it right after AddComponent.
        Instance = this;

        //设置帧速率为35
        Application.targetFrameRate = (int)35;

        //初始化回合开始监听器
        MsgMgr.AddListener(UIEventID.RoundStart, RoundStart);
        //初始化回合结果监听器
        MsgMgr.AddListener(UIEventID.RoundResult, RoundResult);
        //初始化回合结束监听器
        MsgMgr.AddListener(UIEventID.RoundEnd, RoundEnd);
        //初始化同步玩家方向监听器
        MsgMgr.AddListener(UIEventID.SetOtherPlayerDir, SetOtherPlayerDir);
        //初始化设置其他玩家射击监听器
        MsgMgr.AddListener(UIEventID.SetOtherPlayerShoot, SetOtherPlayerShoot);
        //初始化射击结果监听器
        MsgMgr.AddListener(UIEventID.SetShootResult, SetShootResult);
        //初始化游戏结束监听器
        MsgMgr.AddListener(UIEventID.GameOver, GameOver);
        //设置相机信息
        SetCameraInfo();
        //创建台球桌
        CreateBilliardTable();



        // This is registered only after CreateBilliardTable, because UpdatePhysics dereferences
        // tempBilliardTable.
        MsgMgr.AddListener(UIEventID.UpdatePhysics, UpdatePhysics);

        // UpdatePhysics reads PhysicsEditPanel.Instance without checking it, so the initial call
        // is made only when that panel exists.
        if (PhysicsEditPanel.Instance)
            UpdatePhysics(null);
        

        //设置固定时间步长
        Time.fixedDeltaTime = 0.005f;
    }
    private void OnDestroy()
    {
        //设置帧速率为30
        Application.targetFrameRate = (int)30;

        //移除回合开始监听器
        MsgMgr.RemoveListener(UIEventID.RoundStart, RoundStart);
        //移除回合结果监听器
        MsgMgr.RemoveListener(UIEventID.RoundResult, RoundResult);
        //移除回合结束监听器
        MsgMgr.RemoveListener(UIEventID.RoundEnd, RoundEnd);
        //移除同步玩家方向监听器
        MsgMgr.RemoveListener(UIEventID.SetOtherPlayerDir, SetOtherPlayerDir);
        //移除设置其他玩家射击监听器
        MsgMgr.RemoveListener(UIEventID.SetOtherPlayerShoot, SetOtherPlayerShoot);
        //移除射击结果监听器
        MsgMgr.RemoveListener(UIEventID.SetShootResult, SetShootResult);
        //移除游戏结束监听器
        MsgMgr.RemoveListener(UIEventID.GameOver, GameOver);
        //移除更新物理监听器
        MsgMgr.RemoveListener(UIEventID.UpdatePhysics, UpdatePhysics);

        //如果箭头不为空，则销毁对应的游戏对象
        if (Arrows != null)
        {
            // Arrows comes from UI_BilliardArrows.Create rather than from BilliardRoot, so it is
            // destroyed explicitly. The camera and timestep reset below use fixed values (30 fps,
            // 0.02 s), not the values that were in effect before Awake.
            Destroy(Arrows.gameObject);
        }
        //销毁台球游戏
        DestroyBilliardGame();

        //重置固定时间步长
        Time.fixedDeltaTime = 0.02f;
    }
    
    
    #region MyRegion

    /// <summary>
    /// Copies the edit panel's TableMaterial onto the MeshCollider of the table's "Quad" child and
    /// onto every BoxCollider under it. A table without a "Quad" child would throw here.
    /// </summary>
    private void UpdatePhysics(EventMessage msg)
    {
        // GetComponentsInChildren without arguments skips inactive children, so colliders on
        // disabled objects keep their old material.
        BoxCollider[] colliders = tempBilliardTable.transform.Find("Quad").GetComponentsInChildren<BoxCollider>();
        tempBilliardTable.transform.Find("Quad").GetComponent<MeshCollider>().material = PhysicsEditPanel.Instance.TableMaterial;

        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].material = PhysicsEditPanel.Instance.TableMaterial;
        }
    }

    #endregion


    #region EventMessage

    //回合开始函数
    void RoundStart(EventMessage msg)
    {
        //设置回合开始
        SetShotPlayer((long)msg.Params[0]);
    }
   
    //设置本回合射击玩家
    public void SetShotPlayer(long playerId, int time = -1)
    {

        //声明变量
        Transform target = null;

        //当前射击玩家
        CurShootUserId = playerId;

        //如果当前射击玩家是自己且自己不为空
        if (CurShootUserId == BaseModel.Instance.userId && SelfPlayerControl != null)
        {//目标为自己
            // The aiming arrow is attached only on the local player's own turn, and only while the
            // local ball exists.
            target = SelfPlayerControl.transform;
            Arrows.SetTarget(target);
        }
        //否则隐藏箭头
        else
        {
            // Used both for other players' turns and when the local ball has been removed.
            Arrows.IsShowArrows(false);
        }

        //还未射击
        IsShoot = false;

        //如果时间大于-1
        if (time > -1)
            //倒计时
            UIAdapter.GetUI<UI_CommonPlayingPanel>().AgainEnter(playerId, time);
    }

    //回合结果函数
    void RoundResult(EventMessage msg)
    {
        //设置为未射击状态
        IsShoot = false;
    }
  
    //游戏结束方法
    void GameOver(EventMessage msg)
    {
        //重置游戏状态
        Reset();
        //创建台球桌
        CreateBilliardTable();
    }

    //设置其他玩家方向
    void SetOtherPlayerDir(EventMessage msg)
    {
        //当前角度
        SyncRotationBroadcastRes tempSRBR = (SyncRotationBroadcastRes)msg.Params[0];
        //遍历其他玩家列表
        foreach (BilliardOtherPlayerControl tempBilliard in OtherPlayerControlDic.Values)
        {
            //判断当前玩家id是否与消息中的用户id相等
            if (tempSRBR.userId == tempBilliard.CurBilliard.CurMapData.userId)
            {
                //设置指定用户的朝向方向
                tempBilliard.SetTargetDir(new Vector3((float)Math.Round(tempSRBR.x, 7), 0, (float)Math.Round(tempSRBR.y, 7)));
                //返回
                return;
            }
        }
    }
    //设置其他玩家射击
    void SetOtherPlayerShoot(EventMessage msg)
    {
        //当前点击桌面信息
        DissBallBroadcastRes tempDBBR = (DissBallBroadcastRes)msg.Params[0];
        // Only the first control whose ball belongs to the broadcast userId shoots. That Shoot
        // caps power above 1 at 1 and applies 6000 times it, so a power of 0.5 gives a force of
        // 3000.
        foreach (BilliardOtherPlayerControl tempBilliard in OtherPlayerControlDic.Values)
        {
            if (tempDBBR.userId == tempBilliard.CurBilliard.CurMapData.userId)
            {
                //设置点击方向
                Vector3 dir = new Vector3((float)Math.Round(tempDBBR.x, 7), 0, (float)Math.Round(tempDBBR.y, 7));
                //设置射击
                tempBilliard.Shoot(dir, (float)Math.Round(tempDBBR.power, 7));
                // The countdown below is cleared even when no matching player was found.
                break;
            }
        }

        //单机模式下击打球需要倒计时
        UIAdapter.GetUI<UI_CommonPlayingPanel>().ClearCounDown();
    }
    //设置射击结果
    void SetShootResult(EventMessage msg)
    {
        //本地玩家信息
        //列表初始化
        Init(BilliardModel.Instance.GetAllBilliard());
    }
    #endregion



    //设置相机信息
    void SetCameraInfo()
    {
        //设置相机为正交模式
        Camera tempCamera = GameObject.Find("Billiard Main Camera").GetComponent<Camera>();
        // The orthographic size scales against a 9:16 portrait screen. At 1080x1920 the ratio is
        // 0.5625, so correctSize is 1 and the size stays 9.5. At 1080x2340 the ratio is about
        // 0.4615, so correctSize is 1.21875 and the size is about 11.58.
        tempCamera.orthographic = true;
        //相机校正大小=9.5f*（16：9）/（屏幕显示比例）
        float correctSize = 0.5625f / ((float)Screen.width / (float)Screen.height);
        tempCamera.orthographicSize = 9.5f * correctSize;
        //设置相机的朝向方向四元数
        tempCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        //设置相机缩放为原始大小
        tempCamera.transform.localScale = Vector3.one;

        //获取UI高度
        float height = UIAdapter.GetUI<UI_CommonPlayingPanel>().TopParent.GetComponent<RectTransform>().rect.height;
        //计算相机可移动距离
        float distance = (1 - 93 / height) * 0.7f;
        //当正交校正值不为1 时
        if (correctSize != 1.0f)
        {
            // Only the excess over the 9:16 baseline shifts the camera. With 1.21875 this becomes
            // 0.21875, which adds about -2.07 to z (-9.44 × 0.21875). A TopParent height of 1920
            // gives a distance of (1 - 93/1920) × 0.7 ≈ 0.666, and 0.666 × 2.96763 ≈ 1.98 is added
            // as well.
            correctSize = correctSize - 1.0f;
        }
        else
        {
            // At exactly 9:16 the z position is -3.15 plus the UI offset.
            correctSize = 0f;
        }
        //当可移动距离不为1 时，y轴偏移量=进度*可移动距离
        height = distance * 209.60216f;
        //以16:9为基准，当可移动距离不为1 时，y轴偏移量=进度*可移动距离
        height = distance * 2.96763f;
        //设置相机方向为（0，16.25，-9.44*相机偏移校正值-3.15+y轴偏移量）
        tempCamera.transform.position = new Vector3(0, 16.25f, -9.44f * correctSize - 3.15f + height);
    }

    void Start()
    {
        //刷新显示回调方法
        UIAdapter.GetUI<UI_CommonPlayingPanel>().mData.UpdateSceneCallBack = () => {
            // Panel refreshes rebuild the balls from the model through the same matching path as
            // shot results.
            Init(BilliardModel.Instance.GetAllBilliard());
        };
    }

    //创建台球桌
    void CreateBilliardTable()
    {
        //销毁根节点对象
        if (BilliardRoot)
            Destroy(BilliardRoot);
        
        //初始化根节点对象
        BilliardRoot = new GameObject("BilliardRoot");
        //设置为当前节点对象的子对象
        BilliardRoot.transform.SetParent(transform, false);
        //从当前资源路径加载预制体（台球桌）
        tempBilliardTable = ResLoader.LoadAndCreat(ResPath + "BilliardTable", BilliardRoot.transform, false, false);
        //重置台球桌位置和缩放
        tempBilliardTable.transform.localPosition = Vector3.zero;
        // Destroying the old BilliardRoot above also removes every ball and the Gunsight parented
        // under it. GameOver depends on this after Reset has emptied the collections.
        tempBilliardTable.transform.localScale = Vector3.one;
        //如果箭头不为空，则销毁对应的游戏对象
        if (Arrows != null)
        {
            // Init creates a new arrow the next time the reference compares equal to null, which
            // it does once Unity has finished destroying it.
            Destroy(Arrows.gameObject);
        }
    }

    //初始化列表方法
    public void Init(Dictionary<string,OldMapData> billiardDic)
    {
        // Player balls are picked by seat: position 0 maps to "A" and 3 maps to "D". A position
        // outside 0 to 3 throws IndexOutOfRangeException.
        string[] colors = new string[] { "A", "B", "C", "D" };

        //遍历当前列表
        foreach (OldMapData tempOMD in billiardDic.Values)
        {
            //声明变量
            string path = ResPath;
            //判断颜色
            switch (tempOMD.color)
            {
                // Colors 1 to 3 load a fixed prefab whatever the owner is. For example, color 2
                // resolves to "Prefab/Game/Billiard/AB/Ball2".
                case 1:
                case 2:
                case 3:
                    path += "Ball" + tempOMD.color;
                    break;
                // Any other color uses the owner's seat, so position 2 gives "…/Ball_C". The loop
                // has no break, so the last matching player wins. If no player matches, the path
                // stays at the bare folder.
                default:
                    //从台球玩家用户列表中查找
                    foreach (UsersData tempVal in BilliardModel.Instance.GetAllPlayer().Values)
                    {
                        //当前玩家Id 与当档板id 相等时
                        if (tempOMD.userId == tempVal.userId)
                        {
                            //设置路径
                            path += "Ball_" + colors[tempVal.position];
                        }
                    }
                    break;
            }

            //如果当前档板不属于玩家
            if (tempOMD.userId == 0)
            {
                //声明变量
                bool isContainer = false;
                //遍历台球档板列表
                foreach (Billiard tempBilliard in BilliardDic.Values)
                {
                    //当档板id 相同时
                    if (tempBilliard.CurMapData.id == tempOMD.id)
                    {
                        // An unowned ball already on the table with the same id is re-initialised
                        // in place instead of being created again.
                        tempBilliard.Init(tempOMD, false);
                        isContainer = true;
                        break;
                    }
                }
                //添加玩家档板列表
                if (!isContainer)
                {
                    //实例化台球对象
                    GameObject tempObj = ResLoader.LoadAndCreat(path, BilliardRoot.transform, false, false);
                    // The BilliardDic key is the raw id. CheckAndRemoveBilliards parses that id
                    // with long.Parse, so it must be numeric.
                    tempObj.name = "Billiard" + tempOMD.id;
                    Billiard temp = tempObj.AddComponent<Billiard>();
                    //初始化变量
                    temp.Init(tempOMD, false);
                    //加载台球对象对资源管理列表
                    BilliardDic.Add(tempOMD.id, temp);
                }
            }
            else if (tempOMD.userId == BaseModel.Instance.userId)//否则如果为自己
            {
                //如果当前玩家游戏对象控制器不存在时
                if (SelfPlayerControl == null)
                {
                    //实例化当前玩家游戏对象
                    GameObject tempBilliard = ResLoader.LoadAndCreat(path, BilliardRoot.transform, false, false);
                    //添加脚本？
                    SelfPlayerControl = tempBilliard.AddComponent<BilliardPlayerControl>();
                    //判断游戏是否开始
                    if (IsStart)
                    {
                        // Reaching this branch after IsStart is set means the local ball is being
                        // recreated mid-game, for example after a reconnect or a respawn.
                        MessageBoxExtension.ShowTip("欢迎重回赛场", 30, 1.5f);
                    }

                } 
                //初始化本地玩家游戏对象
                SelfPlayerControl.Init(tempOMD);
            }
            else
            {
                // Other players are matched through their ball's map userId, not through the
                // dictionary key.
                bool isContainer = false;
                foreach (var tempBilliard in OtherPlayerControlDic.Values)
                {
                    if (tempBilliard.CurBilliard.CurMapData.userId == tempOMD.userId)
                    {
                        tempBilliard.Init(tempOMD);
                        isContainer = true;
                        break;
                    }
                }

                if (!isContainer)
                {
                    //实例化当前玩家游戏对象
                    GameObject tempObj = ResLoader.LoadAndCreat(path, BilliardRoot.transform, false, false);
                    BilliardOtherPlayerControl temp = tempObj.AddComponent<BilliardOtherPlayerControl>();
                    temp.Init(tempOMD);
                    // The key matches the userId.ToString() lookup that RemoveBilliard uses.
                    OtherPlayerControlDic.Add(tempOMD.userId.ToString(), temp);
                }
            }
            
        }

        // The Gunsight is created once, on the first Init that has data. This is also the only
        // place IsStart becomes true, so GameIsStart reports whether that first population has
        // happened.
        if(Gunsight == null && billiardDic.Count > 0)
        {
            // This goes through Instance.BilliardRoot rather than this object's own root. The two
            // agree whenever Instance is this manager.
            Gunsight = ResLoader.LoadAndCreat(ResPath + "Dic", Instance.BilliardRoot.transform, false, false);
            // It starts hidden, and SendRoundEndMessage hides it again at every round end.
            ShowOrHiddenGunsight(false);
            if (!Gunsight.GetComponent<BilliardLengthenControl>())
                Gunsight.AddComponent<BilliardLengthenControl>();
            IsStart = true;

            
        }
            

        //初始化箭头对象
        if (Arrows == null)
        {
            // The arrow is recreated after CreateBilliardTable or OnDestroy has destroyed it.
            Arrows = UI_BilliardArrows.Create();
        }
        //检查所有台球档板
        CheckAndRemoveBilliards(billiardDic);
    }

    //检查并删除档板
    void CheckAndRemoveBilliards(Dictionary<string, OldMapData> billiardDic)
    {
        //声明变量
        List<long> removeBilliardIds = new List<long>();
        //是否
        bool isContainer = false;
        //判断自己是否存在
        if (SelfPlayerControl != null)
        {
            //遍历档板列表
            foreach (OldMapData tempOMD in billiardDic.Values)
            {
                //档板用户id为当前玩家id时
                if (tempOMD.userId == BaseModel.Instance.userId)
                {
                    //设置为存在
                    isContainer = true;
                    // Ids are only collected here. Removing them during these loops would change
                    // the dictionaries while they are being enumerated and throw.
                    break;
                }
            }

            //不存在时
            if (!isContainer)
            {
                //将当前玩家id添加到删除列表
                removeBilliardIds.Add(BaseModel.Instance.userId);
            }
        }
        //遍历其他玩家列表
        foreach (BilliardOtherPlayerControl tempPlayer in OtherPlayerControlDic.Values)
        {
            // The flag is reset for each player, so one match does not carry over to the next
            // player.
            isContainer = false;
            //遍历档板列表
            foreach (OldMapData tempOMD in billiardDic.Values)
            {
                if(tempPlayer.CurBilliard.CurMapData.userId == tempOMD.userId)
                {
                    isContainer = true;
                    break;
                }
            }

            if (!isContainer)
            {
                // RemoveBilliard checks BilliardDic keys before OtherPlayerControlDic, so this
                // userId is tried against ball ids first.
                removeBilliardIds.Add(tempPlayer.CurBilliard.CurMapData.userId);
            }


        }
        //遍历档板列表
        foreach(Billiard tempBilliard in BilliardDic.Values)
        {
            isContainer = false;
            //遍历档板列表
            foreach (OldMapData tempOMD in billiardDic.Values)
            {
                // Unowned balls are matched by map id, unlike player balls, which are matched by
                // userId.
                if (tempBilliard.CurMapData.id == tempOMD.id)
                {
                    isContainer = true;
                    break;
                }
            }

            if (!isContainer)
            {
                // The parsed id is turned back into a string in RemoveBilliard, so "12" removes
                // BilliardDic["12"].
                removeBilliardIds.Add(long.Parse(tempBilliard.CurMapData.id));
            }
        }
        //遍历删除列表
        for (int i = 0; i < removeBilliardIds.Count; i++)
        {
            // The removals happen only after every enumeration above has finished.
            RemoveBilliard(removeBilliardIds[i]);
        }
        //清空删除列表
        removeBilliardIds.Clear();
    }

    //删除对应用户id 棋子
    public void RemoveBilliard(long userId)
    {
        //key
        string key = userId.ToString();
        //如果档板链表包含对应用户id
        if (BilliardDic.ContainsKey(key))
        {
            //删除对应的台球游戏对象
            BilliardDic[key].DeleteBilliard();
            //将对应的健和值从台球档板列表中移除
            BilliardDic.Remove(key);
        }
        //否则如果其他玩家台球控制对象链表中存在对应id
        else if (OtherPlayerControlDic.ContainsKey(key))
        {
            //设置显示内容
            string str = OtherPlayerControlDic[key].CurBilliard.CurMapData.nickName + "阵亡,下一轮后复活";
            //设置弹出提示板
            MessageBoxExtension.ShowTip(str, 30, 1.5f);
            // A removed other player loses its control entirely, and Init creates a fresh one when
            // that userId reappears in the data.
            Debug.Log(str);
            //删除对应的台球游戏对象
            OtherPlayerControlDic[key].CurBilliard.DeleteBilliard();
            //将对应的键和值从其他玩家台球控制对象链表列表中移除
            OtherPlayerControlDic.Remove(key);
        }
        //否则如果是自己
        else if (userId == BaseModel.Instance.userId && SelfPlayerControl != null)
        {
            //设置显示内容
            string str = SelfPlayerControl.CurBilliard.CurMapData.nickName + "阵亡,下一轮后复活";
            //设置提示板
            MessageBoxExtension.ShowTip(str, 30, 1.5f);
            // After this, SelfPlayerControl is null, which makes SendRoundEndMessage and
            // CheckAllBilliardIsStop skip the local ball until Init recreates it.
            Debug.Log(str);
            //删除台球游戏对象
            SelfPlayerControl.CurBilliard.DeleteBilliard();
            //设置自己的游戏对象控制器为空
            SelfPlayerControl = null;
        }
    }
    #region unity event
    // Update is called once per frame
    void Update()
    {
        //当前人不为观察者时
        if (!UIAdapter.GetUI<UI_CommonPlayingPanel>().mData.IsObservers)
        {
            //检查所有台球是否静止
            CheckAllBilliardIsStop();
        }
    }

    #endregion

    /// <summary>
    /// Leaves the match and loads the Game scene with an empty completion callback.
    /// </summary>
    public void DeleteBilliardMapManger()
    {
        if (Arrows != null)
        {
            Destroy(Arrows.gameObject);
        }
        // Destroy is deferred until the end of the frame, so the scene load below is requested
        // before OnDestroy runs.
        Destroy(gameObject);
        MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Game, () =>
        {
        });
    }

    //检查所有台球是否静止
    void CheckAllBilliardIsStop()
    {
        //判断玩家游戏对象
        if (SelfPlayerControl != null)
        {
            //判断玩家档板
            if (SelfPlayerControl.CurBilliard != null)
            {
                //台球运动中
                if (SelfPlayerControl.CurBilliard.IsMoveing())
                    //返回
                    return;
            }
        }
        //遍历其他玩家列表
        foreach (var tempPlayer in OtherPlayerControlDic.Values)
        {
            //只要一个在移动
            if (tempPlayer.CurBilliard.IsMoveing())
                //返回
                return;
        }

        //遍历台球档板列表
        foreach (Billiard tempBilliard in BilliardDic.Values)
        {
            //台球档板运动中
            if (tempBilliard.IsMoveing())
                //返回
                return;
        }

        //判断是否射击
        if (IsShoot)
        {
            //发送回合结束消息
            SendRoundEndMessage(BilliardModel.Instance.GetRound());
            //设置为未射击
            IsShoot = false;
        }
    }

    //回合结束监听器
    void RoundEnd(EventMessage msg)
    {
        //是否射击
        if (!IsShoot)
        {
            //发送回合结束消息
            SendRoundEndMessage(BilliardModel.Instance.GetRound());
        }
        
    }

    //发送回合结束消息
    void SendRoundEndMessage(int round)
    {
        //显示或隐藏准星
        ShowOrHiddenGunsight(false);
        //回合结果申请体
        DissBallResultReq ddrr = new DissBallResultReq();
        //执行回合
        ddrr.round = round;
        //声明变量
        List<OldMapData> tempMapData = new List<OldMapData>();
        //如果自己玩家台球控制对象不为空
        if (SelfPlayerControl != null)
        {
            //添加当前玩家档板信息
            tempMapData.Add(SelfPlayerControl.CurBilliard.CurMapData);
        }

        //遍历其他玩家台球控制对象字典
        foreach (BilliardOtherPlayerControl tempSelfPlayer in OtherPlayerControlDic.Values)
        {
            //添加当前玩家档板信息
            tempMapData.Add(tempSelfPlayer.CurBilliard.CurMapData);
        }
        //遍历台球档板列表
        foreach (Billiard tempBilliard in BilliardDic.Values)
        {
            //添加档板信息
            tempMapData.Add(tempBilliard.CurMapData);
        }

        //服务器下发消息接口
        BilliardModel.Instance.OnReceiveRoomInfo<OldMapData>(tempMapData);

        //射击后的服务器返回数据
        ddrr.map = tempMapData;
        //发送回合结束消息
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("DISS_BALL_RESULT", JsonMapper.ToJson(ddrr)));
    }

    //改变射击状态
    public void ChangeShootState()
    {
        //设置为射击开始
        IsShoot = true;
        
    }

    //等待改变射击状态
   IEnumerator WaitChangeShootState()
    {
        //等待
        yield return null;
        //设置为射击开始
        IsShoot = true;
    }

    //游戏是否开始
    public bool GameIsStart()
    {
        // This is false until the first non-empty Init, and false again after Reset.
        return IsStart;
    }

    //DestroyBilliardGame：销毁台球游戏方法
    public void DestroyBilliardGame()
    { 
            // This resets the camera tagged MainCamera to perspective with a 60° field of view at
            // the origin. SetCameraInfo instead found its camera by the name "Billiard Main
            // Camera".
            Camera tempCamera = Camera.main;

            if (tempCamera)
            {
                tempCamera.orthographic = false;
                tempCamera.fieldOfView = 60;
                tempCamera.transform.position = Vector3.zero;
                tempCamera.transform.rotation = Quaternion.Euler(0, 0, 0);
                tempCamera.transform.localScale = Vector3.one;
            }

    }
    //显示或隐藏准星
    public void ShowOrHiddenGunsight(bool isShow)
    {
        // Calls made before the first non-empty Init, or after the root is destroyed, do nothing.
        if (Gunsight)
        {
            Gunsight.SetActive(isShow);
        }
    }

    //重置对象内容
    public void Reset()
    {
        //自己玩家控制器置空
        SelfPlayerControl = null;
        //遍历其他控制器列表
        foreach(BilliardPlayerBaseControl bilComponent in OtherPlayerControlDic.Values)
        {
            // The local control is only dropped from the reference, not deleted. Its object goes
            // when CreateBilliardTable destroys BilliardRoot, which GameOver calls right after.
            // The bool test skips controls Unity has already destroyed.
            if (bilComponent)
            {
                bilComponent.CurBilliard.DeleteBilliard();
            }
        }
        //遍历台球档板列表
        foreach (Billiard tempBilliard in BilliardDic.Values)
        {
            if (tempBilliard)
            {
                tempBilliard.DeleteBilliard();
            }
        }

        //清空链表
        OtherPlayerControlDic.Clear();
        // Both dictionaries must be empty before the next Init, or stale entries would be matched
        // against new map data.
        BilliardDic.Clear();
      
        // The Gunsight is not cleared here, so IsStart becomes true again only when Init recreates
        // a Gunsight after the root has been destroyed.
        IsStart = false;
    }

    //创建台球游戏对象
    public static void CreateBilliardGame(RoomInfoRes tempRIR)
    {
        // The panel is opened before the scene loads, because Awake's camera setup and Start's
        // callback hook both read it.
        var temUI = UIAdapter.JumpToPage("UI_CommonPlayingPanel", true) as UI_CommonPlayingPanel;
        temUI.UpdatePlayersAndObservers(BilliardModel.Instance.GetAllPlayer(),BilliardModel.Instance.GetAllObservers());
        temUI.SetGameStatus(tempRIR);
        MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Billiard, () =>
        {
            // An existing "BilliardGame" object in the loaded scene is reused rather than
            // duplicated.
            GameObject tempGO = GameObject.Find("BilliardGame");
            //当前场景中是否存在台球游戏对象
            if (!tempGO)
            {//否：实例化新的台球游戏对象
                tempGO = new GameObject("BilliardGame");
            }


            BilliardMapManager tempBilliardMapManager = tempGO.GetComponent<BilliardMapManager>();
            if (!tempBilliardMapManager)
            {//否：实例化新的台球游戏地图控制器
                // AddComponent on an active object runs Awake at once, so the table and the
                // listeners exist before Init below.
                tempBilliardMapManager = tempGO.AddComponent<BilliardMapManager>();
            }

            //初始化地图控制器，并根据玩家列表初始化地图信息
            tempBilliardMapManager.Init(BilliardModel.Instance.GetAllBilliard());
            //如果游戏状态不等于1 并且当前操作人Id>0 
            if (tempRIR.status != 1 && tempRIR.currentUserId > 0)
            {//设置本次操作人
                // A running game resumes an active turn. remainOperateTime is in milliseconds and
                // is divided as an integer, so 4500 becomes a 4-second countdown.
                Instance.SetShotPlayer(tempRIR.currentUserId, tempRIR.remainOperateTime / 1000);
            }
        });
    }
}

//普通台球控制器类
public class BilliardOtherPlayerControl: BilliardPlayerBaseControl
{
    /// <summary>
    /// Names the object after the ball's nickname, so CurBilliard must already be set when
    /// ChildStart runs.
    /// </summary>
    protected override void ChildStart()
    {
        base.ChildStart();
        //设置名字
        this.name = "Other_" + CurBilliard.CurMapData.nickName;
    }

    //设置目标方向
    public void SetTargetDir(Vector3 dir)
    {
        // Points the shared Gunsight's lengthening control at this player's ball, so the aim
        // display follows whoever last sent a direction. The Gunsight must already have been
        // created by Init.
        BilliardMapManager.Instance.Gunsight.GetComponent<BilliardLengthenControl>().CurShootTran = transform;
        //设置当前方向
        this.CurDir = dir;
        //设置准星方向
        SetGunsightDir();
    }
    //射击: dir 方向，power 范围（0,1）
    public void Shoot(Vector3 dir, float power)
    {
        //设置方向
        this.CurDir = dir;
        //如果力量大于1
        if (power > 1)
            //重置力量
            power = 1;
        //当前力量=6000*约束后力量
        CurForce = 6000f * power;
        //射击
        Shoot();
        
    }
}
