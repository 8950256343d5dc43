/*
 * Drives the local snowball-fight player: it sets up a virtual joystick that moves the player, a
 * full-screen touch pad that turns the player and slides the camera up and down, and HUD
 * indicators, then turns input and game events into SF_PLAYER_ACTION_CHANGE_REQUEST and
 * SF_CREATE_SNOWBALL_REQUEST messages sent through NetMain. InitControlConfig must run first,
 * because it loads config entry 1, parents the camera to the player and prepares the aim line that
 * later handlers use. The flags IsReadyShoot, IsLockEvent, IsAutoSendPosMessage and IsReturnReady
 * decide which handlers act. While the stick is held, FixedUpdate resends the heading every
 * SendMessageTimer seconds, and JoystickMove sends at once whenever the heading changes. The
 * freeze, unfreeze, attack and reset paths each disable or restore the joystick and touch pad.
 */
using System;
using System.Collections.Generic;
using LitJson;
using SickscoreGames.HUDNavigationSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Local-player subclass of SFBaseControl. Members used here but not declared here, such as
/// PlayerData, Model, CurAni, IsLockEvent, IsIcebound, IsMove and PlayerMoveSpeed, are inherited.
/// </summary>
public class SFPlayerControl : SFBaseControl
{
    /*摄像头左右旋转速度*/
    private float CameraLeftAndRightSpeed = 30f;
    /*摄像头上下移动速度*/
    private float CameraUpAndDownSpeed = 4f;
    /*摄像头最下方位置*/
    private float CameraMoveDownPosition = 1f;
    /*摄像头最上方位置*/
    private float CameraMoveUpPosition = 3f;
    /*忽略摇杆数值*/
    private float IgnoreValue = 0.1f;
    /*解冻球半径范围*/
    private float UnfreezeRadius = 10f;
    /*发射角度最小角度*/
    private float ShootMinAngle = -40f;
    /*发射角度最大角度*/
    private float ShootMaxAngle = 89f;
    /*角色是否随着视角左右旋转*/
    private bool IsRotPlayer = true;

    /*发送方向消息间隔*/
    private float SendMessageTimer = 0.2f;
    /*发送转向消息间隔*/
    private float SendTrunTimer = 0.2f;
    /*发送转向消息计时*/
    private float SendTrunTime = 0.2f;

    /// <summary>
    /// Found by name through ETCInput in InitJoystick. StartUnfreeze, AttackFinish, Shoot,
    /// SnowballFightAttack and SnowballFightChangeReadyShootState use it without a null check, so
    /// they expect InitJoystick to have found it.
    /// </summary>
    public ETCJoystick Joystick;
    public ETCTouchPad TouchPad;
    public ETCButton ExitBtn;
    /*摄像头*/
    private Camera MainC;
    /*当前方向*/
    private Vector3 CurDic;
    /*当前方向*/
    private Vector2 CurJoysDic;
    /*摄像头LookAt对象*/
    private Transform LookAtTarget;
    /*摄像头初始位置*/
    private Vector3 CameraStartPos;
    /*发射位置的旋转角度*/
    private Vector3 ShootRot;
    /*发射位置的位置*/
    private Vector3 ShootPos;
    /*发射位置方向*/
    private Vector3 ShootDir;
    /*自动发送位置信息*/
    private bool IsAutoSendPosMessage;
    /*是否预备射击*/
    private bool IsReadyShoot;
    /*是否收到预备射击时在编辑状态*/
    private bool IsReturnReady;
    /// <summary>
    /// Seconds counted in FixedUpdate since the last periodic heading message. It is reset to 0
    /// when the stick starts or ends, on freezing, and after each send.
    /// </summary>
    private float SendMessageTime;
    /*瞄准线相关流程*/
    private SFLineLogic PathLine;
    /*临时记录预备状态下的移动方向*/
    private ActionType CurReadyMoveDir;

    /// <summary>
    /// Subscribes four game-event handlers. OnDestroy removes the same four, so any listener added
    /// here needs a matching removal there.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MsgMgr.AddListener(GameEventID.IsEnableEasyTouch, IsEnableEasyTouch);
        MsgMgr.AddListener(GameEventID.Attack, SnowballFightAttack);
        MsgMgr.AddListener(GameEventID.SnowballFightHelpUnfreeze, SnowballFightHelpUnfreeze);
        MsgMgr.AddListener(GameEventID.SnowballFightChangeReadyShootState, SnowballFightChangeReadyShootState);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        MsgMgr.RemoveListener(GameEventID.IsEnableEasyTouch, IsEnableEasyTouch);
        MsgMgr.RemoveListener(GameEventID.Attack, SnowballFightAttack);
        MsgMgr.RemoveListener(GameEventID.SnowballFightHelpUnfreeze, SnowballFightHelpUnfreeze);
        MsgMgr.RemoveListener(GameEventID.SnowballFightChangeReadyShootState, SnowballFightChangeReadyShootState);
    }

    protected override void InitConfig()
    {
        base.InitConfig();

    }

    /// <summary>
    /// Replaces the field defaults with entry key 1 of SnowballFightDataDic, so a missing key
    /// throws before any input is set up. Order matters: the camera is found and placed before
    /// InitTouchPad stores MainC.transform and CameraStartPos in the touch pad's Y axis, and before
    /// InitHUD hands MainC to the HUD.
    /// </summary>
    public void InitControlConfig()
    {
        SnowballFightConfig dataMode = GameCache.Instance.SnowballFightDataDic[1];
        /*配置读取各个移动速度*/
        CameraLeftAndRightSpeed = dataMode.CameraLeftAndRightSpeed;
        CameraUpAndDownSpeed = dataMode.CameraUpAndDownSpeed;
        CameraMoveDownPosition = dataMode.CameraMoveDownPosition;
        CameraMoveUpPosition = dataMode.CameraMoveUpPosition;
        ShootMinAngle = dataMode.ShootMinAngle;
        ShootMaxAngle = dataMode.ShootMaxAngle;
        UnfreezeRadius = dataMode.UnfreezeRadius;
        CameraStartPos = dataMode.CameraStartPos.StrToVector3();

        if (!MainC)
        {
            // The camera is looked up by its scene name. The same lazy lookup recurs in
            // ChangeCameraRotY, OnTouchPadMove and ChangeShootAngle.
            MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
        }

        /*调整摄像头到指定位置*/
        MainC.transform.SetParent(transform);
        // The camera is now a child of the player, so this position is relative to the player and
        // the camera turns with it when the touch pad yaws the player.
        MainC.LocalPosition(CameraStartPos);
        MainC.LocalRotation(Quaternion.Euler(dataMode.CameraStartRotate.StrToVector3()));
        MainC.farClipPlane = dataMode.CameraViewingDistance;

        /*标线相关流程数值设置*/
        PathLine = GetShootPoint().GetComponent<SFLineLogic>();
        // Reuses an SFLineLogic already on the shoot point or adds one. The line stays hidden
        // until ready-shoot shows it.
        if (!PathLine)
        {
            PathLine = GetShootPoint().gameObject.AddComponent<SFLineLogic>();
        }
        PathLine.IsShowLine(false);

        InitTouchPad();
        InitJoystick();
        InitHUD();
        // A player who is already frozen when configured goes straight into the frozen input
        // state.
        if (IsIcebound)
        {
            Icebound();
        }
    }

    private void InitTouchPad()
    {
        /*摄像头控制相关*/
        TouchPad = ETCInput.GetControlTouchPad("TouchPad");

        // All setup is skipped if no touch pad named TouchPad exists.
        if (TouchPad)
        {
            TouchPad.activated = true;
            TouchPad.visible = false;
            TouchPad.enableKeySimulation = true;
            TouchPad.isDPI = true;
            TouchPad.isSwipeIn = true;
            TouchPad.isSwipeOut = true;

            // Horizontal drag rotates the player's own transform about Y. Vertical drag, inverted,
            // moves the camera along its local Y.
            TouchPad.axisX.enable = true;
            TouchPad.axisY.enable = true;
            TouchPad.axisX.invertedAxis = false;
            TouchPad.axisY.invertedAxis = true;
            TouchPad.axisX.speed = CameraLeftAndRightSpeed;
            TouchPad.axisY.speed = CameraUpAndDownSpeed;
            TouchPad.axisX.directTransform = transform;
            TouchPad.axisY.directTransform = MainC.transform;
            TouchPad.axisX.directAction = ETCAxis.DirectAction.Rotate;
            TouchPad.axisY.directAction = ETCAxis.DirectAction.TranslateLocal;
            TouchPad.axisX.axisInfluenced = ETCAxis.AxisInfluenced.Y;
            TouchPad.axisY.axisInfluenced = ETCAxis.AxisInfluenced.Y;
            TouchPad.axisX.isEnertia = false;
            TouchPad.axisY.isEnertia = false;
            TouchPad.axisY.isAstrictMaxAndMinValue = true;
            TouchPad.axisY.basePos = CameraStartPos;
            // The Y axis gets the same two heights that ChangeShootAngle maps onto the aim angle,
            // so camera height and shot pitch stay linked.
            TouchPad.axisY.maxValue = CameraMoveUpPosition;
            TouchPad.axisY.minValue = CameraMoveDownPosition;
            TouchPad.axisX.unityAxis = "Mouse X";
            TouchPad.axisY.unityAxis = "Mouse Y";
            // Sized to the whole screen with its pivot at the bottom-left corner, so a drag
            // anywhere turns the view. The joystick is allowed over it.
            TouchPad.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            TouchPad.Show();

            // These callbacks keep the camera aimed at the head, update the aim angle and send
            // turn messages.
            TouchPad.onMoveStart.AddListener(OnTouchPadStart);
            TouchPad.onMove.AddListener(OnTouchPadMove);
            TouchPad.onMoveEnd.AddListener(OnTouchPadEnd);
            TouchPad.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
        }
    }

    private void InitJoystick()
    {
        /*玩家位置路线设置，调整角色*/
        Joystick = ETCInput.GetControlJoystick("Joystick");

        if (Joystick)
        {
            Joystick.activated = true;
            Joystick.visible = true;
            // A dynamic stick on the left of the screen. Both axes translate the player in local
            // space, X along X and the stick's Y along Z.
            Joystick.joystickType = ETCJoystick.JoystickType.Dynamic;
            Joystick.allowJoystickOverTouchPad = true;
            Joystick.joystickArea = ETCJoystick.JoystickArea.Left;
            Joystick.radiusBase = ETCJoystick.RadiusBase.Width;
            Joystick.axisX.enable = true;
            Joystick.axisY.enable = true;
            Joystick.axisX.directTransform = transform;
            Joystick.axisY.directTransform = transform;
            Joystick.axisX.directAction = ETCAxis.DirectAction.TranslateLocal;
            Joystick.axisY.directAction = ETCAxis.DirectAction.TranslateLocal;
            Joystick.axisX.axisInfluenced = ETCAxis.AxisInfluenced.X;
            Joystick.axisY.axisInfluenced = ETCAxis.AxisInfluenced.Z;
            Joystick.axisX.gravity = -Physics.gravity.y;
            Joystick.axisY.gravity = -Physics.gravity.y;
            // Stick values below IgnoreValue are set as the dead value on both axes.
            Joystick.axisX.deadValue = IgnoreValue;
            Joystick.axisY.deadValue = IgnoreValue;
            // Ready-shoot lowers this to PlayerWalkMoveSpeed, and Shoot sets it back.
            Joystick.axisX.speed = PlayerMoveSpeed;
            Joystick.axisY.speed = PlayerMoveSpeed;
            Joystick.Show();
            // These bind to the parameterless start and end methods and the one-argument
            // JoystickMove defined here, not to the base versions that take arguments.
            Joystick.onMoveStart.AddListener(JoystickMoveStart);
            Joystick.onMoveEnd.AddListener(JoystickMoveEnd);
            Joystick.onMove.AddListener(JoystickMove);
        }
    }

    private void InitHUD()
    {
        /*目标引导设置*/
        HUDNavigationSystem mHUDNavigationSystem = gameObject.GetComponent<HUDNavigationSystem>();
        if (!mHUDNavigationSystem)
        {
            mHUDNavigationSystem = gameObject.AddComponent<HUDNavigationSystem>();
        }
        // Only on-screen indicators are enabled; radar, compass bar and minimap are off.
        mHUDNavigationSystem.useIndicators = true;
        mHUDNavigationSystem.useRadar = false;
        mHUDNavigationSystem.useCompassBar = false;
        mHUDNavigationSystem.useMinimap = false;
        mHUDNavigationSystem.PlayerCamera = MainC;
        mHUDNavigationSystem.PlayerController = transform;
        mHUDNavigationSystem.RotationReference = _RotationReference.Camera;
        mHUDNavigationSystem.UpdateMode = _UpdateMode.Update;
        mHUDNavigationSystem.indicatorHideDistance = 0f;
    }

    /// <summary>
    /// Fills the fields shared by every action-change message: action code, user id, the player's
    /// position and rotation, and the model's rotation, each as a list. Callers add moveDirection
    /// or targetUserId themselves.
    /// </summary>
    private void SetActionChangeBaseMsg(ref SFPlayerActionChangeReq msg, ActionType action)
    {
        msg.actionCode = (int)action;
        msg.userId = PlayerData.userId;
        msg.position = transform.position.Vector3ToList();
        msg.rotation = transform.eulerAngles.Vector3ToList();
        msg.modelRotation = Model.eulerAngles.Vector3ToList();
    }

    /// <summary>
    /// Runs the base start and sends the starting heading. CurDic is set from the sent list, so
    /// JoystickMove resends only after the heading changes.
    /// </summary>
    protected override void JoystickMoveStart(bool isReady, ActionType action)
    {
        base.JoystickMoveStart(isReady, action);

        SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
        SetActionChangeBaseMsg(ref sendMsg, action);
        sendMsg.moveDirection = IsRotPlayer ? Model.forward.Vector3ToList() : transform.forward.Vector3ToList();
        CurDic = sendMsg.moveDirection.ListToVector3();
        // Every request is wrapped the same way: message type, game id, a JSON room header built
        // by string concatenation, and the body serialized with LitJson.
        NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
    }

    /// <summary>
    /// Gate shared by the stick handlers: nothing starts while events are locked or the animator's
    /// Attack flag is set.
    /// </summary>
    private void JoystickMoveStart()
    {
        if (!IsLockEvent && !CurAni.GetBool("Attack"))
        {
            // Calls the base version directly, so the override above and its message are skipped.
            // GetMoveDir also sets CurReadyMoveDir as a side effect.
            base.JoystickMoveStart(IsReadyShoot, GetMoveDir(CurJoysDic));
            // Turns on periodic heading messages from a fresh timer.
            IsAutoSendPosMessage = true;
            SendMessageTime = 0f;
        }
    }

    /// <summary>
    /// Handles each stick update. If periodic sending is off, for example after AttackFinish or a
    /// freeze, the next stick move restarts movement through the gate first.
    /// </summary>
    private void JoystickMove(Vector2 dic)
    {
        if (!IsLockEvent && !CurAni.GetBool("Attack"))
        {
            if (!IsAutoSendPosMessage)
            {
                JoystickMoveStart();
            }
            CurJoysDic = dic;
            // Outside ready-shoot the action sent is always Run. GetMoveDir still runs, so
            // CurReadyMoveDir is current if ready-shoot begins mid-move.
            var action = GetMoveDir(CurJoysDic);

            /*移动操作*/
            JoystickMove(dic, IsReadyShoot, IsReadyShoot ? action : ActionType.Run);

            // Turns the model toward the stick direction in the player's frame: LookAt gives a
            // world yaw from (x, 0, y), then the player's yaw is added. Example: stick (1, 0)
            // gives yaw 90, and with the player at yaw 30 the model ends at 120.
            if (IsRotPlayer)
            {
                Model.LookAt(Model.position + new Vector3(dic.x, 0, dic.y));
                var dicEuler = Model.transform.eulerAngles;
                dicEuler.y = dicEuler.y + transform.eulerAngles.y;
                Model.eulerAngles = dicEuler;
            }

            //方向有变化时，发送协议
            if (CurDic != (IsRotPlayer ? Model.forward : transform.forward))
            {
                // Vector3 inequality uses Unity's small tolerance. CurDic is zeroed when the stick
                // ends, so the first move after a stop always sends.
                SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
                SetActionChangeBaseMsg(ref sendMsg, IsReadyShoot ? action : ActionType.Run);
                sendMsg.moveDirection = IsRotPlayer ? Model.forward.Vector3ToList() : transform.forward.Vector3ToList();
                CurDic = sendMsg.moveDirection.ListToVector3();
                NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
            }
        }
    }

    /// <summary>
    /// Maps the stick to one of four ready actions by the dominant component and stores it in
    /// CurReadyMoveDir. Ties go sideways: (0.5, 0.5) gives ReadyRight, (-0.5, 0.5) gives ReadyLeft,
    /// (0.3, -0.3) gives ReadyRight. A zero vector gives ReadyRight. Every branch assigns, so the
    /// Run default is never returned.
    /// </summary>
    private ActionType GetMoveDir(Vector2 dic)
    {
        ActionType action = ActionType.Run;

        if (dic.y >= 0f)
        {
            if (dic.x >= 0f)
            {
                if (dic.y > dic.x)
                {
                    CurReadyMoveDir = ActionType.ReadyUp;
                    action = ActionType.ReadyUp;
                }
                else
                {
                    CurReadyMoveDir = ActionType.ReadyRight;
                    action = ActionType.ReadyRight;
                }
            }
            else
            {
                var absAax = Mathf.Abs(dic.x);
                if (dic.y > absAax)
                {
                    CurReadyMoveDir = ActionType.ReadyUp;
                    action = ActionType.ReadyUp;
                }
                else
                {
                    CurReadyMoveDir = ActionType.ReadyLeft;
                    action = ActionType.ReadyLeft;
                }
            }
        }
        else
        {
            var absAay = Mathf.Abs(dic.y);
            if (dic.x >= 0f)
            {
                if (absAay > dic.x)
                {
                    CurReadyMoveDir = ActionType.ReadyDown;
                    action = ActionType.ReadyDown;
                }
                else
                {
                    CurReadyMoveDir = ActionType.ReadyRight;
                    action = ActionType.ReadyRight;
                }
            }
            else
            {
                var absAax = Mathf.Abs(dic.x);
                if (absAay > absAax)
                {
                    CurReadyMoveDir = ActionType.ReadyDown;
                    action = ActionType.ReadyDown;
                }
                else
                {
                    CurReadyMoveDir = ActionType.ReadyLeft;
                    action = ActionType.ReadyLeft;
                }
            }
        }

        return action;
    }

    /// <summary>
    /// CurDic is cleared even while events are locked, so the next move sends a fresh heading. The
    /// stop message sends Idle or ReadyIdle with the model's forward, whatever IsRotPlayer is.
    /// </summary>
    private void JoystickMoveEnd()
    {
        CurDic = Vector3.zero;

        if (!IsLockEvent)
        {
            base.JoystickMoveEnd(IsReadyShoot);
            //发送移动结束消息
            SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
            SetActionChangeBaseMsg(ref sendMsg, IsReadyShoot ? ActionType.ReadyIdle : ActionType.Idle);
            sendMsg.moveDirection = Model.forward.Vector3ToList();

            NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
        }

        // Periodic sending stops and the stored ready direction falls back to ReadyIdle.
        IsAutoSendPosMessage = false;
        SendMessageTime = 0f;
        CurReadyMoveDir = ActionType.ReadyIdle;
    }

    /// <summary>
    /// Zeroes the camera's local yaw and keeps the pitch and roll from LookAt, so the camera keeps
    /// facing along the player's forward.
    /// </summary>
    private void ChangeCameraRotY()
    {
        if (!MainC)
        {
            MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
        }
        var dicEuler = MainC.transform.localEulerAngles;
        dicEuler.y = 0f;
        MainC.transform.localEulerAngles = dicEuler;
    }

    protected override void IceboundStart()
    {
        // Starting a freeze and being frozen share the same handling.
        Icebound();
    }

    /// <summary>
    /// Frozen state: the stick's axes are disabled rather than hidden, the touch pad is hidden and
    /// ready-shoot is dropped.
    /// </summary>
    public override void Icebound()
    {
        base.Icebound();

        if (Joystick)
        {
            Joystick.axisX.enable = false;
            Joystick.axisY.enable = false;
        }

        if (TouchPad)
        {
            TouchPad.Hide();
        }

        // If ready-shoot was on, the next Attack event is consumed without firing, because
        // SnowballFightAttack checks IsReturnReady first.
        if (IsReadyShoot)
        {
            IsReturnReady = true;
        }

        IsReadyShoot = false;

        if (PathLine)
        {
            PathLine.IsShowLine(false);
        }

        IsAutoSendPosMessage = false;
        SendMessageTime = 0f;

        // The camera frost effect is created lazily. The second check plays Start only if an
        // effect now exists.
        if (!SFManager.Instance.FrozenEffectToCamera)
        {
            SFManager.Instance.CreateCameraEffect();
        }
        if (SFManager.Instance.FrozenEffectToCamera)
        {
            SFManager.Instance.FrozenEffectToCamera.Show();
            SFManager.Instance.FrozenEffectToCamera.GetComponent<Animator>().SetTrigger("Start");
        }
        CurReadyMoveDir = ActionType.ReadyIdle;
    }

    /// <summary>
    /// Reverses Icebound: it restores the stick and touch pad, turns stick rotation back on and
    /// plays the effect's End trigger. IsReturnReady is left as Icebound set it, so a pending
    /// ignored Attack event still applies after thawing.
    /// </summary>
    public void StartUnfreeze()
    {
        Unfreeze();

        Joystick.axisX.enable = true;
        Joystick.axisY.enable = true;
        TouchPad.Show();
        IsReadyShoot = false;

        if (PathLine)
        {
            PathLine.IsShowLine(false);
        }

        IsRotPlayer = true;
        IsAutoSendPosMessage = false;

        if (!SFManager.Instance.FrozenEffectToCamera)
        {
            SFManager.Instance.CreateCameraEffect();
        }
        if (SFManager.Instance.FrozenEffectToCamera)
        {
            SFManager.Instance.FrozenEffectToCamera.GetComponent<Animator>().SetTrigger("End");
        }
    }

    /// <summary>
    /// Restores the input that SnowballFightAttack disabled. Periodic sending stays off until the
    /// next stick move restarts it.
    /// </summary>
    public override void AttackFinish()
    {
        base.AttackFinish();

        Joystick.axisX.enable = true;
        Joystick.axisY.enable = true;
        TouchPad.Show();
        IsRotPlayer = true;
        IsAutoSendPosMessage = false;
    }

    /// <summary>
    /// Shows or hides the joystick object. Hiding also runs the base end logic, but no stop message
    /// is sent, because the local JoystickMoveEnd is not called.
    /// </summary>
    public void IsActivateJoystick(bool isActivate = true)
    {
        if (Joystick)
        {
            Joystick.gameObject.SetActive(isActivate);
        }

        if (!isActivate)
        {
            base.JoystickMoveEnd(IsReadyShoot);
        }
    }

    /// <summary>
    /// Fires from the shoot pose captured in SnowballFightAttack, so it must follow that handler.
    /// Stick speed goes back from walk speed to PlayerMoveSpeed.
    /// </summary>
    public void Shoot()
    {
        IsAutoSendPosMessage = false;
        Joystick.axisX.speed = PlayerMoveSpeed;
        Joystick.axisY.speed = PlayerMoveSpeed;
        // The same new GUID names the ball locally and in the create request.
        string id = Guid.NewGuid().ToString();
        Shoot(id, ShootPos, ShootRot, ShootDir);

        /*发送形成雪球消息*/
        SFCreateSnowBallReq sendMsg = new SFCreateSnowBallReq();
        sendMsg.userId = PlayerData.userId;
        sendMsg.snowballId = id;
        sendMsg.position = ShootPos.Vector3ToList();
        sendMsg.rotation = ShootRot.Vector3ToList();
        sendMsg.shootDirection = ShootDir.Vector3ToList();
        NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_CREATE_SNOWBALL_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
    }

    /// <summary>
    /// Clears every per-round flag and hides the frost effect. It does not re-enable the joystick
    /// or touch pad.
    /// </summary>
    public void Reset()
    {
        /*设置玩家到初始位置*/
        RemoveSelfEffect();
        IsReadyShoot = false;

        if (PathLine)
        {
            PathLine.IsShowLine(false);
        }

        IsHelpUnfreezeing = false;
        IsAutoSendPosMessage = false;
        IsIcebound = false;
        IsLockEvent = false;
        IsInvincible = false;
        IsReturnReady = false;
        IsRotPlayer = true;


        if (SFManager.Instance.FrozenEffectToCamera)
        {
            SFManager.Instance.FrozenEffectToCamera.Hide();
        }

        if (CurAni)
        {
            CurAni.runtimeAnimatorController = null;
            // A gender value above 1 selects the B controller and any other value selects the A
            // controller.
            string aniName = PlayerData.gender > 1 ? "B_Snow_Control" : "A_Snow_Control";
            CurAni.runtimeAnimatorController = ResLoader.Load(SFManager.AnimatorControlPath + aniName, false) as RuntimeAnimatorController;
            CurAniName = ActionType.Idle;
        }
    }

    private void IsEnableEasyTouch(EventMessage msg)
    {
        // Params[0] must be a bool or the cast throws. The stick's axes are toggled while the
        // touch pad's whole GameObject is activated or deactivated.
        bool isEnable = (bool)msg.Params[0];
        if (Joystick)
        {
            Joystick.axisX.enable = isEnable;
            Joystick.axisY.enable = isEnable;
        }

        if (TouchPad)
        {
            TouchPad.gameObject.SetActive(isEnable);
        }
    }

    /// <summary>
    /// An Attack event that arrives with IsReturnReady set, after ready-shoot was cut off by
    /// freezing or a blocked ready request, is consumed once and ignored.
    /// </summary>
    private void SnowballFightAttack(EventMessage msg)
    {
        if (IsReturnReady)
        {
            IsReturnReady = false;
            return;
        }

        if (!IsLockEvent && !CurAni.GetBool("Attack"))
        {
            // Captures the shoot point's world pose for Shoot, since the point may move before the
            // throw.
            ShootPos = GetShootPoint().position;
            ShootDir = GetShootPoint().forward;
            ShootRot = GetShootPoint().eulerAngles;
            Attack();
            IsReadyShoot = false;

            if (PathLine)
            {
                PathLine.IsShowLine(false);
            }

            // All input stays off until AttackFinish runs.
            Joystick.axisX.enable = false;
            Joystick.axisY.enable = false;
            TouchPad.Hide();

            /*发射消息*/
            SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
            // The attack message carries no moveDirection.
            SetActionChangeBaseMsg(ref sendMsg, ActionType.Attack);
            NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
        }
    }

    /// <summary>
    /// Picks the nearest frozen teammate within UnfreezeRadius. Players with another role are
    /// skipped, and a later candidate replaces the current one only if it is strictly closer, so on
    /// equal distance the earlier list entry wins. Example with radius 10: frozen teammates at 4
    /// and 7 give the one at 4, and one at 12 is ignored.
    /// </summary>
    private void SnowballFightHelpUnfreeze(EventMessage msg)
    {
        if (!IsLockEvent)
        {
            /*寻找最近的可协助解冻的角色*/
            Transform targtTran = null;
            long targetID = 0;
            for (int i = 0; i < SFManager.Instance.OtherPlayerList.Count; i++)
            {
                SFOtherPlayerControl scp = SFManager.Instance.OtherPlayerList[i];
                if (scp.PlayerData.extends.role != this.PlayerData.extends.role)
                {
                    continue;
                }
                if (scp.IsIcebound)
                {
                    Transform curTran = scp.transform;
                    float dis = Vector3.Distance(transform.position, curTran.position);
                    if (dis <= UnfreezeRadius)
                    {
                        if (targtTran)
                        {
                            if (dis < Vector3.Distance(transform.position, targtTran.position))
                            {
                                targtTran = curTran;
                                targetID = scp.PlayerData.userId;
                            }
                        }
                        else
                        {
                            targtTran = curTran;
                            targetID = scp.PlayerData.userId;
                        }
                    }
                }
            }

            /*如果寻找到了符合条件的角色:开始解冻响应,发送解冻角色*/
            if (targtTran != null && targetID != UnfreezeId && !IsIcebound)
            {
                // Nothing is sent if nobody qualifies, if the target is already UnfreezeId, or if
                // this player is frozen, so repeated events on the same target send no new
                // request.
                UnfreezeId = targetID;
                HelpUnfreeze();
                SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
                List<long> targetList = new List<long>();
                targetList.Add(UnfreezeId);
                sendMsg.targetUserId = targetList;
                SetActionChangeBaseMsg(ref sendMsg, ActionType.HelpUnfreeze);
                NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
            }
        }
    }

    /// <summary>
    /// Enters ready-shoot: the aim line is shown, the pitch is set from the camera height, the
    /// model faces the player's forward again and the stick drops to walk speed. With IsRotPlayer
    /// false, headings now come from the player's transform.
    /// </summary>
    private void SnowballFightChangeReadyShootState(EventMessage msg)
    {
        if (!IsLockEvent && !CurAni.GetBool("Attack"))
        {
            IsRotPlayer = false;
            IsReadyShoot = true;

            if (PathLine)
            {
                PathLine.IsShowLine(IsReadyShoot);
            }

            ChangeShootAngle();

            SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
            Model.LocalRotation(Quaternion.Euler(Vector3.zero));
            Joystick.axisX.speed = PlayerWalkMoveSpeed;
            Joystick.axisY.speed = PlayerWalkMoveSpeed;

            // While moving, movement restarts through the gate to get a directional ready action;
            // otherwise the ready idle plays.
            if (IsMove)
            {
                JoystickMoveStart();
            }
            else
            {
                ReadyAttack();
            }

            // When moving, CurReadyMoveDir was just refreshed by GetMoveDir inside
            // JoystickMoveStart, which passes the same gate as this method.
            SetActionChangeBaseMsg(ref sendMsg, IsMove ? CurReadyMoveDir : ActionType.ReadyIdle);
            if (IsMove)
            {
                sendMsg.moveDirection = transform.forward.Vector3ToList();
            }
            NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
        }
        else
        {
            // If blocked by locked events or an attack in progress, the following Attack event is
            // ignored.
            IsReturnReady = true;
        }
    }

    /// <summary>
    /// Finds the head bone by name once for the camera's LookAt. A drag during help-unfreeze ends
    /// that action through JoystickMoveEnd.
    /// </summary>
    private void OnTouchPadStart()
    {
        if (!LookAtTarget)
        {
            LookAtTarget = Model.SeekTrans("Bip001 Head");
        }
        if (CurAniName == ActionType.HelpUnfreeze)
        {
            JoystickMoveEnd();
        }
        // Starting at 0.2 means the first move frame already meets SendTrunTimer, so one message
        // goes out at once.
        SendTrunTime = 0.2f;
        ChangeCameraRotY();
    }

    /// <summary>
    /// On each drag frame the camera looks at the head, and in ready-shoot the aim pitch follows
    /// the camera height.
    /// </summary>
    private void OnTouchPadMove(Vector2 move)
    {
        if (!MainC)
        {
            MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
        }
        MainC.transform.LookAt(LookAtTarget);

        if (IsReadyShoot && !IsLockEvent)
        {
            ChangeShootAngle();
        }

        // While standing still, a turn message is sent at most once per SendTrunTimer. After a
        // send, the timer restarts at this frame's deltaTime instead of 0.
        SendTrunTime += Time.deltaTime;
        if (!IsMove && !IsLockEvent && SendTrunTime >= SendTrunTimer)
        {
            SendTrunTime = Time.deltaTime;

            SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
            SetActionChangeBaseMsg(ref sendMsg, IsReadyShoot ? CurReadyMoveDir : ActionType.Idle);
            sendMsg.moveDirection = Model.forward.Vector3ToList();
            NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
        }

        ChangeCameraRotY();
    }

    /// <summary>
    /// When the player is standing still, the final facing is sent on release without waiting for
    /// the throttle.
    /// </summary>
    private void OnTouchPadEnd()
    {
        if (!IsMove && !IsLockEvent)
        {
            SendTrunTime = Time.deltaTime;

            SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
            SetActionChangeBaseMsg(ref sendMsg, IsReadyShoot ? CurReadyMoveDir : ActionType.Idle);
            sendMsg.moveDirection = Model.forward.Vector3ToList();
            NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));
        }

        ChangeCameraRotY();
    }

    /*改变发射角度*/
    private void ChangeShootAngle()
    {
        if (!MainC)
        {
            MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
        }

        //发射方向和摄像头
        //发射方向最大：ShootMaxAngle 89
        //发射方向最小：ShootMinAngle -40
        //摄像头当前位置值除以差为 发射位置本地角度X值

        float angleDis = CameraMoveUpPosition - CameraMoveDownPosition;
        // Linear map from camera local height to shot pitch. With defaults (heights 1 to 3, angles
        // -40 to 89), height 2 gives fraction 0.5 and pitch 0.5 × 129 − 40 = 24.5; height 1 gives
        // −40 and height 3 gives 89. Equal configured heights make the fraction infinite or NaN.
        float curPas = (MainC.transform.localPosition.y - CameraMoveDownPosition) / angleDis;

        float arr = ShootMaxAngle - ShootMinAngle;
        float curAngle = curPas * arr + ShootMinAngle;

        Vector3 ang = GetShootPoint().localEulerAngles;
        ang.x = curAngle;

        //发射角度修正
        ang.y = 10;

        // Only the pitch comes from the camera; yaw is overwritten with the constant 10 and roll
        // is kept.
        GetShootPoint().localEulerAngles = ang;
    }

    /// <summary>
    /// Each physics step refreshes the unfreeze button. While the stick is held, it sends the
    /// heading once SendMessageTimer is reached, about every tenth step at a 0.02 s fixed step,
    /// because Time.deltaTime inside FixedUpdate returns the fixed step.
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        CheckIsShowUnfreezeButton();

        /*定时发送方向信息*/
        if (IsAutoSendPosMessage)
        {
            SendMessageTime += Time.deltaTime;

            if (SendMessageTime >= SendMessageTimer)
            {
                // CurDic is updated here too, so JoystickMove does not resend the same heading
                // right after.
                CurDic = IsRotPlayer ? Model.forward : transform.forward;
                SFPlayerActionChangeReq sendMsg = new SFPlayerActionChangeReq();
                SetActionChangeBaseMsg(ref sendMsg, IsReadyShoot ? CurReadyMoveDir : ActionType.Run);
                sendMsg.moveDirection = (IsRotPlayer ? Model.forward : transform.forward).Vector3ToList();
                NetMain.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId, "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(sendMsg)));

                SendMessageTime = 0f;
            }
        }
    }

    /// <summary>
    /// Uses the same teammate test as SnowballFightHelpUnfreeze but stops at the first match. No
    /// message is sent while this player is frozen.
    /// </summary>
    private void CheckIsShowUnfreezeButton()
    {
        bool isShow = false;
        if (!IsIcebound)
        {
            for (int i = 0; i < SFManager.Instance.OtherPlayerList.Count; i++)
            {
                SFOtherPlayerControl scp = SFManager.Instance.OtherPlayerList[i];
                if (Vector3.Distance(transform.position, scp.transform.position) <= UnfreezeRadius && scp.IsIcebound && scp.PlayerData.extends.role == PlayerData.extends.role)
                {
                    isShow = true;
                    break;
                }
            }

            // Sent on every fixed step while unfrozen, even when the value has not changed.
            MsgMgr.SendMessage(UIEventID.IsShowUnfreezeButton, isShow);
        }
    }
}
