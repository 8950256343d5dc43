/*
 * Base behaviour for a networked player character that a role-2 attacker can turn from role 1 into
 * role 2. On Start it reads config row 1 for the attack cone, move speed and wall-check ray
 * points. On its first role change it clones the model, sizes the colliders and picks an animator
 * controller by gender and role. Run, idle, shapeshift and attack states are driven through
 * Animator triggers, and pooled effects are attached while transforming. The character is snapped
 * onto the Ground layer by a downward raycast for a short time after each InitPosAndRot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class NGBaseControl : MonoBehaviour {

    /// <summary>
    /// extends.role 1 gets civilian speed, and role 2 loads the monster animator controllers and
    /// transformation effects.
    /// </summary>
    public NewGamePlayerBaseData PlayerData = new NewGamePlayerBaseData();
    /// <summary>
    /// Default until ChangeMoveSpeed replaces it from config.
    /// </summary>
    protected float PlayerMoveSpeed = 5;

    public Transform Model;
    /// <summary>
    /// Handle of the shapeshift-end timer, stopped before a new one starts and in RemoveSelfEffect.
    /// </summary>
    protected Coroutine CurAnimatorTimer;
    /// <summary>
    /// Handle of the StopCheckUpPos delay, restarted by InitPosAndRot so only the latest one runs.
    /// </summary>
    protected Coroutine CurStopCheckYTimer;
    public Animator CurAni;
    /// <summary>
    /// Mirrors the last state requested, taken from AnimationNameArray.
    /// </summary>
    protected string CurAniName;


    protected CharacterController CurCC;
    public BoxCollider CurCollider;
    public string Name = "";
    public int GoldNum = 0;
    public int KillNum = 0;
    /// <summary>
    /// Both cone values are defaults until InitConfig loads them.
    /// </summary>
    protected float AttackRadius = 5;
    protected float AttackAngle = 60;

    protected string BulletLayer = "Bullet";
    protected string PropLayer = "Prop";
    protected string PlayerLayer = "Player";
    protected string GroundLayer = "Ground";


    /// <summary>
    /// Set while shapeshifting or attacking, and cleared by AttackFinish, ShapeshiftingFinish or
    /// the run-start transform path.
    /// </summary>
    protected bool IsLockEvent;
    protected bool IsMove;

    protected bool IsPauseChangeY;
    protected bool IsCheckStopMove;
    protected Vector3 EndPos;


    /// <summary>
    /// Index 0 is Idle, 1 Run, 2 Shapeshifting and 3 Attack, as used for CurAniName.
    /// </summary>
    protected string[] AnimationNameArray = new string[] { "Idle", "Run", "Shapeshifting", "Attack" };


    /// <summary>
    /// Gates CheckUpPos in every Update, and StopCheckUpPos clears it 0.1 s after InitPosAndRot.
    /// </summary>
    public bool IsUseRayHeight;


    /// <summary>
    /// Empty marker transforms under Model; an attacker's IsHaveWall casts rays from these points.
    /// </summary>
    protected List<Transform> CheckPointList = new List<Transform>();

    public bool IsRebuildPlayer;


    /// <summary>
    /// A non-null Fx_FootObj marks that the role-2 effects are attached, so ChangeRoleData,
    /// JoystickMoveStart and the shapeshift timer all check it before transforming.
    /// </summary>
    protected GameObject Fx_WingObj;
    protected GameObject Fx_FootObj;


    //修改移动速度
    public void ChangeMoveSpeed()
    {
        // Role 1 gets CivilianSpeed and any other role gets MonsterSpeed.
        NewGameConfig cd = MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1];
        PlayerMoveSpeed = PlayerData.extends.role == 1 ? cd.CivilianSpeed : cd.MonsterSpeed;

        // Each parsed offset becomes an empty child RayPos0, RayPos1 and so on under Model. The
        // list is appended to, never cleared, so each call adds another set.
        List<Vector3> point = Util.StrToVector3List(cd.RayPosition);

        for (int i = 0; i < point.Count; i++)
        {
            GameObject cubeObj = new GameObject("RayPos" + i);
            cubeObj.transform.SetParent(Model);
            cubeObj.transform.LocalPosition(point[i]);

            CheckPointList.Add(cubeObj.transform);
        }
    }

    //检测攻击事件
    public void CheckAttackRange()
    {
        //玩家攻击
        NewGameAttackReq czq = new NewGameAttackReq();
        // The list starts empty, so the request is still sent when nobody is hit.
        czq.targetUserIds = new List<long>();
        czq.userId = PlayerData.userId;
        czq.position = Util.Vector3ToList(transform.position);
        czq.rotation = Util.Vector3ToList(transform.eulerAngles);
        // modelRotation is left unset when there is no Model.
        if (Model)
        {
            czq.modelRotation = Util.Vector3ToList(Model.transform.eulerAngles);
        }


        for (int i = 0; i < NGManager.Instance.OtherPlayerList.Count; i++)
        {
            NGOtherPlayerControl ngopC = NGManager.Instance.OtherPlayerList[i];
            // Only role-1 players inside the radius and angle cone are candidates.
            if (ngopC.PlayerData.extends.role == 1 && Util.IsCanAttack(Model, ngopC.Model, AttackRadius, AttackAngle, true))
            {
                // A target counts as hidden only when every one of its check rays hits a wall.
                if (IsHaveWall(ngopC))
                {
                    continue;
                }

                // The coin effect is pooled, so its BaseEffectEventControl is added only the first
                // time the object is used.
                GameObject coinObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Jump);
                if (!coinObj.GetComponent<BaseEffectEventControl>())
                {
                    coinObj.AddComponent<BaseEffectEventControl>().SetEffectType(PoolObjectType.Fx_Coin_Jump, coinObj);
                }
                coinObj.transform.Position(Model.position);

                czq.targetUserIds.Add(ngopC.PlayerData.userId);

                // The hit player is transformed locally right away, before the server replies.
                ngopC.StartShapeshifting(RoleType.Monster);
            }
        }

        // One request carries all targets, with the room id in the header JSON.
        MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.ATTACK_REQUEST,
            Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + "}",
            LitJson.JsonMapper.ToJson(czq)));


        // The same request also goes out as a local NewGameChangeRole event.
        MsgMgr.SendMessage(GameEventID.NewGameChangeRole, new object[] { czq });
    }

    //检测打击墙壁
    private bool IsHaveWall(NGBaseControl baseC)
    {
        List<Transform> cubeList_ = baseC.CheckPointList;

        int wallCount = 0;
        for (int i = 0; i < cubeList_.Count; i++)
        {
            Vector3 leftFirePosition = cubeList_[i].position;

            // Each ray runs from a target's check point toward the attacker's BBA_Mouth_Lip_down
            // bone under Bip001 and is limited to AttackRadius on the Wall layer.
            Vector3 rayDir = Model.Find("Bip001").transform.SeekTrans("BBA_Mouth_Lip_down").position - cubeList_[i].position;

            if (Physics.Raycast(new Ray(leftFirePosition, rayDir.normalized), AttackRadius, LayerMask.GetMask("Wall")))
            {
                wallCount ++;
            }
        }

        // With 3 points and 2 blocked, wallCount 2 is not 3, so the result is false and the attack
        // lands. An empty list gives 0 equal to 0, which returns true.
        if (wallCount != cubeList_.Count)
        {
            return false;
        }

        return true;
    }

    //更换服装
    public void ChangeAppearance ()
    {
        Debug.Log("~~~~~~~~~~~~~~~~~换装~~~~~~~~~~~~~~~~~~");
    }

    //变身
    public virtual void ChangeRole(RoleType type) {
        // The role is stored before ChangeRoleData, which reads it to choose controllers and
        // effects. The event carries PlayerData.
        PlayerData.extends.role = (int)type;
        ChangeRoleData();
        MsgMgr.SendMessage(GameEventID.NewGameChangeRole, new object[] { PlayerData });
    }

    public virtual void StartShapeshifting(RoleType type)
    {
        // Events are locked before the role change so input is held during the transformation.
        IsLockEvent = true;
        ChangeRole(type);
    }


    //变身效果
    public virtual void ShapeshiftingShowEffect()
    {
        GameObject obj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Dead2);
        obj.transform.Position(transform.position);
        obj.transform.rotation = transform.rotation;
        // The event component goes on the child fx_mat_radial_d_03_m but is given the pooled root
        // object.
        Transform fxTrans = obj.transform.SeekTrans("fx_mat_radial_d_03_m");
        if (!fxTrans.GetComponent<BaseEffectEventControl>())
        {
            fxTrans.gameObject.AddComponent<BaseEffectEventControl>()
                .SetEffectType(PoolObjectType.Fx_Dead2, obj);
        }

        // Foot and wing are attached only when missing, so repeated calls do not stack them. The
        // wing follows the Bip001 Spine2 bone.
        if (!Fx_FootObj)
        {
            Fx_FootObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Foot);
            Fx_FootObj.transform.SetParent(transform, false);

            Fx_WingObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Wing);
            Fx_WingObj.transform.SetParent(Model.Find("Bip001").transform.SeekTrans("Bip001 Spine2"), false);
        }
    }


    public virtual void AttackFinish()
    {
        IsLockEvent = false;
    }

    public virtual void ShapeshiftingFinish()
    {
        // The effects are shown before events are unlocked.
        ShapeshiftingShowEffect();
        IsLockEvent = false;
    }

    protected virtual void Awake()
    {



    }

    protected virtual void OnDestroy()
    {
        RemoveSelfEffect();
    }

    /// <summary>
    /// Each effect is reparented to PropRoot before being pushed back, so it is not destroyed along
    /// with this character. The field is nulled so later checks see no effects.
    /// </summary>
    public virtual void RemoveSelfEffect()
    {
        if (Fx_FootObj)
        {
            Fx_FootObj.transform.SetParent(NGManager.Instance.PropRoot.transform, false);
            Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Foot, Fx_FootObj);
            Fx_FootObj = null;
        }

        if (Fx_WingObj)
        {
            Fx_WingObj.transform.SetParent(NGManager.Instance.PropRoot.transform, false);
            Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Wing, Fx_WingObj);
            Fx_WingObj = null;
        }

        if (CurAnimatorTimer != null)
        {
            StopCoroutine(CurAnimatorTimer);
        }
    }

    //游戏开始
    protected virtual void Start()
    {
        // Config is loaded in Start, after Awake.
        InitConfig();
    }

    IEnumerator StopCheckUpPos()
    {
        //屏蔽变身后遇到的卡住事件
        yield return new WaitForSeconds(0.1f);
        IsUseRayHeight = false;
    }

    //读取配置表
    protected virtual void InitConfig()
    {
        // Row 1 of the config is read. The attack cone is set before ChangeMoveSpeed builds the
        // check points.
        NewGameConfig cd = MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1];
        AttackRadius = cd.AttackRadius;
        AttackAngle = cd.AttackAngle;

        ChangeMoveSpeed();
    }

    //变身数据初始化
    protected virtual void ChangeRoleData()
    {
        //如果没数据  加载数据
        if (!CurCC)
        {
            // This runs only while no CharacterController is cached, i.e. on the first role
            // change. Gender 1 or lower maps to enum value 1, and anything else maps to 0.
            NGManager.Instance.ClonePlayerModel(
                (Avatar.AvatarGender)(PlayerData.gender <= 1 ? 1 : 0), Name, transform);

            CurCC = GetComponent<CharacterController>();
            CurCollider = GetComponent<BoxCollider>();
            // The box is made a trigger, and both shapes get fixed sizes centred 0.91 up.
            CurCollider.isTrigger = true;

            CurCC.center = new Vector3(0, 0.91f, 0);
            CurCC.radius = 0.22f;
            CurCC.height = 1.66f;

            CurCollider.center = new Vector3(0, 0.91f, 0);
            CurCollider.size = new Vector3(0.41f, 1.66f, 0.26f);

            // The first Animator, inactive ones included, whose parent's name contains Name is
            // taken.
            Animator[] againArr = GetComponentsInChildren<Animator>(true);
            for (int i = 0; i < againArr.Length; i++)
            {
                if (againArr[i].transform.parent.name.Contains(Name))
                {
                    CurAni = againArr[i];
                    break;
                }
            }
            CurAni.applyRootMotion = false;

            string newAnimatorControllerName = "";
            // The controller is chosen by gender (1 or lower, or higher) and role (2 picks the
            // monster controllers).
            if (PlayerData.gender <= 1)
            {
                newAnimatorControllerName = PlayerData.extends.role == 2 ? "MonsterManAnimatorController" : "PlyaerNewManAnimatorController";
            }
            else
            {
                newAnimatorControllerName = PlayerData.extends.role == 2 ? "MonsterWomanAnimatorController" : "PlyaerNewWomanAnimatorController";
            }

            CurAni.runtimeAnimatorController = ResLoader.Load(NGManager.AnimatorControlPath + newAnimatorControllerName) as RuntimeAnimatorController;

            // Model becomes the animator's transform, so later bone lookups go through it.
            Model = CurAni.transform;

            if (!Model.gameObject.GetComponent<NewGameAnimationEvent>())
            {
                Model.gameObject.AddComponent<NewGameAnimationEvent>();
            }
        }
        else if (PlayerData.extends.role == 2)
        {
            // Later changes to role 2 only swap the controller of the first child Animator. Any
            // other role leaves the animator as it is.
            CurAni = GetComponentInChildren<Animator>(true);
            CurAni.applyRootMotion = false;

            string newAnimatorControllerName = PlayerData.gender <= 1 ? "MonsterManAnimatorController" : "MonsterWomanAnimatorController";
            CurAni.runtimeAnimatorController = ResLoader.Load(NGManager.AnimatorControlPath + newAnimatorControllerName) as RuntimeAnimatorController;
        }



        // On a first monster transformation the Fx_Dead burst plays, events lock only for the
        // local user, the shapeshift animation starts and movement stops.
        if (!Fx_FootObj && PlayerData.extends.role == 2)
        {
            if (!Model.GetComponent<NewGameAnimationEvent>())
            {
                Model.gameObject.AddComponent<NewGameAnimationEvent>();
            }

            GameObject obj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Dead);
            obj.transform.Position(transform.position);
            obj.transform.rotation = transform.rotation;
            Transform fxTrans = obj.transform.SeekTrans("fx_mat_ring_d_10");
            if (!fxTrans.GetComponent<BaseEffectEventControl>())
            {
                fxTrans.gameObject.AddComponent<BaseEffectEventControl>()
                    .SetEffectType(PoolObjectType.Fx_Dead, obj);
            }

            if (Singleton<BaseModel>.Instance.userId == PlayerData.userId)
            {
                IsLockEvent = true;
            }
            Shapeshifting();
            IsMove = false;
        }

        // CurAniName is reset to Idle on every path.
        CurAniName = AnimationNameArray[0];
    }

    //初始化 根据GameStart返回中的用户信息赋值
    public void InitPosAndRot(Vector3 pos, Vector3 parentRot, Vector3 modelRot, bool isCheckHeight = true)
    {
        // EndPos and IsCheckStopMove are set here alongside the pose.
        IsPauseChangeY = true;
        transform.Position(pos);
        EndPos = pos;
        IsCheckStopMove = true;
        transform.eulerAngles = parentRot;
        if (Model)
        {
            Model.eulerAngles = modelRot;
        }

        // Snapping stays on only until the restarted 0.1 s coroutine clears it.
        IsUseRayHeight = isCheckHeight;
        if (CurStopCheckYTimer != null)
        {
            StopCoroutine(CurStopCheckYTimer);
        }
        CurStopCheckYTimer = StartCoroutine(StopCheckUpPos());
        IsPauseChangeY = false;
    }

    protected virtual void JoystickMoveStart()
    {
        if (CurAni)
        {
            // Checking the clip name and transition stops Run from being re-triggered every frame.
            if (!GetCurAnimationName().Contains("Run") && !CurAni.IsInTransition(0))
            {
                CurAni.SetTrigger("Run");
                CurAniName = AnimationNameArray[1];
                //一般地面变身
                if (!Fx_FootObj && PlayerData.extends.role == 2)
                {
                    // A role-2 player without effects gets foot and wing here and is unlocked.
                    // Only the local user re-enables EasyTouch.
                    Fx_FootObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Foot);
                    Fx_FootObj.transform.SetParent(transform, false);

                    Fx_WingObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Wing);
                    Fx_WingObj.transform.SetParent(Model.Find("Bip001").transform.SeekTrans("Bip001 Spine2"), false);
                    IsLockEvent = false;

                    if (Singleton<BaseModel>.Instance.userId == PlayerData.userId)
                    {
                        MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, new object[] { true });
                    }
                }
            }

            // IsMove is set even when the trigger was skipped.
            IsMove = true;
        }
    }

    protected virtual void JoystickMoveEnd()
    {
        if (CurAni)
        {
            // Same guard as the run start, but for Idle.
            if (!GetCurAnimationName().Contains("Idle") && !CurAni.IsInTransition(0))
            {
                CurAni.SetTrigger("Idle");
                CurAniName = AnimationNameArray[0];
            }

            IsMove = false;
        }
    }

    protected virtual void JoystickMove(Vector2 dic)
    {
        // The base version ignores the direction and only makes sure the run state is on.
        JoystickMoveStart();
        return;
    }

    protected virtual void Shapeshifting()
    {
        if (CurAni)
        {
            IsMove = false;
            // Nothing happens if the current clip is already Shapeshifting.
            if (!GetCurAnimationName().Contains("Shapeshifting"))
            {
                CurAni.SetTrigger("Shapeshifting");
                CurAniName = AnimationNameArray[2];
                Model.gameObject.GetComponent<NewGameAnimationEvent>().SetActionType("Shapeshifting");
                            
                // The first clip whose name contains Shapeshifting sets a timer; a 2.0 s clip
                // waits 2.1 s.
                AnimationClip[] everys = CurAni.runtimeAnimatorController.animationClips;
                foreach (AnimationClip item in everys)
                {
                    if (item.name.Contains("Shapeshifting"))
                    {
                        if (CurAnimatorTimer != null)
                        {
                            StopCoroutine(CurAnimatorTimer);
                        }
                        CurAnimatorTimer = StartCoroutine(CheckIsShapeshiftingFinish(item.length + 0.1f));

                        UnityEngine.AnimationEvent[] animationEvents = item.events;
                        for (int i = 0; i < animationEvents.Length; i++)
                        {
                            // If the clip already has a ShapeshiftingFinish event, no second event
                            // is added to it.
                            if (animationEvents[i].functionName.Contains("ShapeshiftingFinish"))
                            {
                                return;
                            }
                        }

                        UnityEngine.AnimationEvent animationEvent = new UnityEngine.AnimationEvent();
                        animationEvent.functionName = "ShapeshiftingFinish";
                        // The event fires at the clip's last frame.
                        animationEvent.time = item.length;
                        item.AddEvent(animationEvent);
                        return;
                    }
                }
            }      
        }
    }

    IEnumerator CheckIsShapeshiftingFinish(float time)
    {
        yield return new WaitForSeconds(time);
        // Nothing happens if the effects were already attached by the animation event or by a run
        // start.
        if (!Fx_FootObj && PlayerData.extends.role == 2)
        {
            ShapeshiftingFinish();
        }
    }

    protected virtual void Attack()
    {
        if (CurAni)
        {
            if (!GetCurAnimationName().Contains("Attack") && !CurAni.IsInTransition(0))
            {
                // Events are locked and the Attack bool is set; AttackStart is an empty hook in
                // the base class.
                IsLockEvent = true;

                CurAni.SetBool("Attack", true);
                Model.gameObject.GetComponent<NewGameAnimationEvent>().SetActionType("Attack");
                CurAniName = AnimationNameArray[3];
                AttackStart();
            }

            // Movement stops even when the attack was not started.
            IsMove = false;
        }
    }

    protected virtual void AttackStart ()
    {

    }

    protected virtual void Update()
    {
        // Snaps to the ground each frame while IsUseRayHeight is set.
        CheckUpPos();
    }

    protected virtual void FixedUpdate()
    {
        // CheckCollision is an empty hook in the base class.
        CheckCollision();
    }




    //检测碰撞
    protected virtual void CheckCollision()
    {
        return;
    }

    //获取碰撞体积
    protected Vector3 GetBoxColliderRange(BoxCollider box)
    {
        // World size is scale times size per axis: scale (2,1,1) with size (0.41,1.66,0.26) gives
        // (0.82,1.66,0.26).
        Vector3 worldScale = box.GetWorldScale();
        var range = new Vector3(
         worldScale.x * box.size.x,
         worldScale.y * box.size.y,
         worldScale.z * box.size.z
        );
        return range;
    }

    //获取碰撞质心
    protected Vector3 GetBoxColliderCentrePosition(BoxCollider box)
    {
        // The local center is added as-is, without rotation or scale; position (0,0,0) with center
        // (0,0.91,0) gives (0,0.91,0).
        Vector3 centre = box.transform.position;
        centre.x += box.center.x;
        centre.y += box.center.y;
        centre.z += box.center.z;
        return centre;
    }

    //获取当前播放的动画名
    protected string GetCurAnimationName()
    {
        string name = "";
        if (CurAni)
        {
            // This reads the first clip of layer 0's current state, and returns an empty string
            // when there is no Animator.
            name = CurAni.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        }
        return name;
    }

    //检测摔落高度
    protected void CheckUpPos()
    {
        if (!IsUseRayHeight)
        {
            return;
        }

        RaycastHit hitInfo;
        // The ray starts 1000 above and reaches 10000 down on the Ground layer. Only y changes: a
        // hit at y=3 puts the character at y=4.
        if (Physics.Raycast(transform.position + new Vector3(0, 1000, 0), Vector3.down, out hitInfo, 10000, LayerMask.GetMask(GroundLayer)))
        {
            Vector3 vector3 = transform.position;
            vector3.y = hitInfo.point.y + 1;
            transform.position = vector3;
        }
    }
}
