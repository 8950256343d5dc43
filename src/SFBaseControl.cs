/*
 * Drives one snowball-fight character in Unity. It places the character, builds its model and
 * colliders on the first role assignment, and switches its animation state through a
 * SnowActionManager. It also fires pooled snowballs and reports hits to the server. ChangeRole
 * stores the player data, sets up components lazily through ChangeRoleData, then replays the
 * server's action code through SetActionCurrentState, whose targets are empty virtual hooks for
 * subclasses. CurAniName guards most state methods so a repeated request does not restart an
 * animation. Pooled objects borrowed here are handed back under PropRoot by RemoveSelfEffect,
 * which OnDestroy calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Avatar;
using LitJson;
using System.Diagnostics;

public class SFBaseControl : MonoBehaviour
{
	/// <summary>
	/// Tags each fired snowball, selects the Animator whose parent name contains it, and is matched
	/// against a hit snowball's PlayerName to skip self-hits.
	/// </summary>
	public string ObjName;
	public Transform Model;
	public Animator CurAni;
	public Transform ShootPoint;
	public BoxCollider CurCollider;
	public NewGamePlayerBaseData PlayerData;
	public bool IsHelpUnfreezeing;
	/// <summary>
	/// Set by Icebound and cleared by Unfreeze and Idle; while true, SendAttackResult reports
	/// nothing.
	/// </summary>
	public bool IsIcebound;
	/// <summary>
	/// While true, Update snaps the height to the ground every frame; InitPosAndRot clears it 0.1 s
	/// later through StopCheckUpPos.
	/// </summary>
	public bool IsUseRayHeight;
	/// <summary>
	/// Read from config entry 1 in InitConfig and multiplied by shootDir in Shoot, so a non-unit
	/// direction also scales the speed.
	/// </summary>
	public float SnowMoveSpeed;

	/// <summary>
	/// Defaults only until Start calls InitConfig, which overwrites both values from config entry
	/// 1.
	/// </summary>
	protected float PlayerMoveSpeed = 5f;//跑动移速
	protected float PlayerWalkMoveSpeed = 2.5f;//坡道行走移速

	protected string Snowball = "Snowball";
	protected string GroundLayer = "Ground";
	protected Coroutine CurStopCheckYTimer;
	/// <summary>
	/// Fallback timer for the attack; it is stopped by AttackFinish, by a new Attack and by
	/// RemoveSelfEffect.
	/// </summary>
	protected Coroutine CurAttackTimer;
	/// <summary>
	/// Reset to 0 by FixedUpdate whenever the layer 0 clip name does not contain "Thaw".
	/// </summary>
	protected long UnfreezeId;
	protected Transform HandSnowball;
	/// <summary>
	/// Last state requested through CurAM; methods compare against it so the same animation is not
	/// replayed.
	/// </summary>
	protected ActionType CurAniName;
	protected CharacterController CurCC;
	protected GameObject InvincibleEffect;
	protected AvatarCharacterControl CurACC;
	protected SnowActionManager CurAM;
	protected bool IsMove;
	protected bool IsPauseChangeY;
	protected bool IsCheckStopMove;//停止移动后监测雪球碰撞产生的位移
	protected bool IsLockEvent;
	protected bool IsInvincible;
	protected Vector3 EndPos;
	protected string[] AnimationNameArray = new string[] { "Idle", "Run", "Icebound", "Attack", "HelpUnfreeze", "ReadyAttack", "RunReadyAttack", "Unfreeze" };


	/// <summary>
	/// 初始化位置
	/// </summary>
	/// <param name="pos">挂载角色的空物体的局部坐标</param>
	/// <param name="parentRot">挂载角色的空物体的局部旋转</param>
	/// <param name="modelRot">角色模型的局部旋转</param>
	public void InitPosAndRot(Vector3 pos, Vector3 parentRot, Vector3 modelRot, bool isCheckHeight = true)
	{
		IsPauseChangeY = true;
		EndPos = pos;
		IsCheckStopMove = true;
		transform.Position(pos);
		transform.LocalRotation(Quaternion.Euler(parentRot));
		if (Model)
		{
			Model.LocalRotation(Quaternion.Euler(modelRot));
		}
		IsUseRayHeight = isCheckHeight;
		// Stopping the previous timer gives every placement a full 0.1 s of height snapping; an
		// older timer would otherwise clear IsUseRayHeight early.
		if (CurStopCheckYTimer != null)
		{
			StopCoroutine(CurStopCheckYTimer);
		}
		CurStopCheckYTimer = StartCoroutine(StopCheckUpPos());

		IsPauseChangeY = false;
	}

	/// <summary>
	/// PlayerData must be stored first because ChangeRoleData reads gender, the invincible flag and
	/// actionCode from it; the message goes out last, after the character is built.
	/// </summary>
	public virtual void ChangeRole(NewGamePlayerBaseData playerData)
	{
		PlayerData = playerData;
		IsInvincible = PlayerData.extends.invincible;
		ChangeRoleData();
		MsgMgr.SendMessage(GameEventID.SnowballFightChangeRole, PlayerData);
	}

	public virtual void IdleStart()
	{
		Idle();
	}

	/// <summary>
	/// AttackFinishTimer can also call this; stopping the coroutine keeps a pending timer from
	/// running it a second time.
	/// </summary>
	public virtual void AttackFinish()
	{
		if (CurAttackTimer != null)
		{
			StopCoroutine(CurAttackTimer);
		}
		CurAni.SetBool("Attack", false);
		IsCheckStopMove = true;
		IsLockEvent = false;
	}

	public virtual void UnfreezeFinish()
	{
		IsLockEvent = false;
	}

	public void InvincibleFinish()
	{
		IsInvincible = false;
		CheckInvincibleEffect(IsInvincible);
	}

	/// <summary>
	/// Pops a pooled snowball and restores any Rigidbody, SphereCollider or SFCheckCollider it
	/// lacks, because IsShowHandSnowball strips these from the held ball. With SnowMoveSpeed 10 and
	/// shootDir (0,0,1), the velocity becomes (0,0,10).
	/// </summary>
	public void Shoot(string snowballId, Vector3 pos, Vector3 rot, Vector3 shootDir)
	{
		Transform snowball = ObjectPool.Instance.Pop(PoolObjectType.Fx_SnowBall).transform;
		Rigidbody rigidbody = snowball.GetComponent<Rigidbody>();
		if (!rigidbody)
		{
			rigidbody = snowball.gameObject.AddComponent<Rigidbody>();
		}
		if (!snowball.GetComponent<SphereCollider>())
		{
			snowball.gameObject.AddComponent<SphereCollider>();
		}
		SFCheckCollider checkCollider = snowball.GetComponent<SFCheckCollider>();
		if (!checkCollider)
		{
			checkCollider = snowball.gameObject.AddComponent<SFCheckCollider>();
		}
		// Team is taken from extends.role, so the hit check knows the shooter's side and userId.
		checkCollider.InitShootInfo(snowballId, ObjName, (TeamType)PlayerData.extends.role, PlayerData.userId);
		snowball.position = pos;
		snowball.eulerAngles = rot;
		rigidbody.velocity = Vector3.zero;
		rigidbody.velocity = SnowMoveSpeed * shootDir;
	}

	public void SendAttackResult(SFCheckCollider checkCollider)
	{
		// A hit is reported only if the snowball's PlayerName does not contain this ObjName and
		// the target is neither invincible nor frozen.
		if (!checkCollider.PlayerName.Contains(ObjName) && !IsInvincible && !IsIcebound)
		{
			List<SFTransformData> playerList = new List<SFTransformData>();
			SFTransformData playerData = new SFTransformData();
			playerData.userId = PlayerData.userId;
			playerData.position = transform.position.Vector3ToList();
			playerData.rotation = transform.eulerAngles.Vector3ToList();
			playerData.modelRotation = Model.eulerAngles.Vector3ToList();
			playerList.Add(playerData);
			SFAttackResultReq req = new SFAttackResultReq();
			req.userId = checkCollider.UserId;
			req.snowballId = checkCollider.SnowballId;
			req.target = playerList;
			// The request carries the shooter's userId and snowballId plus this target's current
			// pose; the header carries the roomId as a small JSON string.
			BaseMsg msg = new BaseMsg(NewTcpMsgType.SF_ATTACK_RESULT_REQUEST, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}", JsonMapper.ToJson(req));
			NetMain.Instance.Send(msg);
		}
	}

	/// <summary>
	/// With no assigned shoot point, creates a placeholder under Model at a fixed offset;
	/// RemoveSelfEffect and Attack reset it to the same offset.
	/// </summary>
	public Transform GetShootPoint()
	{
		if (!ShootPoint)
		{
			UnityEngine.Debug.Log("美术提供资源后修改雪球发射挂点");
			ShootPoint = new GameObject("临时发射点").transform;
			ShootPoint.SetParent(Model, false);
			ShootPoint.LocalPosition(new Vector3(0.42f, 1.47f, 0.21f));
			ShootPoint.LocalRotation(Quaternion.Euler(Vector3.zero));
		}
		return ShootPoint;
	}

	protected virtual void Awake()
	{

	}

	protected virtual void OnDestroy()
	{
		RemoveSelfEffect();
	}

	/// <summary>
	/// Reparents the hand snowball and invincible effect under PropRoot before pushing them back to
	/// the pool, so they do not go down with this object when OnDestroy runs.
	/// </summary>
	public virtual void RemoveSelfEffect()
	{
		if (CurAni)
		{
			CurAni.SetBool("Attack", false);
		}
		if (HandSnowball)
		{
			HandSnowball.transform.SetParent(SFManager.Instance.PropRoot.transform, false);
			ObjectPool.Instance.Push(PoolObjectType.Fx_SnowBall, HandSnowball.gameObject);
			HandSnowball = null;
		}
		if (InvincibleEffect)
		{
			InvincibleEffect.transform.SetParent(SFManager.Instance.PropRoot.transform, false);
			ObjectPool.Instance.Push(PoolObjectType.Fx_Invincible, InvincibleEffect);
			InvincibleEffect = null;
		}
		// CurACC is assigned in the ClonePlayerModel callback in ChangeRoleData.
		CurACC.StopFreeze();
		if (CurAttackTimer != null)
		{
			StopCoroutine(CurAttackTimer);
		}
		GetShootPoint().LocalPosition(new Vector3(0.42f, 1.47f, 0.21f));
		GetShootPoint().LocalRotation(Quaternion.Euler(Vector3.zero));
	}

	protected virtual void Start()
	{
		GetShootPoint();
		InitConfig();
	}

	private IEnumerator StopCheckUpPos()
	{
		yield return new WaitForSeconds(0.1f);
		IsUseRayHeight = false;
	}

	protected virtual void InitConfig()
	{
		// Speeds come from the entry keyed 1 of the snowball-fight config.
		SnowballFightConfig data = MonoSingleton<GameCache>.Instance.SnowballFightDataDic[1];
		SnowMoveSpeed = data.SnowMoveSpeed;
		PlayerMoveSpeed = data.PlayerMoveSpeed;
		PlayerWalkMoveSpeed = data.PlayerWalkMoveSpeed;
	}

	/// <summary>
	/// The setup block runs only on the first call, detected by CurCC being unset; later calls only
	/// refresh the effect and the action state.
	/// </summary>
	protected virtual void ChangeRoleData()
	{
		if (!CurCC)
		{
			// Gender 0 and 1 clone the male model; any higher value clones the female model.
			SFManager.Instance.ClonePlayerModel(PlayerData.gender <= 1 ? AvatarGender.Male : AvatarGender.Female, ObjName, transform, (control) =>
			{
				CurACC = control;
			});
			CurCC = GetComponent<CharacterController>();
			CurCollider = GetComponent<BoxCollider>();
			CurCollider.isTrigger = true;

			// Capsule and trigger box share a centre 0.91 up and height 1.66, so both span about
			// 0.08 to 1.74; the box is a trigger, so it reports overlaps without blocking
			// movement.
			CurCC.center = new Vector3(0f, 0.91f, 0f);
			CurCC.radius = 0.22f;
			CurCC.height = 1.66f;
			CurCollider.center = new Vector3(0f, 0.91f, 0f);
			CurCollider.size = new Vector3(0.41f, 1.66f, 0.26f);
			// Includes inactive children and keeps the first Animator whose parent name contains
			// ObjName, which is the cloned model.
			Animator[] aniArr = GetComponentsInChildren<Animator>(true);
			for (int i = 0; i < aniArr.Length; i++)
			{
				if (aniArr[i].transform.parent.name.Contains(ObjName))
				{
					CurAni = aniArr[i];
					break;
				}
			}
			CurAni.applyRootMotion = false;
			// As with the model choice above, gender values above 1 get B, and 0 or 1 get A.
			string aniControlPath = PlayerData.gender > 1 ? "B_Snow_Control" : "A_Snow_Control";
			CurAni.runtimeAnimatorController = (RuntimeAnimatorController)ResLoader.Load(SFManager.AnimatorControlPath + aniControlPath, false);
			CurAM = CurAni.gameObject.AddComponent<SnowActionManager>();
			Model = CurAni.transform;
			//模型绑定动画事件监听
			if (!Model.gameObject.GetComponent<SFAnimationEvent>())
			{
				Model.gameObject.AddComponent<SFAnimationEvent>();
			}
		}
		// Forces Idle before replaying the server's action code, so codes with no case in
		// SetActionCurrentState leave the character idle.
		CheckInvincibleEffect(IsInvincible);
		IsMove = false;
		CurAniName = ActionType.Idle;
		if (CurAM)
		{
			CurAM.Play(SnowActionType.Idle);
		}
		SetActionCurrentState((ActionType)PlayerData.extends.actionCode);
	}

	/// <summary>
	/// Idempotent: pops the effect only when none is held and returns it only when one is.
	/// </summary>
	private void CheckInvincibleEffect(bool isShow)
	{
		if (isShow)
		{
			if (!InvincibleEffect)
			{
				InvincibleEffect = ObjectPool.Instance.Pop(PoolObjectType.Fx_Invincible);
				InvincibleEffect.transform.SetParent(Model, false);
				InvincibleEffect.transform.LocalPosition(Vector3.zero);
				InvincibleEffect.transform.LocalScale(Vector3.one);
			}
		}
		else
		{
			if (InvincibleEffect)
			{
				InvincibleEffect.transform.SetParent(SFManager.Instance.PropRoot.transform, false);
				ObjectPool.Instance.Push(PoolObjectType.Fx_Invincible, InvincibleEffect);
				InvincibleEffect = null;
			}
		}
	}

	/// <summary>
	/// Only ReadyIdle, Icebound, HelpUnfreeze, Run and the four Ready directions are dispatched;
	/// any other code does nothing.
	/// </summary>
	protected void SetActionCurrentState(ActionType action)
	{
		switch (action)
		{
			case ActionType.ReadyIdle:
				ReadyIdel();
				break;
			case ActionType.Icebound:
				IceboundStart();
				break;
			case ActionType.HelpUnfreeze:
				HelpUnfreezeStart();
				break;
			case ActionType.Run:
			case ActionType.ReadyUp:
			case ActionType.ReadyDown:
			case ActionType.ReadyLeft:
			case ActionType.ReadyRight:
				MoveStart(action);
				break;
		}
	}

	protected virtual void IceboundStart()
	{
	}

	protected virtual void HelpUnfreezeStart()
	{
	}

	protected virtual void MoveStart(ActionType action)
	{
	}

	protected virtual void ReadyIdel()
	{
	}

	/// <summary>
	/// Ready moves are checked on animator layer 1 and plain running on layer 0. If the wanted clip
	/// is already playing or a transition is under way, the state is not replayed; only the move
	/// flag and the hand snowball are updated.
	/// </summary>
	protected virtual void JoystickMoveStart(bool isReady, ActionType action)
	{
		if (CurAM)
		{
			if (isReady)
			{
				if (GetCurAnimationName(1).Contains(action.ToString()) || CurAni.IsInTransition(1))
				{
					IsMove = true;
					IsShowHandSnowball(isReady);
					return;
				}
				switch (action)
				{
					case ActionType.ReadyUp:
						CurAM.Play(SnowActionType.ReadyUp);
						CurAniName = action;
						break;
					case ActionType.ReadyDown:
						CurAM.Play(SnowActionType.ReadyDown);
						CurAniName = action;
						break;
					case ActionType.ReadyLeft:
						CurAM.Play(SnowActionType.ReadyLeft);
						CurAniName = action;
						break;
					case ActionType.ReadyRight:
						CurAM.Play(SnowActionType.ReadyRight);
						CurAniName = action;
						break;
				}
			}
			else
			{
				if (!GetCurAnimationName(0).Contains(ActionType.Run.ToString()) && !CurAni.IsInTransition(0))
				{
					CurAM.Play(SnowActionType.Run);
					CurAniName = ActionType.Run;
				}
			}
		}
		IsMove = true;
		IsShowHandSnowball(isReady);
	}

	protected virtual void JoystickMove(Vector2 dic, bool isReady, ActionType action)
	{
		JoystickMoveStart(isReady, action);
	}

	/// <summary>
	/// Returns to ReadyIdle or Idle depending on whether the player is aiming, and hides or shows
	/// the hand snowball to match.
	/// </summary>
	protected virtual void JoystickMoveEnd(bool isReady)
	{
		if (CurAM)
		{
			if (isReady)
			{
				if (CurAniName != ActionType.ReadyIdle)
				{
					CurAM.Play(SnowActionType.ReadyIdle);
					CurAniName = ActionType.ReadyIdle;
				}
			}
			else
			{
				if (CurAniName != ActionType.Idle)
				{
					CurAM.Play(SnowActionType.Idle);
					CurAniName = ActionType.Idle;
				}
			}
		}
		IsMove = false;
		IsShowHandSnowball(isReady);
	}

	protected virtual void ReadyAttack()
	{
		if (CurAM && CurAniName != ActionType.ReadyIdle)
		{
			CurAM.Play(SnowActionType.ReadyIdle);
			IsMove = false;
			IsShowHandSnowball(true);
			CurAniName = ActionType.ReadyIdle;
		}
	}

	/// <summary>
	/// Locks events and starts the freeze visual through CurACC; Unfreeze or Idle clears IsIcebound
	/// again.
	/// </summary>
	public virtual void Icebound()
	{
		if (CurAM && CurAniName != ActionType.Icebound)
		{
			CurAM.Play(SnowActionType.Icebound);
			IsMove = false;
			IsIcebound = true;
			IsLockEvent = true;
			IsShowHandSnowball(false);
			CurAniName = ActionType.Icebound;
			CurACC.PlayFreeze();
		}
	}
	/// <summary>
	/// Unfreezing grants invincibility. The effect is shown even when the guard skips the rest, for
	/// example when Unfreeze is already the current state.
	/// </summary>
	protected virtual void Unfreeze()
	{
		if (CurAM && CurAniName != ActionType.Unfreeze)
		{
			CurAM.Play(SnowActionType.Unfreeze);
			IsMove = false;
			IsIcebound = false;
			IsLockEvent = false;
			IsInvincible = true;
			IsHelpUnfreezeing = false;
			IsShowHandSnowball(false);
			CurAniName = ActionType.Unfreeze;
			CurACC.StopFreeze();
		}
		CheckInvincibleEffect(true);
	}

	/// <summary>
	/// Uses the first controller clip whose name contains "Attack". With a 0.8 s clip,
	/// AttackFinishTimer calls AttackFinish after 0.9 s. A FinishEvent is added at the clip end
	/// only if none exists, because the clip is shared across attacks.
	/// </summary>
	protected virtual void Attack()
	{
		if (CurAM && CurAniName != ActionType.Attack)
		{
			GetShootPoint().LocalPosition(new Vector3(0.42f, 1.47f, 0.21f));
			GetShootPoint().LocalRotation(Quaternion.Euler(Vector3.zero));
			CurAM.Play(SnowActionType.Attack);
			IsMove = false;
			IsLockEvent = true;
			IsShowHandSnowball(true);
			CurAniName = ActionType.Attack;
			foreach (AnimationClip clip in CurAni.runtimeAnimatorController.animationClips)
			{
				if (clip.name.Contains("Attack"))
				{
					if (CurAttackTimer != null)
					{
						StopCoroutine(CurAttackTimer);
					}
					CurAttackTimer = StartCoroutine(AttackFinishTimer(clip.length + 0.1f));
					foreach (UnityEngine.AnimationEvent ani in clip.events)
					{
						if (ani.functionName.Contains("FinishEvent"))
						{
							return;
						}
					}
					UnityEngine.AnimationEvent evt = new UnityEngine.AnimationEvent();
					evt.functionName = "FinishEvent";
					evt.time = clip.length;
					clip.AddEvent(evt);
					return;
				}
			}
		}
	}

	private IEnumerator AttackFinishTimer(float time)
	{
		yield return new WaitForSeconds(time);
		AttackFinish();
	}

	protected virtual void HelpUnfreeze()
	{
		if (CurAM && CurAniName != ActionType.HelpUnfreeze)
		{
			CurAM.Play(SnowActionType.Thaw);
			IsMove = false;
			IsShowHandSnowball(false);
			CurAniName = ActionType.HelpUnfreeze;
		}
	}

	protected virtual void Idle()
	{
		if (CurAM && CurAniName != ActionType.Idle)
		{
			CurAM.Play(SnowActionType.Idle);
			IsMove = false;
			IsIcebound = false;
			IsInvincible = false;
			IsHelpUnfreezeing = false;
			IsShowHandSnowball(false);
			CurAniName = ActionType.Idle;
		}
	}

	protected virtual void Update()
	{
		CheckUpPos();
	}

	/// <summary>
	/// Runs the subclass collision check each physics step and drops UnfreezeId once the thaw clip
	/// is no longer playing.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		CheckCollision();
		if (!GetCurAnimationName().Contains(SnowActionType.Thaw.ToString()))
		{
			UnfreezeId = 0;
		}
	}
	protected virtual void CheckCollision()
	{

	}

	/// <summary>
	/// Returns an empty string when there is no Animator or no clip on that layer, so callers'
	/// Contains checks fail.
	/// </summary>
	protected string GetCurAnimationName(int layer = 0)
	{
		string name = "";
		if (CurAni)
		{
			AnimatorClipInfo[] info = CurAni.GetCurrentAnimatorClipInfo(layer);
			if (info.Length > 0)
			{
				name = info[0].clip.name;
			}
		}
		return name;
	}

	/// <summary>
	/// On first use, pops a pooled snowball and destroys its Rigidbody, collider and hit checker,
	/// so the held ball neither falls nor registers hits. It is then attached to the right finger
	/// bone and hidden; later calls only toggle its visibility when the requested state differs.
	/// </summary>
	public void IsShowHandSnowball(bool isShow)
	{
		if (Model)
		{
			if (!HandSnowball)
			{
				HandSnowball = ObjectPool.Instance.Pop(PoolObjectType.Fx_SnowBall).transform;
				Rigidbody rigidbody = HandSnowball.GetComponent<Rigidbody>();
				if (rigidbody)
				{
					Destroy(rigidbody);
				}
				SphereCollider collider = HandSnowball.GetComponent<SphereCollider>();
				if (collider)
				{
					Destroy(collider);
				}
				SFCheckCollider check = HandSnowball.GetComponent<SFCheckCollider>();
				if (check)
				{
					Destroy(check);
				}
				HandSnowball.SetParent(Model.Find("Bip001").SeekTrans("Bip001 R Finger2"), false);
				HandSnowball.LocalPosition(Vector3.zero);
				HandSnowball.Hide();
			}
			if (isShow != HandSnowball.gameObject.activeSelf)
			{
				UnityEngine.Debug.Log("美术提供资源后修改雪球在手上的挂点");
				HandSnowball.gameObject.SetActive(isShow);
				HandSnowball.LocalPosition(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Casts 10000 units down from 1000 above, against the Ground layer only; with ground hit at y
	/// = 2, the character's y becomes 3.
	/// </summary>
	protected void CheckUpPos()
	{
		if (IsUseRayHeight)
		{
			RaycastHit hitInfo;
			if (Physics.Raycast(transform.position + new Vector3(0, 1000, 0), Vector3.down, out hitInfo, 10000f, LayerMask.GetMask(GroundLayer)))
			{
				Vector3 pos = transform.position;
				pos.y = hitInfo.point.y + 1f;
				transform.position = pos;
			}
		}
	}
}
