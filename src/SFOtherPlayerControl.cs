/*
 * Drives a remote player's avatar from synced state. The public OtherPlayer methods take a
 * position, body rotation and model rotation, store a ground-snapped target and end rotations
 * through SetPlayerPosAndRotate, and set IsReady, IsCheckStopMove and CurAction. Each Update walks
 * the transform toward EndPos at walk or run speed, keeps its height on the ground by raycasts,
 * and turns the model along the path travelled. On arrival it plays the stop animation and snaps
 * the stored rotations, but only after a stop-type call. A teammate HUD indicator is built once in
 * InitConfig and switched on per frame by CheckCamp.
 */
using DG.Tweening;
using UnityEngine;
using SickscoreGames.HUDNavigationSystem;
using XLua;
using UnityEngine.UI;
/// <summary>
/// 其他玩家单位
/// </summary>
[Hotfix]
public class SFOtherPlayerControl : SFBaseControl
{
    /// <summary>
    /// Built by InitHud when unset; CheckCamp sets enabled each frame, so the value written
    /// elsewhere lasts until the next Update.
    /// </summary>
    [HideInInspector] public HUDNavigationElement HUD;

    //自身单位高度偏移值
    private float Offset;

    //是否是预备状态下的移动
    private bool IsReady;

    //上一帧坐标，用于同步时给模型设置朝向
    private Vector3 OldPos;

    //当前动画
    ActionType CurAction;

    //预备状态下的其他选手位置信息同步
    private Vector3 EndTranRot;

    /// <summary>
    /// Model rotation snapped on arrival, paired with EndTranRot for the body.
    /// </summary>
    private Vector3 EndModelRot;
    /// <summary>
    /// CheckCamp shows the indicator only while both this flag and SFManager.Instance.IsShowHud are
    /// true.
    /// </summary>
    private bool IsShowHud = true;

    protected override void Awake()
    {
        base.Awake();
        // Registered here and removed in OnDestroy, so a destroyed player no longer receives the
        // event.
        MsgMgr.AddListener(GameEventID.SnowballFightIsShowHUD, IsShowHUD);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MsgMgr.RemoveListener(GameEventID.SnowballFightIsShowHUD, IsShowHUD);
    }

    void IsShowHUD(EventMessage msg)
    {
        // Params[0] must hold a bool, or the cast throws.
        bool isShowHUD = (bool)msg.Params[0];
        IsShowHud = isShowHUD;
        if (HUD)
        {
            // HUD goes off for either value; while the new flag is true, CheckCamp may turn it
            // back on in the next Update.
            HUD.enabled = false;
        }
    }

    protected override void InitConfig()
    {
        base.InitConfig();
        InitHud();
    }

    /// <summary>
    /// 创建HUD
    /// </summary>
    private void InitHud()
    {
        // Creation is skipped when HUD already exists, so repeated InitConfig calls add no second
        // HUD child.
        if (!HUD)
        {
            var hudObj = new GameObject("HUD");
            // worldPositionStays is false, so the HUD keeps a local offset of one unit above the
            // player and moves with it.
            hudObj.transform.SetParent(transform, false);
            hudObj.transform.LocalPosition(new Vector3(0, 1f, 0));
            HUD = hudObj.AddComponent<HUDNavigationElement>();
            // The nickname is written into the loaded prefab before it is assigned, so indicators
            // made from it start with the right label.
            var indicatorPrefab =
                (ResLoader.Load("Prefab/Game/SnowballFight/AB/SnowBattleIndicatorPrefabItem", false) as GameObject).GetComponent<HNSIndicatorPrefab>();
            indicatorPrefab.CustomTransforms[0].transform.GetComponent<Text>().text = PlayerData.nickName;
            HUD.Prefabs.IndicatorPrefab = indicatorPrefab;
            HUD.useIndicatorDistanceText = true;
            HUD.showOffscreenIndicatorDistance = true;
            HUD.useCanvesGroup = false;
            HUD.offsetOnscreenRect = new Vector3(0, 1f, 0);
            // Starts hidden; CheckCamp decides visibility by role.
            HUD.enabled = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        // While paused, movement, arrival handling and the final height correction are all skipped
        // for the frame.
        if (IsPauseChangeY)
        {
            return;
        }

        //设置玩家阵营/名称
        CheckCamp();

        //获取当前坐标，用于模型朝向
        OldPos = transform.position;

        // With events locked, movement stops but SetOtherPlayerHeight below still keeps the player
        // on the ground.
        if (!IsLockEvent)
        {
            //获取移动目标点的高度，根据地面高度矫正玩家高度
            EndPos.y = GetPosationHeight(EndPos);

            //场景中角色的位置和服务器进行矫正并赋值动作状态
            if (Vector3.Distance(transform.position, EndPos) <= 0.01f)
            {
                // Stop-type sync calls set this flag and OtherPlayerMove clears it, so reaching
                // EndPos during a move plays no stop animation.
                if (IsCheckStopMove)
                {
                    // IsReady picks between the ready and normal stop animation.
                    JoystickMoveEnd(IsReady);

                    //预备状态下，角色可能会朝向不同的方向
                    transform.eulerAngles = EndTranRot;
                    Model.eulerAngles = EndModelRot;
                }
            }
            else
            {
                //场景中角色的动作应该和获取到的动作一致；若播放其他动作后收到移动请求，动作应该被矫正
                JoystickMoveStart(IsReady, CurAction);

                //计算当前目标点坐标及高度，并矫正自身
                var tempPos = Vector3.MoveTowards(transform.position, EndPos,
                    IsReady ? Time.deltaTime * PlayerWalkMoveSpeed : Time.deltaTime * PlayerMoveSpeed);
                // Example: deltaTime 0.02 and PlayerMoveSpeed 5 give at most 0.1 units per frame;
                // MoveTowards never overshoots, so the last step lands on EndPos, and y is then
                // taken from the ground under the new x and z.
                tempPos.y = GetPosationHeight(tempPos);
                transform.Position(tempPos);

                //获取当前移动方向，赋值给模型
                var dir = Model.position - OldPos;
                // Vertical change is dropped so slopes turn the model only around the vertical
                // axis.
                dir.y = 0;
                dir = dir.normalized;
                Model.LookAt(Model.position + dir);
            }
        }

        //其他玩家根据自身位置和地面高度，矫正自身高度
        SetOtherPlayerHeight();
    }

    /// <summary>
    /// 其他玩家矫正自身高度
    /// </summary>
    private void SetOtherPlayerHeight()
    {
        // Runs after movement so even an idle or locked player follows changes in ground height
        // under it.
        var otherPlayerHeight = transform.position;
        otherPlayerHeight.y = GetPosationHeight(otherPlayerHeight);
        transform.position = otherPlayerHeight;
    }

    /// <summary>
    /// 获取目标点高度
    /// </summary>
    private float GetPosationHeight(Vector3 targetPos)
    {
        // A short ray from one unit above the point down 20 units finds nearby ground. If it
        // misses, a second ray from 1000 units above down 10000 units is tried. Example: point y
        // 5, ground at 4, so the first ray hits and returns Offset + 4.
        RaycastHit hit;
        //从目标点的上方发射一条射线，判断为射线命中地面
        if (Physics.Raycast(targetPos + Vector3.up, Vector3.down, out hit, 20, LayerMask.GetMask(GroundLayer)))
        {
            var newPos = Offset + hit.point.y;
            return newPos;
        }

        //从指定高度发射射线，二次判断地面及高度
        if (Physics.Raycast(targetPos + new Vector3(0, 1000, 0), Vector3.down, out hit, 10000,
            LayerMask.GetMask(GroundLayer)))
        {
            var newPos = Offset + hit.point.y;
            return newPos;
        }
        
        // When both rays miss, the height is 0, and Offset is not added.
        return 0;
    }

    #region 本地玩家行为动作

    /// <summary>
    /// 同步冰封动作
    /// </summary>
    protected override void IceboundStart()
    {
        // After the base action, the current PlayerData.extends position and rotation lists are
        // turned into vectors and fed through the same sync path as network updates.
        base.IceboundStart();
        OtherPlayerStartIcebound(Util.ListToVector3(PlayerData.extends.position),
            Util.ListToVector3(PlayerData.extends.rotation), Util.ListToVector3(PlayerData.extends.modelRotation));
    }

    protected override void HelpUnfreezeStart()
    {
        base.HelpUnfreezeStart();
        OtherPlayerHelpUnfreeze(Util.ListToVector3(PlayerData.extends.position),
            Util.ListToVector3(PlayerData.extends.rotation), Util.ListToVector3(PlayerData.extends.modelRotation));
    }

    /// <summary>
    /// 预备时同步动作
    /// </summary>
    protected override void ReadyIdel()
    {
        base.ReadyIdel();
        // ReadyIdle is passed, so ReadyAttack plays only if the current animation is not already
        // ReadyIdle.
        OtherPlayerReadyAttack(Util.ListToVector3(PlayerData.extends.position),
            Util.ListToVector3(PlayerData.extends.rotation), Util.ListToVector3(PlayerData.extends.modelRotation), ActionType.ReadyIdle);
    }

    /// <summary>
    /// 同步玩家移动
    /// </summary>
    protected override void MoveStart(ActionType action)
    {
        base.MoveStart(action);
        OtherPlayerMove(Util.ListToVector3(PlayerData.extends.position),
            Util.ListToVector3(PlayerData.extends.rotation), Util.ListToVector3(PlayerData.extends.modelRotation),
            Util.ListToVector3(PlayerData.extends.moveDirection), action);
    }

    /// <summary>
    /// 为其他玩家赋值坐标/朝向
    /// </summary>
    /// <param name="pos">坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    protected void SetPlayerPosAndRotate(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        // Only x and z are taken from the synced position; y comes from the ground under it.
        EndPos = new Vector3(pos.x, GetPosationHeight(pos), pos.z);
        // Rotations tween over 0.1 seconds here, and the stored end values are snapped on arrival
        // in Update.
        transform.DORotate(parentRot, 0.1f, RotateMode.Fast);
        if (Model)
        {
            Model.DORotate(modelRot, 0.1f, RotateMode.Fast);
        }

        EndTranRot = parentRot;
        EndModelRot = modelRot;
    }

    #endregion

    #region 同步状态

    public void CheckCamp()
    {
        // Runs every frame from Update and needs a local player in SFManager before it can compare
        // roles.
        if (SFManager.Instance.Self && IsShowHud && SFManager.Instance.IsShowHud)
        {
            // The indicator shows only for players whose role equals the local player's role.
            HUD.enabled = SFManager.Instance.Self.PlayerData.extends.role == PlayerData.extends.role ? true : false;
            // Indicator may still be null right after enabling, so styling waits for it and is
            // reapplied every frame while shown.
            if (HUD && HUD.enabled && HUD.Indicator)
            {
                // {0} stays in the format string as the slot for the distance value.
                HUD.indicatorOnscreenDistanceTextFormat = PlayerData.nickName + " {0}m";
                HUD.indicatorOffscreenDistanceTextFormat = PlayerData.nickName + " {0}m";
                HUD.Indicator.CustomTransforms[0].transform.GetComponent<Text>().text = PlayerData.nickName;
                HUD.Prefabs.IndicatorPrefab.CustomTransforms[0].transform.GetComponent<Text>().text = PlayerData.nickName;
                HUD.Indicator.OnscreenIcon.color = "16c4af".HexToColor();
                HUD.Indicator.OffscreenIcon.color = "16c4af".HexToColor();
                HUD.Indicator.OffscreenDistanceText.color = "16c4af".HexToColor();
                HUD.Indicator.OffscreenDistanceText.GetComponent<Outline>().effectColor = "0b9682".HexToColor();
                HUD.Indicator.CustomTransforms[0].transform.GetComponent<Text>().color = "FFFFFF".HexToColor();
            }
        }
    }

    /// <summary>
    /// 玩家移动
    /// </summary>
    /// <param name="pos">玩家下一秒坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    public void OtherPlayerMove(Vector3 pos, Vector3 parentRot, Vector3 modelRot, Vector3 moveDic, ActionType action)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        //赋值动作状态，分别是普通跑步、预备跑步
        if (action == ActionType.Run && CurAniName != ActionType.Run)
        {
            // The run animation restarts only on a change, and IsReady false makes Update use
            // PlayerMoveSpeed.
            JoystickMoveStart(false, ActionType.Run);
            IsReady = false;
        }
        else if (action == ActionType.ReadyUp || action == ActionType.ReadyDown || action == ActionType.ReadyLeft ||
                 action == ActionType.ReadyRight)
        {
            // IsReady is set only when the animation changes; if the current animation already
            // matches, IsReady keeps its old value.
            if (CurAniName != action)
            {
                IsReady = true;
                JoystickMoveStart(IsReady, action);
            }
        }

        // Update passes CurAction to JoystickMoveStart each frame while moving, so the animation
        // is corrected if another action played in between.
        CurAction = action;
        IsMove = true;
        // Clearing the flag keeps Update from playing a stop animation on arrival until a
        // stop-type call sets it again.
        IsCheckStopMove = false;
    }

    /// <summary>
    /// 停止动作
    /// </summary>
    /// <param name="pos">坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    /// <param name="action">动作类型</param>
    public void OtherPlayerStopMove(Vector3 pos, Vector3 parentRot, Vector3 modelRot, ActionType action)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        //相应的动作状态
        if (action == ActionType.Idle && CurAniName != ActionType.Idle)
        {
            // The stop animation itself is played by Update via JoystickMoveEnd once the player
            // reaches EndPos.
            IsReady = false;
        }
        else if (action == ActionType.ReadyIdle && CurAniName != ActionType.ReadyIdle)
        {
            IsReady = true;
        }

        IsCheckStopMove = true;
    }

    /// <summary>
    /// 预备动作
    /// </summary>
    /// <param name="pos">坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    /// <param name="action">动作类型</param>
    public void OtherPlayerReadyAttack(Vector3 pos, Vector3 parentRot, Vector3 modelRot, ActionType action)
    {
        // ReadyAttack plays only on a change to ReadyIdle, but IsReady is set in every case.
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        if (action == ActionType.ReadyIdle && CurAniName != ActionType.ReadyIdle)
        {
            ReadyAttack();
        }

        IsReady = true;
        IsCheckStopMove = true;
    }

    /// <summary>
    /// 攻击动作
    /// </summary>
    /// <param name="pos">坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    public void OtherPlayerAttack(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        // Attack clears IsReady, so the later stop on arrival uses the normal stop animation.
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        Attack();
        IsReady = false;
        IsCheckStopMove = true;
    }

    /// <summary>
    /// 冰封动作
    /// </summary>
    /// <param name="pos">坐标</param>
    /// <param name="parentRot">自身朝向</param>
    /// <param name="modelRot">模型朝向</param>
    public void OtherPlayerStartIcebound(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        Icebound();
        IsReady = false;
        IsCheckStopMove = true;
    }

    /// <summary>
    /// 解冰动作
    /// </summary>
    public void OtherPlayerStartUnfreeze()
    {
        // No position is given, so the player keeps moving toward the last stored EndPos.
        Unfreeze();
        IsReady = false;
        IsCheckStopMove = true;
    }

    /// <summary>
    /// 解救冰人
    /// </summary>
    public void OtherPlayerHelpUnfreeze(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        HelpUnfreeze();
        IsReady = false;
        IsCheckStopMove = true;
    }

    /// <summary>
    /// 雪球发射
    /// </summary>
    public void CreateSnowBall(string snowballId, Vector3 pos, Vector3 rot, Vector3 shootDir)
    {
        // The snowball id and vectors are passed unchanged to Shoot.
        Shoot(snowballId, pos, rot, shootDir);
    }

    #endregion
}
