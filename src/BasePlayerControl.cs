/*
 * Turns the local player's joystick and touch-pad input into actions. Awake subscribes to the
 * input-enable and attack messages, OnDestroy removes them, and InitConfig sets up both controls
 * and wires their start, move and end events. In frame mode, input only builds frame messages
 * through CreateFrameMsg, blocked by IsLockControl and ModelHandle's IsScale. Otherwise the model
 * and camera move at once, the animation plays, and model-player messages are sent, limited during
 * moves by comparing StateModeTime with FrameTime.
 */
using UnityEngine;

/// <summary>
/// 玩家自定义角色的Control
/// </summary>
public class BasePlayerControl : BaseControl
{
    /// <summary>
    /// 除去摇杆测量的值
    /// </summary>
    protected float IgnoreValue = 0.03f;

    private ETCJoystick Joystick;
    private ETCTouchPad TouchPad;
    /// <summary>
    /// Latest touch-pad direction in frame mode. It is null when no touch-pad drag is active, and
    /// joystick frame messages carry it.
    /// </summary>
    protected Vector2? TouchPadValue;
    /// <summary>
    /// Seconds gathered since the last model-player message during a non-frame move. It is reset by
    /// every start and end event.
    /// </summary>
    protected float StateModeTime;

    protected override void Awake()
    {
        base.Awake();
        MsgMgr.AddListener(GameEventID.IsEnableEasyTouch, IsDisableEasyTouch); //重写摇杆是否可拨动
        MsgMgr.AddListener(GameEventID.Attack, UIEventAttackMsg); //攻击信息注册
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MsgMgr.RemoveListener(GameEventID.IsEnableEasyTouch, IsDisableEasyTouch); //重写摇杆是否可拨动
        MsgMgr.RemoveListener(GameEventID.Attack, UIEventAttackMsg); //攻击信息注册销毁
    }

    protected override void InitConfig()
    {
        base.InitConfig();

        //摇杆的初始化
        InitJoystick();
        //右边触碰板的初始化
        InitTouchPad();
    }

    #region 摇杆事件接口
    /// <summary>
    /// 摇杆滑动开始
    /// </summary>
    protected override void JoystickMoveStart()
    {
        // Restarting the timer makes the first throttled message come a full FrameTime after the
        // move begins.
        StateModeTime = 0f;
        if (IsFrameMode)
        {
            if (!IsLockControl && !ModelHandle.GetInstance().IsScale())
            {
                CreateFrameMsg(ActionInfo.Types.ActionType.Run);
            }
        }
        else
        {
            PlayAction(ActionInfo.Types.ActionType.Run);
            CreateModelPlayerMsg(ActionInfo.Types.ActionType.Run);
        }
    }

    /// <summary>
    /// 摇杆滑动结束
    /// </summary>
    protected override void JoystickMoveEnd()
    {
        StateModeTime = 0f;
        if (IsFrameMode)
        {
            if (!IsLockControl && !ModelHandle.GetInstance().IsScale())
            {
                CreateFrameMsg(ActionInfo.Types.ActionType.Idle);
            }
        }
        else
        {
            PlayAction(ActionInfo.Types.ActionType.Idle);
            CreateModelPlayerMsg(ActionInfo.Types.ActionType.Idle);
        }
    }

    /// <summary>
    /// 摇杆正在滑动时
    /// </summary>
    /// <param name="dic"></param>
    protected override void JoystickMove(Vector2 dic)
    {
        if (IsFrameMode)
        {
            if (!IsLockControl && !ModelHandle.GetInstance().IsScale())
            {
                // One frame message carries both the joystick direction and the current touch-pad
                // value.
                CreateFrameMsg(ActionInfo.Types.ActionType.Run, CreateMoveInfo(null, dic, TouchPadValue));
            }
        }
        else
        {
            // The joystick direction is mapped onto the XZ plane. LookAt turns the model toward it
            // in world space, and then this control's Y rotation is added. For example, stick
            // (1,0) gives yaw 90, and with a control yaw of 30 the model ends at 120.
            Vector3 moveDir = new Vector3(dic.x, 0, dic.y); //移动方向
            Model.LookAt(Model.position + moveDir);//旋转向摇杆方向
            Vector3 rot = Model.transform.eulerAngles;
            rot.y += base.transform.eulerAngles.y; //调正转动角度
            Model.eulerAngles = rot;

            //播放动作
            PlayAction(ActionInfo.Types.ActionType.Run);
            // Distance per frame is Time.deltaTime × MoveSpeed, along the model's new forward.
            CurCC.Move(Model.forward * (Time.deltaTime * MoveSpeed.AsFloat())); //人物前进

            StateModeTime += Time.deltaTime;
            // Limits how often messages are sent. For example, with FrameTime 0.1 and frames of
            // 0.016 s, a message goes out every 7th frame, after 0.112 s.
            if (StateModeTime >= FrameTime)
            {
                StateModeTime = 0f;
                CreateModelPlayerMsg(ActionInfo.Types.ActionType.Run);
            }
        }
    }

    /// <summary>
    /// 攻击UI请求信息
    /// </summary>
    protected virtual void UIEventAttackMsg(EventMessage msg)
    {
        if (IsFrameMode)
        {
            string curAnimationName = CurActionControl.GetCurAnimationName();
            // An attack request is ignored while the current animation name contains "Attack" or
            // IsKeepAnimation is set. Outside frame mode this handler does nothing.
            if (!curAnimationName.Contains(ActionInfo.Types.ActionType.Attack.ToString()))
            {
                if (!IsLockControl && !ModelHandle.GetInstance().IsScale() && !IsKeepAnimation)
                {
                    CreateFrameMsg(ActionInfo.Types.ActionType.Attack);
                }
            }
        }
    }
    #endregion

    #region 右边触碰板与摄像机
    /// <summary>
    /// 初始化摇杆配置
    /// </summary>
    private void InitJoystick()
    {
        // The joystick is looked up by name. If it is missing, no movement events are wired.
        Joystick = ETCInput.GetControlJoystick("Joystick");
        if (Joystick)
        {
            Joystick.activated = true; //启动
            Joystick.visible = true;
            Joystick.joystickType = ETCJoystick.JoystickType.Dynamic; //拖拽类型
            Joystick.allowJoystickOverTouchPad = true; //允许操纵杆超过触摸板
            Joystick.joystickArea = ETCJoystick.JoystickArea.Left;
            Joystick.radiusBase = ETCJoystick.RadiusBase.Width; //使用宽度作为基半径
                                                                //摇杆轴
            Joystick.axisX.enable = true;
            Joystick.axisY.enable = true;

            // IgnoreValue, 0.03 by default, is used as the dead value of both axes.
            Joystick.axisX.deadValue = IgnoreValue;
            Joystick.axisY.deadValue = IgnoreValue;
            Joystick.useFixedUpdate = true; //使用UnityEditor的Edit->Project Settings->Time中的FixedTimestep
            Joystick.onMoveStart.AddListener(JoystickMoveStart);
            Joystick.onMoveEnd.AddListener(JoystickMoveEnd);
            Joystick.onMove.AddListener(JoystickMove);
        }
    }

    /// <summary>
    /// 触碰板初始化
    /// </summary>
    private void InitTouchPad()
    {
        TouchPad = ETCInput.GetControlTouchPad("TouchPad");
        if (TouchPad)
        {
            TouchPad.activated = true;
            TouchPad.visible = false; //重置时不显示
            ///keyboard/手柄
            TouchPad.enableKeySimulation = true;

            //分辨率[3.12.0]
            //该触摸板的X / Y轴应计算为DPI（像素/英寸，不受显示设备缩放）
            TouchPad.isDPI = true;
            TouchPad.isSwipeIn = false;//手指返回时，手指离开触摸板时不要回到中心
            TouchPad.isSwipeOut = true;//手指離開觸控板後值保持不變

            TouchPad.axisX.enable = true; //X轴启用
            TouchPad.axisY.enable = true; //Y轴启用
            TouchPad.axisX.invertedAxis = false;
            TouchPad.axisY.invertedAxis = true;
            TouchPad.axisX.isEnertia = false; //无速度
            TouchPad.axisY.isEnertia = false;
            TouchPad.axisY.isAstrictMaxAndMinValue = true;
            TouchPad.axisX.unityAxis = "Mouse X";
            TouchPad.axisY.unityAxis = "Mouse Y";
            TouchPad.useFixedUpdate = true; //使用UnityEditor的Edit->Project Settings->Time中的FixedTimestep

            // The touch pad covers the whole screen. The pivot set afterward anchors it at the
            // bottom-left corner.
            TouchPad.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height); //设置大小
            TouchPad.onMoveStart.AddListener(TouchPadMoveStart);
            TouchPad.onMoveEnd.AddListener(TouchPadMoveEnd);
            TouchPad.onMove.AddListener(TouchPadMove);

            TouchPad.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// 触碰板是否可以使用
    /// </summary>
    private void IsDisableEasyTouch(EventMessage msg)
    {
        // Params[0] must hold a boxed bool, or the cast throws. The axes are switched on or off,
        // but both controls stay active.
        bool val = (bool)msg.Params[0];
        if (Joystick)
        {
            Joystick.axisX.enable = val;
            Joystick.axisY.enable = val;
        }
        if (TouchPad)
        {
            TouchPad.axisX.enable = val;
            TouchPad.axisY.enable = val;
        }
    }

    /// <summary>
    /// TouchPad滑动开始
    /// </summary>
    private void TouchPadMoveStart()
    {
        StateModeTime = 0f;
        if (IsFrameMode)
        {
            // Cleared so that joystick frame messages do not carry a stale touch-pad direction.
            TouchPadValue = null;
            if (!IsLockControl)
            {
                string curAnimationName = CurActionControl.GetCurAnimationName();
                // A touch-pad start sends an Idle frame message only while the current animation
                // name contains "Idle".
                if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
                {
                    if (!ModelHandle.GetInstance().IsScale())
                    {
                        CreateFrameMsg(ActionInfo.Types.ActionType.Idle);
                    }
                }
            }
        }
        else
        {
            // Outside frame mode the camera's Y rotation is updated at once, before the animation
            // check.
            ChangeCameraRotY();
            string curAnimationName = CurActionControl.GetCurAnimationName();
            if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
            {
                PlayAction(ActionInfo.Types.ActionType.Idle);
                CreateModelPlayerMsg(ActionInfo.Types.ActionType.Idle);
            }
        }
    }

    /// <summary>
    /// TouchPad滑动结束
    /// </summary>
    private void TouchPadMoveEnd()
    {
        StateModeTime = 0f;
        if (IsFrameMode)
        {
            TouchPadValue = null;
            if (!IsLockControl)
            {
                string curAnimationName = CurActionControl.GetCurAnimationName();
                if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
                {
                    if (!ModelHandle.GetInstance().IsScale())
                    {
                        CreateFrameMsg(ActionInfo.Types.ActionType.Idle);
                    }
                }
            }
        }
        else
        {
            ChangeCameraRotY();
            string curAnimationName = CurActionControl.GetCurAnimationName();
            if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
            {
                PlayAction(ActionInfo.Types.ActionType.Idle);
                CreateModelPlayerMsg(ActionInfo.Types.ActionType.Idle);
            }
        }
    }

    /// <summary>
    /// TouchPad正在滑动时
    /// </summary>
    /// <param name="dir"></param>
    private void TouchPadMove(Vector2 dir)
    {
        if (IsFrameMode)
        {
            // Stored even when locked or not idle, so the next joystick message carries it.
            TouchPadValue = dir;
            if (!IsLockControl)
            {
                string curAnimationName = CurActionControl.GetCurAnimationName();
                if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
                {
                    if (!ModelHandle.GetInstance().IsScale())
                    {
                        StateModeTime = 0f;
                        CreateFrameMsg(ActionInfo.Types.ActionType.Idle, CreateMoveInfo(null, null, TouchPadValue));
                    }
                }
            }
        }
        else
        {
            if(GetCamera())
            {
                //摄像机上下移动
                GetCamera().transform.Translate(Vector3.up * dir.y * CameraUpAndDownSpeed.AsFloat() * Time.deltaTime, Space.Self);
                GetCamera().transform.localPosition = GetLastValue(GetCamera().transform.localPosition);
            }
            // After the vertical camera step, a horizontal drag rotates this control's transform
            // about world up by dir.x × CameraLeftAndRightSpeed × deltaTime degrees.
            ChangeCameraRotY();

            //摄像机左右移动
            transform.Rotate(Vector3.up * dir.x * CameraLeftAndRightSpeed * Time.deltaTime, Space.World);

            string curAnimationName = CurActionControl.GetCurAnimationName();
            if (curAnimationName.Contains(ActionInfo.Types.ActionType.Idle.ToString()))
            {
                PlayAction(ActionInfo.Types.ActionType.Idle);

                // Uses the same FrameTime throttle as joystick movement, but only while the Idle
                // animation plays.
                StateModeTime += Time.deltaTime;
                if (StateModeTime >= FrameTime)
                {
                    StateModeTime = 0f;
                    CreateModelPlayerMsg(ActionInfo.Types.ActionType.Idle);
                }
            }
        }
    }
    #endregion
}
