/*
 * Sets up and runs the scene for a snowball-fight game. Awake subscribes to MsgMgr events, changes
 * app and physics settings, builds fresh root objects, fills the effect pools and prepares hidden
 * player templates. OnDestroy undoes each of these steps. Each incoming message is routed by user
 * id: an id equal to BaseModel.Instance.userId goes to Self, and any other id is looked up in
 * OtherPlayerList. New player controls are clones of the hidden PlayerType1 object, and their
 * appearance is fetched through a callback after creation. ResetGameMsg returns visible effects to
 * the pools and destroys remote players. OnDestroy calls it before the pool is cleaned.
 */
using System.Collections.Generic;
using Avatar;
using UnityEngine;

public class SFManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever SFManager ran Awake most recently.
    /// </summary>
    public static SFManager Instance;
    public string PlayerLayer = "Player";
    public SFPlayerControl Self;
    public GameObject HUDCanvas;
    public GameObject PlayersRoot;
    public GameObject PropRoot;
    /// <summary>
    /// Hidden PlayerControl instance that CreateControl clones for both the local player and remote
    /// players. It is never shown itself.
    /// </summary>
    public GameObject PlayerType1;
    /// <summary>
    /// Screen effect parented to the camera, hidden until needed. It stays null if
    /// CreateCameraEffect finds no camera, so every use checks it first.
    /// </summary>
    public GameObject FrozenEffectToCamera;
    /// <summary>
    /// True only while the room state is StartGame. ResetGameMsg sets it back to false.
    /// </summary>
    public bool       IsShowHud;
    /// <summary>
    /// Remote player controls only. The local player lives in Self and is never added here.
    /// GetOtherPlayer searches this list by user id.
    /// </summary>
    public List<SFOtherPlayerControl> OtherPlayerList = new List<SFOtherPlayerControl>();
    public static string FxPath = "FX/Game/SnowballFight/AB/";
    public static string PrefabPath = "Prefab/Game/SnowballFight/";
    public static string AnimatorControlPath = "Animator/Game/SnowballFight/AB/";

    /// <summary>
    /// The female template; ClonePlayerModel uses it when the gender is Female. _templateAPlayer
    /// below is the male one and serves every other gender.
    /// </summary>
    private GameObject _templateBPlayer;
    private GameObject _templateAPlayer;

    private void Awake()
    {
        Instance = this;

        //注册消息
        MsgMgr.AddListener(GameEventID.RoomState, RoomStateMsg);
        // Each listener added here has a matching RemoveListener in OnDestroy, so a new
        // subscription needs a line in both places.
        MsgMgr.AddListener(GameEventID.CreatePlayer, CreatePlayerMsg);
        MsgMgr.AddListener(UIEventID.SyncUserState, SyncUserStateMsg);
        MsgMgr.AddListener(GameEventID.RemovePlayer, RemovePlayerMsg);
        MsgMgr.AddListener(GameEventID.ResetGame, ResetGameMsg);
        MsgMgr.AddListener(GameEventID.SetAllPlayerPos, SetAllPlayerPosMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerMove, OtherPlayerMoveMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerStopMove, OtherPlayerStopMoveMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerReadyAttack, OtherPlayerReadyAttackMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerAttack, OtherPlayerAttackMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightAllPlayerAttackResulCheck, AllPlayerAttackResulMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightAllPlayerUnfreeze, AllPlayerUnfreezeMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerHelpUnfreeze, OtherPlayerHelpUnfreezeMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightAllPlayerInvincibleOver, AllPlayerInvincibleOverMsg);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerCreateSnowBall, OtherPlayerCreateSnowBall);
        
        AppUtils.SetLandscape();
        BaseModel.Instance.gameId = 9;
        // OnDestroy sets this back to 30.
        Application.targetFrameRate = 35;
        ConstData.IsDrawAppearance = true;
        Input.multiTouchEnabled = true; //开启多点触控
        // CheckRootObj always replaces these roots with new empty children of this object. Any
        // object assigned in the inspector is destroyed.
        CheckRootObj(ref PlayersRoot, "PlayersRoot");
        CheckRootObj(ref PropRoot, "PropRoot");
        // Must run after PropRoot exists, because every pool uses PropRoot as the parent for its
        // objects.
        InitEffectTempletAndEffect();
        // Needs PlayersRoot from the CheckRootObj call above; the template objects are placed
        // under it.
        InitPlayerModel();
        // The HUD prefab is loaded only when no canvas was assigned in advance.
        if (!HUDCanvas)
        {
            HUDCanvas =
                ResLoader.LoadAndCreat("Prefab/Game/SnowballFight/AB/SnowBattleHUDNavigationCanvas");
        }

        AvCharacterCompany.Instance.ActiveShowStage(false);
        // 0.005 s gives 200 physics steps per second; OnDestroy restores 0.02 s, which is 50 steps
        // per second.
        Time.fixedDeltaTime = 0.005f;
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(GameEventID.RoomState, RoomStateMsg);
        MsgMgr.RemoveListener(GameEventID.CreatePlayer, CreatePlayerMsg);
        MsgMgr.RemoveListener(UIEventID.SyncUserState, SyncUserStateMsg);
        MsgMgr.RemoveListener(GameEventID.RemovePlayer, RemovePlayerMsg);
        MsgMgr.RemoveListener(GameEventID.ResetGame, ResetGameMsg);
        MsgMgr.RemoveListener(GameEventID.SetAllPlayerPos, SetAllPlayerPosMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerMove, OtherPlayerMoveMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerStopMove, OtherPlayerStopMoveMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerReadyAttack, OtherPlayerReadyAttackMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerAttack, OtherPlayerAttackMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightAllPlayerAttackResulCheck, AllPlayerAttackResulMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightAllPlayerUnfreeze, AllPlayerUnfreezeMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerHelpUnfreeze, OtherPlayerHelpUnfreezeMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightAllPlayerInvincibleOver, AllPlayerInvincibleOverMsg);
        MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerCreateSnowBall, OtherPlayerCreateSnowBall);

        // The message argument is never read, so null is accepted. Shown effects go back to the
        // pools and remote players are destroyed before ObjectPool is cleaned below.
        ResetGameMsg(null);
        if (HUDCanvas)
        {
            Destroy(HUDCanvas);
        }

        if (FrozenEffectToCamera)
        {
            Destroy(FrozenEffectToCamera);
        }

        ObjectPool.Instance.Clean();
        // Each of these lines reverses a setting that Awake changed.
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 30;
        Util.ClearMemory();
        Time.fixedDeltaTime = 0.02f;
    }
    /// <summary>
    /// 检查挂载物是否已经存在
    /// </summary>
    /// <param name="rootObj">要挂载的对象</param>
    /// <param name="name">对象名字</param>
    private void CheckRootObj(ref GameObject rootObj, string name)
    {
        // Unity's Destroy takes effect at the end of the frame, so the old object and the new one
        // with the same name briefly exist together.
        if (rootObj != null)
        {
            Destroy(rootObj);
        }

        rootObj = new GameObject(name);
        // Passing false keeps the new object's local transform at identity under this manager.
        rootObj.transform.SetParent(transform, false);
    }

    /// <summary>
    /// 技能模板和技能的初始化
    /// </summary>
    private void InitEffectTempletAndEffect()
    {
        // Registers the same four pool types that ResetGameMsg later resets. Each uses a prefab
        // loaded from FxPath and is parented to PropRoot.
        ObjectPool.Instance.Init(PoolObjectType.Fx_SnowBall,
            ResLoader.Load<GameObject>(FxPath + "fx_game_DXZ_iceball"), PropRoot.transform, 2);
        ObjectPool.Instance.Init(PoolObjectType.Fx_SnowBall_Dead,
            ResLoader.Load<GameObject>(FxPath + "fx_game_DXZ_iceball_dead"), PropRoot.transform, 2);
        ObjectPool.Instance.Init(PoolObjectType.Fx_SnowBall_Hit,
            ResLoader.Load<GameObject>(FxPath + "fx_game_DXZ_iceball_hit"), PropRoot.transform, 2);
        ObjectPool.Instance.Init(PoolObjectType.Fx_Invincible,
            ResLoader.Load<GameObject>(FxPath + "fx_game_DXZ_wudi"), PropRoot.transform, 2);

        CreateCameraEffect();
    }
    /// <summary>
    /// 在相机上挂上效果
    /// </summary>
    public void CreateCameraEffect()
    {
        // Looked up by exact object name. If no object matches, no screen effect is created at
        // all.
        GameObject cameraObj = GameObject.Find("Game Duplicate Main Camera");
        if (cameraObj)
        {
            Camera mainCamera = cameraObj.GetComponent<Camera>();
            FrozenEffectToCamera = ResLoader.LoadAndCreat(FxPath + "fx_game_DXZ_pingmu");
            // The local position, rotation and scale are set after parenting, so the effect sits
            // relative to the camera wherever it was spawned.
            FrozenEffectToCamera.transform.SetParent(mainCamera.transform);
            FrozenEffectToCamera.transform.LocalPosition(new Vector3(0f, 0f, -1.13f));
            FrozenEffectToCamera.transform.LocalRotation(Quaternion.Euler(Vector3.zero));
            FrozenEffectToCamera.transform.LocalScale(Vector3.one);
            // Kept hidden until other code shows it; ResetGameMsg hides it again.
            FrozenEffectToCamera.Hide();
        }
    }

    private void InitPlayerModel()
    {
        PlayerType1 =
            ResLoader.LoadAndCreat(PrefabPath + "PlayerControl", PlayersRoot.transform, false, false);
        // Hidden because it serves only as a source for clones. CreateControl shows each clone
        // explicitly.
        PlayerType1.Hide();
        _templateBPlayer =
            CreateTemplatePlayer(PlayersRoot.gameObject, "FemaleTemplate", AvatarGender.Female);
        _templateAPlayer =
            CreateTemplatePlayer(PlayersRoot.gameObject, "MaleTemplate", AvatarGender.Male);
        // The templates are cloned later by ClonePlayerModel and are never displayed themselves.
        _templateBPlayer.Hide();
        _templateAPlayer.Hide();
    }

    #region 消息回调

    public void RemovePlayerMsg(EventMessage msg)
    {
        // The parameter must be a boxed long. Unboxing a boxed int as long throws
        // InvalidCastException.
        long userId = (long) msg.Params[0];
        SFOtherPlayerControl player = GetOtherPlayer(userId);
        if (player)
        {
            Debug.Log("删除玩家 = " + player.PlayerData.nickName);
        }

        // Runs even when no remote player matched, so UnloadUnusedAssets still executes.
        RemovePlayer(userId);
    }

    private void RemovePlayer(long userId)
    {
        // The local user's id is never removed here, so Self survives this call.
        if (BaseModel.Instance.userId != userId)
        {
            SFOtherPlayerControl player = GetOtherPlayer(userId);
            if (player)
            {
                OtherPlayerList.Remove(player);
                Destroy(player.gameObject);
            }
        }

        // Runs on every call, including when nothing was destroyed.
        Resources.UnloadUnusedAssets();
    }

    private void RemoveAllPlayer()
    {
        for (int i = 0; i < OtherPlayerList.Count; i++)
        {
            // Unity's bool conversion skips GameObjects that are already destroyed.
            if (OtherPlayerList[i].gameObject)
            {
                Destroy(OtherPlayerList[i].gameObject);
            }
        }

        // The list is emptied only after the loop. Destroy is deferred, so the loop indexes stay
        // valid either way.
        OtherPlayerList.Clear();
        Resources.UnloadUnusedAssets();
    }

    public void ResetGameMsg(EventMessage msg)
    {
        // Self is reset but kept; only remote players are destroyed. A later CreatePlayer for the
        // local id reuses this object.
        if (Self)
        {
            Self.Reset();
        }

        if (FrozenEffectToCamera)
        {
            FrozenEffectToCamera.Hide();
        }

        ResetEffectPool(PoolObjectType.Fx_SnowBall);
        ResetEffectPool(PoolObjectType.Fx_SnowBall_Dead);
        ResetEffectPool(PoolObjectType.Fx_SnowBall_Hit);
        ResetEffectPool(PoolObjectType.Fx_Invincible);

        IsShowHud = false;

        RemoveAllPlayer();
    }

    /// <summary>
    /// 重置效果池
    /// </summary>
    /// <param name="type"></param>
    private void ResetEffectPool(PoolObjectType type)
    {
        List<GameObject> list = ObjectPool.Instance.GetTypeAllShowObject(type);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = list[i];
            // The Rigidbody is stripped before the object returns to the pool, so a reused object
            // starts without one.
            Rigidbody rigidbody = go.GetComponent<Rigidbody>();
            if (rigidbody)
            {
                Destroy(rigidbody);
            }

            // Only objects that are currently active are pushed back.
            if (go.activeSelf)
            {
                ObjectPool.Instance.Push(type, go);
            }
        }

        list.Clear();
    }

    public void SetAllPlayerPosMsg(EventMessage msg)
    {
        // Each entry either repositions an existing control or, if none exists, sends a
        // CreatePlayer message with the same data.
        List<NewGamePlayerBaseData> playerList = (List<NewGamePlayerBaseData>) msg.Params[0];
        for (int i = 0; i < playerList.Count; i++)
        {
            NewGamePlayerBaseData data = playerList[i];
            if (BaseModel.Instance.userId == data.userId)
            {
                if (Self)
                {
                    // Touch input is turned off around the teleport and turned back on right
                    // after.
                    MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
                    // Rotation and modelRotation are passed separately here. CreatePlayerMsg
                    // instead adds them together and passes a zero model rotation.
                    Self.InitPosAndRot(Util.ListToVector3(data.extends.position),
                        Util.ListToVector3(data.extends.rotation), Util.ListToVector3(data.extends.modelRotation),
                        true);
                    MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, true);
                }
                else
                {
                    MsgMgr.SendMessage(GameEventID.CreatePlayer, data);
                }
            }
            else
            {
                SFOtherPlayerControl player = GetOtherPlayer(data.userId);
                if (player)
                {
                    player.InitPosAndRot(Util.ListToVector3(data.extends.position),
                        Util.ListToVector3(data.extends.rotation), Util.ListToVector3(data.extends.modelRotation),
                        true);
                }
                else
                {
                    MsgMgr.SendMessage(GameEventID.CreatePlayer, data);
                }
            }
        }
    }

    private void RoomStateMsg(EventMessage msg)
    {
        int state = (int) msg.Params[0];
        // Example: StartGame gives true, and any other state, PrepareGame included, gives false.
        IsShowHud = (state == (int) NewGameState.StartGame);
        if (state == (int) NewGameState.PrepareGame)
        {
            // Nothing in this method turns touch input back on. The Self repositioning in
            // SetAllPlayerPosMsg and CreatePlayerMsg sends true again.
            MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
        }
    }

    public void CreatePlayerMsg(EventMessage msg)
    {
        NewGamePlayerBaseData playerData = (NewGamePlayerBaseData) msg.Params[0];
        // These two locals stay null unless a control is newly created in this call. That lets the
        // early return below skip reused controls.
        SFOtherPlayerControl otherPlayerControl = null;
        SFPlayerControl control = null;
        if (playerData.userId == BaseModel.Instance.userId)
        {
            if (!Self)
            {
                // The first CreatePlayer message for the local id clones the template into Self.
                // Later messages only refresh the existing object.
                Self = CreateControl(PlayerType1, PlayersRoot.transform, "Self")
                    .AddComponent<SFPlayerControl>();
                Self.ObjName = "Self";
                control = Self;
            }

            Self.ChangeRole(playerData);
            Self.InitControlConfig();
            Self.RemoveSelfEffect();
            MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
            // The two rotations are summed as vectors. Example: rotation (0,90,0) plus
            // modelRotation (0,30,0) passes (0,120,0), with zero model rotation.
            Self.InitPosAndRot(Util.ListToVector3(playerData.extends.position),
                Util.ListToVector3(playerData.extends.rotation) +
                Util.ListToVector3(playerData.extends.modelRotation), Vector3.zero, true);
            MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, true);
        }
        else
        {
            SFOtherPlayerControl playerControl = GetOtherPlayer(playerData.userId);
            if (!playerControl)
            {
                playerControl = CreateControl(PlayerType1, PlayersRoot.transform, "Other" + OtherPlayerList.Count +
                    1).AddComponent<SFOtherPlayerControl>();
                playerControl.ObjName = "Other" + OtherPlayerList.Count;
                OtherPlayerList.Add(playerControl);
                otherPlayerControl = playerControl;
            }

            // Runs for both new and existing remote controls, so a repeated message updates role
            // and position without a duplicate.
            playerControl.ChangeRole(playerData);
            playerControl.InitPosAndRot(Util.ListToVector3(playerData.extends.position),
                Util.ListToVector3(playerData.extends.rotation) +
                Util.ListToVector3(playerData.extends.modelRotation), Vector3.zero, true);
        }

        // Appearance is fetched only for a control created in this call. Repeated messages for a
        // known player stop here.
        if (otherPlayerControl == null && control == null) return;
        AvatarCharacterControl playControl = null;
        if (otherPlayerControl != null)
        {
            // Only one of the two branches can apply: the local id sets control and a remote id
            // sets otherPlayerControl.
            playControl = otherPlayerControl.transform.GetComponentInChildren<AvatarCharacterControl>();
        }

        if (control != null)
        {
            playControl = control.transform.GetComponentInChildren<AvatarCharacterControl>();
        }

        // The appearance data arrives in this callback. It applies face and cloth to the
        // AvatarCharacterControl found under the new control.
        AvatarFigureService.Instance.Down(playerData.userId, "", true, (data, extra) =>
        {
            // Returns early when no AvatarCharacterControl exists under the created object.
            if (playControl == null) return;
            AvatarResService avatarResService = new AvatarResService();
            avatarResService.SetCharacterCtrl(playControl);
            avatarResService.SetFace(data.GetFigureVo(true));
            // When the cloth step completes, the clone cache is released and dynamic bones are
            // stripped. This matches CreateTemplatePlayer, which also strips them.
            avatarResService.SetCloth(data.GetFigureVo(true), b =>
            {
                playControl.ReleaseCloneLowCache();
                playControl.RemoveAllDynamicBone(true);
            });
        });
    }

    public void SyncUserStateMsg(EventMessage msg)
    {
        NewGamePlayerBaseData gamePlayerBaseData = (NewGamePlayerBaseData) msg.Params[0];
        ConnectState connectState = (ConnectState) gamePlayerBaseData.status;
        switch (connectState)
        {
            case ConnectState.Normal:

                break;
            case ConnectState.OffLine:
                
                break;
            case ConnectState.Quit:
                
                break;
        }
    }

    public void OtherPlayerMoveMsg(EventMessage msg)
    {
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        // A missing direction is logged and replaced with a zero vector before conversion. This
        // happens even if the user id is unknown.
        if (res.moveDirection == null)
        {
            Debug.LogError("检查发送端消息，移动方向是空的");
            res.moveDirection = Util.Vector3ToList(Vector3.zero);
        }

        // Movement from an id with no remote control is ignored, as in the other Other* handlers.
        if (otherPlayerControl)
        {
            otherPlayerControl.OtherPlayerMove(Util.ListToVector3(res.position), Util.ListToVector3(res.rotation),
                Util.ListToVector3(res.modelRotation), Util.ListToVector3(res.moveDirection),
                (ActionType) res.actionCode);
        }
    }

    public void OtherPlayerStopMoveMsg(EventMessage msg)
    {
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.OtherPlayerStopMove(Util.ListToVector3(res.position), Util.ListToVector3(res.rotation),
                Util.ListToVector3(res.modelRotation), (ActionType) res.actionCode);
        }
    }

    public void OtherPlayerReadyAttackMsg(EventMessage msg)
    {
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.OtherPlayerReadyAttack(Util.ListToVector3(res.position), Util.ListToVector3(res.rotation),
                Util.ListToVector3(res.modelRotation), (ActionType) res.actionCode);
        }
    }

    public void OtherPlayerAttackMsg(EventMessage msg)
    {
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            // Unlike the move and ready handlers, the attack call takes no action code.
            otherPlayerControl.OtherPlayerAttack(Util.ListToVector3(res.position), Util.ListToVector3(res.rotation),
                Util.ListToVector3(res.modelRotation));
        }
    }

    public void OtherPlayerHelpUnfreezeMsg(EventMessage msg)
    {
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.OtherPlayerHelpUnfreeze(Util.ListToVector3(res.position),
                Util.ListToVector3(res.rotation), Util.ListToVector3(res.modelRotation));
        }
    }

    public void AllPlayerAttackResulMsg(EventMessage msg)
    {
        SFAttackResultRes res = (SFAttackResultRes) msg.Params[0];
        // Each target is either a remote player, which starts its frozen state at the given
        // transform, or the local player. That second case reads Self.PlayerData, so Self must
        // exist whenever a target is not in OtherPlayerList.
        for (int i = 0; i < res.target.Count; i++)
        {
            SFTransformData transformData = res.target[i];
            SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(transformData.userId);
            if (otherPlayerControl)
            {
                otherPlayerControl.OtherPlayerStartIcebound(Util.ListToVector3(transformData.position),
                    Util.ListToVector3(transformData.rotation), Util.ListToVector3(transformData.modelRotation));
            }
            else if (transformData.userId == Self.PlayerData.userId)
            {
                // Icebound runs before the position snap.
                Self.Icebound();
                Self.InitPosAndRot(Util.ListToVector3(transformData.position),
                    Util.ListToVector3(transformData.rotation), Util.ListToVector3(transformData.modelRotation));
            }
        }
    }

    public void AllPlayerUnfreezeMsg(EventMessage msg)
    {
        // Two ids are resolved separately: userId is unfrozen and helpUserId returns to idle.
        // Example: remote player A frees local player B, so Self.StartUnfreeze runs and then
        // A.IdleStart runs.
        SFPlayerActionChangeRes res = (SFPlayerActionChangeRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.OtherPlayerStartUnfreeze();
        }
        else if (res.userId == Self.PlayerData.userId)
        {
            Self.StartUnfreeze();
        }

        otherPlayerControl = GetOtherPlayer(res.helpUserId);
        if (otherPlayerControl)
        {
            otherPlayerControl.IdleStart();
        }
        else if (res.helpUserId == Self.PlayerData.userId)
        {
            Self.IdleStart();
        }
    }

    public void AllPlayerInvincibleOverMsg(EventMessage msg)
    {
        // Routed like the unfreeze message: a remote control if one matches, otherwise Self when
        // the id is the local player's.
        SFInvincibleRes res = (SFInvincibleRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.InvincibleFinish();
        }
        else if (res.userId == Self.PlayerData.userId)
        {
            Self.InvincibleFinish();
        }
    }

    public void OtherPlayerCreateSnowBall(EventMessage msg)
    {
        // Handles remote players only; a matching local id is not handled here.
        SFCreateSnowBallRes res = (SFCreateSnowBallRes) msg.Params[0];
        SFOtherPlayerControl otherPlayerControl = GetOtherPlayer(res.userId);
        if (otherPlayerControl)
        {
            otherPlayerControl.CreateSnowBall(res.snowballId, Util.ListToVector3(res.position),
                Util.ListToVector3(res.rotation), Util.ListToVector3(res.shootDirection));
        }
    }

    #endregion

    /// <summary>
    /// Linear search that returns the first control whose PlayerData.userId matches, or null.
    /// Callers test the result with Unity's bool conversion.
    /// </summary>
    private SFOtherPlayerControl GetOtherPlayer(long userId)
    {
        for (int i = 0; i < OtherPlayerList.Count; i++)
        {
            if (OtherPlayerList[i].PlayerData.userId == userId)
            {
                return OtherPlayerList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 克隆一个模型
    /// </summary>
    /// <param name="typeObj">要克隆的对象</param>
    /// <param name="root">克隆出来要挂到谁下面</param>
    /// <param name="name">克隆出来的对象名字</param>
    /// <returns></returns>
    private GameObject CreateControl(GameObject typeObj, Transform root, string name)
    {
        // The clone copies the template's hidden state, so Show is needed before returning.
        GameObject go = GameObject.Instantiate(typeObj, root);
        go.name = name;
        go.Show();
        return go;
    }

    public static void CreateSnowballFight()
    {
    }

    public void ClonePlayerModel(AvatarGender gender, string cloneName, Transform parent,
        System.Action<AvatarCharacterControl> callback = null)
    {
        // Female selects _templateBPlayer; any other gender value selects _templateAPlayer.
        GameObject template = gender == AvatarGender.Female ? _templateBPlayer : _templateAPlayer;
        // The name and Show are applied inside CloneLow's completion callback. The caller's
        // callback then receives the finished control.
        template.GetComponent<AvatarCharacterControl>().CloneLow(parent.gameObject, control =>
        {
            control.gameObject.name = cloneName;
            control.gameObject.Show();
            callback?.Invoke(control);
        }, AvatarLayer.Player);
    }

    public GameObject CreateTemplatePlayer(GameObject parent, string playerName,
        AvatarGender gender = AvatarGender.Female)
    {
        // Builds a low-detail avatar under the given parent with the given name and gender, on the
        // Player layer.
        AvatarCharacterControl control = new AvatarCharacterControl.Builder().Gender(gender).Name(playerName)
            .BuildLow(parent, true, true, AvatarLayer.Player);
        control.RemoveAllDynamicBone(true);
        return control.gameObject;
    }

    public static SFManager CreateSFGame()
    {
        // GameObject.Find only returns active objects, so an inactive SFGame is not found and a
        // new one is created.
        GameObject go = GameObject.Find("SFGame");
        if (!go)
        {
            go = new GameObject("SFGame");
        }

        SFManager manager = go.GetComponent<SFManager>();
        if (!manager)
        {
            // AddComponent on an active object runs Awake at once, so all scene setup has finished
            // when this method returns.
            manager = go.AddComponent<SFManager>();
        }

        return manager;
    }

}
