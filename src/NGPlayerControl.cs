/*
 * Drives the local player's controls. It reads camera and control settings from cached config,
 * parents the scene camera under this object, and sets up an on-screen joystick and a full-screen
 * invisible touch pad whose axes move this transform and the camera. Joystick callbacks send move
 * begin, move and stop requests, FixedUpdate resends position while moving, and touch-pad drags
 * send throttled turn requests. Attacking, shapeshifting and an enable event switch the controls
 * off and on again. InitControlConfig must run before any touch or joystick callback, because it
 * finds the camera and registers those handlers.
 */
using DG.Tweening;
using UnityEngine;

public class NGPlayerControl : NGBaseControl
{
	public ETCJoystick Joystick; //摇杆
	public ETCTouchPad TouchPad; //触摸板
	public ETCButton ExitBtn;

	//玩家镜头数据
	float CameraLeftAndRightSpeed = 30.0f;
	/// <summary>
	/// Defaults only: InitControlConfig overwrites this, its neighbours and RiskRadius from config
	/// entry 1. IgnoreValue is not read from config.
	/// </summary>
	float CameraUpAndDownSpeed = 4.0f;
	float CameraMoveDownPosition = 1.0f;
	float CameraMoveUpPosition = 3.0f;
	/// <summary>
	/// Dead zone applied to both joystick axes, so stick deflections below 0.1 are ignored.
	/// </summary>
	float IgnoreValue = 0.1f;
	float RiskRadius = 10.0f;
	Camera MainC;
	/// <summary>
	/// Last model forward vector sent in a move request. It is zeroed on move end and shapeshift
	/// end so that the next joystick move always sends one.
	/// </summary>
	Vector3 CurDic;
	/// <summary>
	/// Interval in seconds between the periodic move resends in FixedUpdate.
	/// </summary>
	float SendMessageTimer = 0.2f;
	float SendTrunTimer = 0.2f;
	/// <summary>
	/// Accumulator for turn-request throttling. OnTouchPadStart presets it to the 0.2 threshold, so
	/// the first drag frame sends immediately.
	/// </summary>
	float SendTrunTime = 0.2f;
	/// <summary>
	/// Head bone that the camera looks at during drags, found once and cached.
	/// </summary>
	Transform LookAtTarget;
	Vector3 CameraStartPos;

	//主动发送请求
	bool IsAutoSendPosMessage;
	float SendMessageTime;

	protected override void Awake()
	{
		base.Awake();
		// These handlers are removed again in OnDestroy.
		MsgMgr.AddListener(GameEventID.Attack, NewGameAttack);
		MsgMgr.AddListener(GameEventID.IsEnableEasyTouch, IsDisableEasyTouch);
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		MsgMgr.RemoveListener(GameEventID.Attack, NewGameAttack);
		MsgMgr.RemoveListener(GameEventID.IsEnableEasyTouch, IsDisableEasyTouch);
	}

	/// <summary>
	/// 初始化配置
	/// </summary>
	protected override void InitConfig()
	{
		base.InitConfig();
	}

	/// <summary>
	/// 初始化游戏操作配置
	/// </summary>
	public void InitControlConfig()
	{
		// Always uses the config entry keyed 1.
		NewGameConfig ConfigData = MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1];
		CameraLeftAndRightSpeed = ConfigData.CameraLeftAndRightSpeed;
		CameraUpAndDownSpeed = ConfigData.CameraUpAndDownSpeed;
		CameraMoveDownPosition = ConfigData.CameraMoveDownPosition;
		CameraMoveUpPosition = ConfigData.CameraMoveUpPosition;
		RiskRadius = ConfigData.RiskRadius;
		CameraStartPos = Util.StrToVector3(ConfigData.CameraStartPos);
		if(MainC == null)
		{
			MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
		}
		MainC.transform.SetParent(transform);//设置上下级, 添加空物体是为了更好的操作镜头
		// The position is local to this object, so the camera travels and yaws with it.
		MainC.LocalPosition(CameraStartPos);
		MainC.LocalRotation(Quaternion.Euler(Util.StrToVector3(ConfigData.CameraStartRotate)));
		//设置镜头可视距离
		MainC.farClipPlane = ConfigData.CameraViewingDistance;

		//初始化控制机构
		InitTouchPad();
		// Both setup calls read MainC, CameraStartPos and the speeds assigned above, so they must
		// stay after them.
		InitJoystick();
	}

	/// <summary>
	/// 初始化触摸板
	/// </summary>
	void InitTouchPad()
	{
		// If no touch pad with this name is found, all touch setup and callbacks below are
		// skipped.
		TouchPad = ETCInput.GetControlTouchPad("TouchPad");//获得触摸板
													//设置属性(能更好的模拟手机上的控件)
		if(TouchPad)
		{
			TouchPad.activated = true;
			TouchPad.visible = false;//添加不可见, 不然会出现触摸每个位置都会出现的感觉
			TouchPad.enableKeySimulation = true;//启用键盘模拟
			TouchPad.isDPI = true;
			TouchPad.isSwipeIn = false;//关闭[滑入]机制
			TouchPad.isSwipeOut = true;

			//设置某轴的属性
			TouchPad.axisX.enable = true;
			TouchPad.axisY.enable = true;
			TouchPad.axisX.invertedAxis = false;//对XY轴变换方向
			TouchPad.axisY.invertedAxis = true;
			TouchPad.axisX.speed = CameraLeftAndRightSpeed;//速度
			TouchPad.axisY.speed = CameraUpAndDownSpeed;
			// X drags yaw this whole rig around Y, carrying the camera. Y drags slide the camera
			// up and down locally instead of pitching it.
			TouchPad.axisX.directTransform = transform;//设置直接变换的物体
			TouchPad.axisY.directTransform = MainC.transform;
			TouchPad.axisX.directAction = ETCAxis.DirectAction.Rotate;//直接操作的方式
			TouchPad.axisY.directAction = ETCAxis.DirectAction.TranslateLocal;
			TouchPad.axisX.axisInfluenced = ETCAxis.AxisInfluenced.Y;//影响哪个轴
			TouchPad.axisY.axisInfluenced = ETCAxis.AxisInfluenced.Y;
			TouchPad.axisX.isEnertia = false;//惯性
			TouchPad.axisY.isEnertia = false;
			// Vertical camera travel is clamped between CameraMoveDownPosition and
			// CameraMoveUpPosition, measured against basePos, the configured start position.
			TouchPad.axisY.isAstrictMaxAndMinValue = true;//约束最大最小值
			TouchPad.axisY.basePos = CameraStartPos;//基础偏移值
			TouchPad.axisY.maxValue = CameraMoveUpPosition;
			TouchPad.axisY.minValue = CameraMoveDownPosition;

			//和默认滑动方向一致, 这是为了不可见的时候也能使用, 视角回到玩家身后需要的参数
			TouchPad.axisX.unityAxis = "Mouse X";
			TouchPad.axisY.unityAxis = "Mouse Y";
			// Full-screen size together with the bottom-left pivot set below makes the pad cover
			// the whole screen from its origin.
			TouchPad.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
			TouchPad.Show();
			TouchPad.onMoveStart.AddListener(OnTouchPadStart);
			TouchPad.onMove.AddListener(OnTouchPadMove);
			TouchPad.onMoveEnd.AddListener(OnTouchPadEnd);
			TouchPad.GetComponent<RectTransform>().pivot = new Vector2(0.0f, 0.0f);
		}
	}

	/// <summary>
	/// 初始化摇杆
	/// </summary>
	void InitJoystick()
	{
		Joystick = ETCInput.GetControlJoystick("Joystick");//获得摇杆
													 //设置属性(能更好的模拟手机上的控件)
		if(Joystick)
		{
			Joystick.activated = true;
			Joystick.visible = true;
			// A dynamic joystick appears wherever the left side is touched, and it may start over
			// the full-screen touch pad.
			Joystick.joystickType = ETCJoystick.JoystickType.Dynamic;//动态模式
			Joystick.allowJoystickOverTouchPad = true;//运行通过触摸板
			Joystick.joystickArea = ETCJoystick.JoystickArea.Left;//在左边
			Joystick.radiusBase = ETCJoystick.RadiusBase.Width;//基准点

			//设置某轴的属性
			Joystick.axisX.enable = true;
			Joystick.axisY.enable = true;
			Joystick.axisX.directTransform = transform;//设置直接变换的物体
			Joystick.axisY.directTransform = transform;
			// Both axes translate this object locally on X and Z, so stick movement is relative to
			// the rig's current yaw.
			Joystick.axisX.directAction = ETCAxis.DirectAction.TranslateLocal;//直接操作的方式
			Joystick.axisY.directAction = ETCAxis.DirectAction.TranslateLocal;
			Joystick.axisX.axisInfluenced = ETCAxis.AxisInfluenced.X;//影响哪个轴
			Joystick.axisY.axisInfluenced = ETCAxis.AxisInfluenced.Z;
			// With Unity's default gravity of -9.81 this gives 9.81 for the axis return-to-centre
			// value.
			Joystick.axisX.gravity = -Physics.gravity.y;
			Joystick.axisY.gravity = -Physics.gravity.y;
			Joystick.axisX.deadValue = IgnoreValue;
			Joystick.axisY.deadValue = IgnoreValue;
			Joystick.axisX.speed = PlayerMoveSpeed;
			Joystick.axisY.speed = PlayerMoveSpeed;
			Joystick.Show();
			Joystick.onMoveStart.AddListener(JoystickMoveStart);
			Joystick.onMoveEnd.AddListener(JoystickMoveEnd);
			Joystick.onMove.AddListener(JoystickMove);
		}
	}

	/// <summary>
	/// 碰撞检测
	/// </summary>
	protected override void CheckCollision()
	{
		base.CheckCollision();
		// Coin pickup and the proximity warning apply only to role 1 players.
		if(PlayerData.extends.role == 1)
		{
			if(CurCollider)
			{
				// OverlapBox takes half extents, hence the division by 2.
				Collider[] ColliderArray = Physics.OverlapBox(GetBoxColliderCentrePosition(CurCollider), GetBoxColliderRange(CurCollider)/2, CurCollider.transform.rotation, LayerMask.GetMask(PropLayer));
				for(int i = 0; i < ColliderArray.Length; i++)
				{
					// For each coin hit, a pickup request is sent with the id from its parent
					// RuningGoldInfo, and then its parent object is returned to the pool.
					NewGamePickupCoinReq Pickup = new NewGamePickupCoinReq();
					Pickup.userId = PlayerData.userId;
					Pickup.coinId = ColliderArray[i].GetComponentInParent<RuningGoldInfo>().coinId;
					MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.PICKUP_COIN_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Pickup)));
					Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Coin_Ground, ColliderArray[i].transform.parent.gameObject);
				}
			}
			// Makes sure the warning effect exists before it is shown or hidden below.
			if(!NGManager.Instance.RiskObj)
			{
				NGManager.Instance.CreateCameraEffect();
			}
			// A collider of this player in the layer has role 1 here, so it cannot trigger the
			// warning. The first role 2 player found shows the effect and ends the scan.
			Collider[] PlayerArray = Physics.OverlapSphere(transform.position, RiskRadius, LayerMask.GetMask(PlayerLayer));
			bool IsRisk = false;
			for(int i = 0; i < PlayerArray.Length; i++)
			{
				if(PlayerArray[i].GetComponent<NGBaseControl>().PlayerData.extends.role == 2)
				{
					if(NGManager.Instance.RiskObj)
					{
						NGManager.Instance.RiskObj.Show();
					}
					IsRisk = true;
					break;
				}
			}
			// The effect is hidden only when no role 2 player is near and it is currently active.
			if(NGManager.Instance.RiskObj && !IsRisk && NGManager.Instance.RiskObj.activeSelf)
			{
				NGManager.Instance.RiskObj.Hide();
			}
		}
	}

	/// <summary>
	/// 摇杆开始
	/// </summary>
	protected override void JoystickMoveStart()
	{
		// Ignored while events are locked or while an attack animation plays.
		if(!IsLockEvent && !GetCurAnimationName().Contains("Attack"))
		{
			base.JoystickMoveStart();

			NewGameMoveBeginReq Data = new NewGameMoveBeginReq();
			Data.userId = PlayerData.userId;
			Data.position = Util.Vector3ToList(transform.position);
			Data.rotation = Util.Vector3ToList(transform.eulerAngles);
			if(Model)
			{
				Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
			}
			MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.MOVE_BEGIN_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));

			// Starts the periodic resend in FixedUpdate; resetting the timer makes the first
			// resend come one full interval after this begin.
			IsAutoSendPosMessage = true;
			SendMessageTime = 0.0f;
		}
	}

	/// <summary>
	/// 摇杆移动中
	/// </summary>
	protected override void JoystickMove(Vector2 dic)
	{
		if(!IsLockEvent && !GetCurAnimationName().Contains("Attack"))
		{
			// Covers a drag that began while blocked, such as during an attack, by sending the
			// begin request now.
			if(!IsAutoSendPosMessage)//IsAutoSendPosMessage确定是否已经发送请求消息了
			{
				JoystickMoveStart();
			}
			base.JoystickMove(dic);
			if(Model)//不切换方向的时候不发送服务器请求
			{
				// The stick vector becomes a world-facing direction, and the rig yaw is then
				// added. Example: stick straight up (0,1) gives yaw 0, and with a rig yaw of 90
				// the model faces 90.
				Model.LookAt(Model.position + new Vector3(dic.x, 0, dic.y));//身体转头
				Vector3 Rot = Model.transform.eulerAngles;
				Rot.y += transform.eulerAngles.y;//始终按照相机方向
				Model.eulerAngles = Rot;
				// A move request is sent only when the facing changes. Unity's Vector3 inequality
				// is approximate, so tiny jitters do not trigger it.
				if(CurDic != Model.forward)
				{
					CurDic = Model.forward;
					NewGameMoveReq Data = new NewGameMoveReq();
					Data.userId = PlayerData.userId;
					Data.position = Util.Vector3ToList(transform.position);
					Data.rotation = Util.Vector3ToList(transform.eulerAngles);
					Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
					Data.moveDirection = Util.Vector3ToList(Model.forward);
					MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.MOVE_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));
				}
			}
		}
	}

	/// <summary>
	/// 摇杆移动结束
	/// </summary>
	protected override void JoystickMoveEnd()
	{
		if(!IsLockEvent)
		{
			base.JoystickMoveEnd();
		}
		// Runs even when events are locked: the stop request always goes out and the periodic
		// resend always stops.
		CurDic = Vector3.zero;
		NewGameMoveEndReq Data = new NewGameMoveEndReq();
		Data.userId = PlayerData.userId;
		Data.position = Util.Vector3ToList(transform.position);
		Data.rotation = Util.Vector3ToList(transform.eulerAngles);
		if(Model)
		{
			Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
		}
		MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.MOVE_STOP_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));

		IsAutoSendPosMessage = false;
		SendMessageTime = 0.0f;
	}

	/// <summary>
	/// 开始变身
	/// </summary>
	/// <param name="type">变身类型</param>
	public override void StartShapeshifting(RoleType type)
	{
		//关闭操作权限
		if(Joystick)
		{
			Joystick.axisX.enable = false;
			Joystick.axisY.enable = false;
		}
		if(TouchPad)
		{
			if(MainC == null)
			{
				MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
			}
			TouchPad.Hide();
			TouchPad.axisY.enable = false;
			// While shapeshifting, X drags rotate the camera itself rather than the rig, and
			// vertical drags are off. ShapeshiftingFinish points the X axis back at this
			// transform.
			TouchPad.axisX.directTransform = MainC.transform;
		}
		base.StartShapeshifting(type);
	}

	/// <summary>
	/// 攻击结束
	/// </summary>
	public override void AttackFinish()
	{
		base.AttackFinish();
		//打开操作权限
		Joystick.axisX.enable = true;
		Joystick.axisY.enable = true;
		TouchPad.Show();
	}

	/// <summary>
	/// 每局游戏角色变身结束，操作权限恢复
	/// </summary>
	public override void ShapeshiftingFinish()
	{
		base.ShapeshiftingFinish();
		CurDic = Vector3.zero;
		//打开操作权限
		if(Joystick)
		{
			Joystick.axisX.enable = true;
			Joystick.axisY.enable = true;
		}
		if(TouchPad)
		{
			TouchPad.Show();
			TouchPad.axisY.enable = true;
			TouchPad.axisX.directTransform = transform;
		}
	}

	/// <summary>
	/// 改变角色类型
	/// </summary>
	/// <param name="type"></param>
	public override void ChangeRole(RoleType type)
	{
		base.ChangeRole(type);
		// Ensures the warning effect exists and starts hidden for the new role. Reset repeats this
		// pattern.
		if(!NGManager.Instance.RiskObj)
		{
			NGManager.Instance.CreateCameraEffect();
		}
		if(NGManager.Instance.RiskObj)
		{
			NGManager.Instance.RiskObj.Hide();
		}
	}

	/// <summary>
	/// 检查摇杆USE状态
	/// </summary>
	/// <returns></returns>
	public bool UseJoystickState()
	{
		// Checking the X axis alone is enough because every path in this class enables or disables
		// both joystick axes together.
		return (Joystick && Joystick.axisX.enable);
	}

	/// <summary>
	/// 开始点击攻击
	/// </summary>
	protected override void AttackStart()
	{
		// Movement and the camera are frozen until AttackFinish re-enables them.
		Joystick.axisX.enable = false;
		Joystick.axisY.enable = false;
		TouchPad.Hide();
		NewGameAttackBeginReq Data = new NewGameAttackBeginReq();
		Data.userId = PlayerData.userId;
		Data.position = Util.Vector3ToList(transform.position);
		Data.rotation = Util.Vector3ToList(transform.eulerAngles);
		if(Model)
		{
			Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
		}
		MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.ATTACK_BEGIN_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));
	}

	/// <summary>
	/// 还原美术状态
	/// </summary>
	public void Reset()
	{
		RemoveSelfEffect();
		if(!NGManager.Instance.RiskObj)
		{
			NGManager.Instance.CreateCameraEffect();
		}
		if(NGManager.Instance.RiskObj)
		{
			NGManager.Instance.RiskObj.Hide();
		}
		// The true argument includes inactive children, so the animator is found even when its
		// object is hidden.
		CurAni = GetComponentInChildren<Animator>(true);
		CurAni.applyRootMotion = false;
		CurAni.runtimeAnimatorController = null;
		// A gender above 1 selects the woman controller asset, and any other value selects the man
		// asset.
		string AssetsName = (PlayerData.gender > 1) ? "PlyaerNewWomanAnimatorController" : "PlyaerNewManAnimatorController";
		CurAni.runtimeAnimatorController = (RuntimeAnimatorController)ResLoader.Load(NGManager.AnimatorControlPath + AssetsName, false);
		IsLockEvent = false;
		// Resets the tracked animation to the first entry.
		CurAniName = AnimationNameArray[0];//动画重置
	}

	void NewGameAttack(EventMessage msg)
	{
		// Only unlocked role 2 players act on the attack event.
		if(!IsLockEvent && PlayerData.extends.role == 2) { Attack(); }
	}

	void IsDisableEasyTouch(EventMessage msg)
	{
		// The first event parameter must be a bool, or the cast throws. Disabling the touch pad
		// deactivates its whole object rather than only its axes.
		bool Value = (bool)msg.Params[0];
		if(Joystick)
		{
			Joystick.axisX.enable = Value;
			Joystick.axisY.enable = Value;
		}
		if(TouchPad)
		{
			TouchPad.gameObject.SetActive(Value);
		}
		// The move flag is cleared on both enable and disable.
		IsMove = false;
	}

	void OnTouchPadStart()
	{
		if(!LookAtTarget)
		{
			LookAtTarget = Model.SeekTrans("Bip001 Head");//摄像机观察对象
		}
		// Presets the accumulator to the threshold so the first move frame sends a turn request.
		SendTrunTime = 0.2f;
		ChangeCameraRotY();
	}

	void OnTouchPadMove(Vector2 move)
	{
		if(MainC == null) MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
		// Aims the camera at the head every drag frame, and ChangeCameraRotY then removes any
		// local yaw that LookAt introduced.
		MainC.transform.LookAt(LookAtTarget);

		SendTrunTime += Time.deltaTime;
		// Turn requests are sent only when not moving by joystick and not locked, at most once per
		// SendTrunTimer.
		if(!IsMove && !IsLockEvent && SendTrunTime >= SendTrunTimer && Model)
		{
			// Restarting from deltaTime rather than zero means that at 0.016 s frames the next
			// send comes after 12 more frames (13 × 0.016 = 0.208).
			SendTrunTime = Time.deltaTime;
			NewGameTurnToReq Data = new NewGameTurnToReq();
			Data.userId = PlayerData.userId;
			Data.position = Util.Vector3ToList(transform.position);
			Data.rotation = Util.Vector3ToList(transform.eulerAngles);
			Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
			MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.TURN_TO_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));
		}
		ChangeCameraRotY();
	}

	void OnTouchPadEnd()
	{
		// A final turn request reports the resting orientation when the drag ends.
		if(!IsMove && !IsLockEvent)
		{
			NewGameTurnToReq Data = new NewGameTurnToReq();
			Data.userId = PlayerData.userId;
			Data.position = Util.Vector3ToList(transform.position);
			Data.rotation = Util.Vector3ToList(transform.eulerAngles);
			Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
			MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.TURN_TO_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));
		}
		// Keeps the camera's local yaw at zero, so horizontal facing comes only from the rig's
		// rotation.
		ChangeCameraRotY();
	}

	void ChangeCameraRotY()
	{
		if(MainC == null) MainC = GameObject.Find("Game Duplicate Main Camera").GetComponent<Camera>();
		Vector3 Rot = MainC.transform.localEulerAngles;
		Rot.y = 0;//摄像机不能跟随角色自身转向
		MainC.transform.localEulerAngles = Rot;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();

		//成功后主动发送请求
		if(IsAutoSendPosMessage)
		{
			// Inside FixedUpdate, deltaTime is the fixed step, so with a 0.02 s step a move
			// request goes out every 10 steps.
			SendMessageTime += Time.deltaTime;
			if(SendMessageTime >= SendMessageTimer && Model)
			{
				// Updating CurDic here stops JoystickMove from resending the same direction
				// straight away.
				CurDic = Model.forward;
				NewGameMoveReq Data = new NewGameMoveReq();
				Data.userId = PlayerData.userId;
				Data.position = Util.Vector3ToList(transform.position);
				Data.rotation = Util.Vector3ToList(transform.eulerAngles);
				Data.modelRotation = Util.Vector3ToList(Model.eulerAngles);
				Data.moveDirection = Util.Vector3ToList(Model.forward);
				MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.MOVE_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", LitJson.JsonMapper.ToJson(Data)));
				SendMessageTime = 0.0f;
			}
		}
	}
}
