/*
 * Runs a networked multiplayer round. On Awake it subscribes handlers to MsgMgr events, sets
 * frame, physics and touch settings, and rebuilds the root containers. It also fills the object
 * pool with effect prefabs and builds a hidden player prototype plus two hidden avatar templates.
 * Incoming messages create or update the local player in Self and remote players in
 * OtherPlayerList, which are looked up by userId. They also forward movement, attack and turn
 * updates, and show or recycle pooled coin effects matched by coin id. Reset recycles shown
 * effects and destroys remote players. OnDestroy unsubscribes the same handlers and restores the
 * global settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened manager.
    /// </summary>
    public static NGManager Instance;

    /// <summary>
    /// Local player's control, created lazily by CreatePlayer when a message's userId equals
    /// BaseModel's userId; it stays null until then, which is why most handlers test it first.
    /// </summary>
    public NGPlayerControl Self;
    /// <summary>
    /// Remote players, searched linearly by GetOtherPlayer; entries are added in CreatePlayer,
    /// removed one at a time in RemovePlayer and all at once by Reset.
    /// </summary>
    public List<NGOtherPlayerControl> OtherPlayerList = new List<NGOtherPlayerControl>();
    /// <summary>
    /// Recreated in Awake by CheckRootObj; parents the player prototype, the avatar templates and
    /// every player clone.
    /// </summary>
    public GameObject PlayersRoot;
    /// <summary>
    /// Recreated in Awake; every pooled effect type is registered with this transform as its
    /// parent.
    /// </summary>
    public GameObject PropRoot;

    private string PlayerLayer = "Player";

    /// <summary>
    /// Hidden instance of PrefabPath + "PlayerControl"; CreateControl copies it for both the local
    /// and the remote players.
    /// </summary>
    public GameObject PlayerType1;
    /// <summary>
    /// Hidden female avatar template; ClonePlayerModel copies it when the requested gender is
    /// Female, and the male template otherwise.
    /// </summary>
    private GameObject _templateBPlayer;
    private GameObject _templateAPlayer;
    /// <summary>
    /// Created only by CreateCameraEffect when the duplicate camera exists, so it can stay null;
    /// Reset checks it before hiding it.
    /// </summary>
    public GameObject RiskObj; //动态车预警

    /// <summary>
    /// Folder prefixes that are joined with asset names by plain string concatenation, so each one
    /// keeps its trailing slash.
    /// </summary>
    public static string PrefabPath = "Prefab/Game/NewGame/";
    private string FxPath = "FX/Game/Running/AB/";
    public static string AnimatorControlPath = "Animator/Game/PublicNewGame/AB/";

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        //监听网络消息
        MsgMgr.AddListener(GameEventID.RoomState, RoomStateMsg);
        MsgMgr.AddListener(GameEventID.CreatePlayer, CreatePlayer);
        MsgMgr.AddListener(UIEventID.SyncUserState, CheckUserState);
        MsgMgr.AddListener(GameEventID.RemovePlayer, RemovePlayer);
        MsgMgr.AddListener(GameEventID.ResetGame, Reset);
        MsgMgr.AddListener(GameEventID.SetAllPlayerPos, SetAllPlayerPos);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerStartMove, OtherPlayerStartMove);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerMove, OtherPlayerMove);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerStopMove, OtherPlayerStopMove);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerAttack, OtherPlayerAttack);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerAttackCheck, OtherPlayerAttackCheck);
        MsgMgr.AddListener(GameEventID.NewGameHideGold, HideGold);
        MsgMgr.AddListener(GameEventID.NewGameRefreshGold, RefreshGold);
        MsgMgr.AddListener(GameEventID.NewGameTurn, PlayerTurn);


        AppUtils.SetLandscape();
        BaseModel.Instance.gameId = 8;
        // Raised to 35 while this game runs; OnDestroy sets it back to 30.
        Application.targetFrameRate = 35;
        ConstData.IsDrawAppearance = true;
        Input.multiTouchEnabled = true;

        // Must run before InitEffectTempletAndEffect and InitPlayerModel, which parent pooled
        // effects to PropRoot and player objects to PlayersRoot.
        CheckRootObj(ref PlayersRoot, "PlayersRoot");
        CheckRootObj(ref PropRoot, "PropRoot");
        InitEffectTempletAndEffect();

        InitPlayerModel();

        //切换场景 关闭一下dreamBox无限大
        Avatar.AvCharacterCompany.Instance.ActiveShowStage(false);

        // A step of 0.005 s gives 200 physics updates per second; OnDestroy restores 0.02 s, which
        // is 50 per second.
        Time.fixedDeltaTime = 0.005f;
    }

    private void OnDestroy()
    {
        //删除网络消息监听
        MsgMgr.RemoveListener(GameEventID.RoomState, RoomStateMsg);
        MsgMgr.RemoveListener(GameEventID.CreatePlayer, CreatePlayer);
        MsgMgr.RemoveListener(UIEventID.SyncUserState, CheckUserState);
        MsgMgr.RemoveListener(GameEventID.RemovePlayer, RemovePlayer);
        MsgMgr.RemoveListener(GameEventID.ResetGame, Reset);
        MsgMgr.RemoveListener(GameEventID.SetAllPlayerPos, SetAllPlayerPos);
        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerStartMove, OtherPlayerStartMove);
        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerMove, OtherPlayerMove);
        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerStopMove, OtherPlayerStopMove);
        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerAttack, OtherPlayerAttack);
        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerAttackCheck, OtherPlayerAttackCheck);
        MsgMgr.RemoveListener(GameEventID.NewGameHideGold, HideGold);
        MsgMgr.RemoveListener(GameEventID.NewGameRefreshGold, RefreshGold);
        MsgMgr.RemoveListener(GameEventID.NewGameTurn, PlayerTurn);

        // The pool is cleaned only after the listeners are gone, so no handler can pop or push
        // effects during teardown.
        Singleton<ObjectPool>.Instance.Clean();

        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 30;
        Util.ClearMemory();
        Time.fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// Takes the field by ref so the caller's field is replaced. Any object already assigned is
    /// destroyed, which Unity defers to the end of the frame, and a new empty child of this manager
    /// takes its place. Passing false to SetParent keeps an identity local transform.
    /// </summary>
    private void CheckRootObj(ref GameObject rootObj, string name)
    {
        if (rootObj != null)
        {
            Destroy(rootObj);
        }

        rootObj = new GameObject(name);
        rootObj.transform.SetParent(transform, false);
    }

    /// <summary>
    /// Registers seven effect types with the pool, each with a prefab loaded from FxPath and
    /// parented under PropRoot, then sets up the camera warning effect.
    /// </summary>
    private void InitEffectTempletAndEffect()
    {
        //初始化特效模板
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Coin_Ground,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_Coin_ground"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Coin_Jump,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_Coin_Jump"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Attack,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_attack_butterfly"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Dead,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_bianshen_xuli"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Dead2,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_bianshen_bao"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Wing,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_chibang_LOD_middlerank"),
            PropRoot.transform, 1);
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Foot,
            ResLoader.Load<GameObject>(FxPath + "fx_game_XXG_foot_buff_butterfly_LOD_middlerank"),
            PropRoot.transform, 1);

        CreateCameraEffect();
    }

    /// <summary>
    /// Looks up the duplicate main camera by name and does nothing if it is absent. Otherwise it
    /// attaches the danger warning 0.4 units along the camera's local z axis. The warning is
    /// rotated 90 degrees about x, scaled to 0.1 and hidden until something shows it.
    /// </summary>
    public void CreateCameraEffect()
    {
        GameObject MainCameraDuplicate = GameObject.Find("Game Duplicate Main Camera");
        if (MainCameraDuplicate)
        {
            Camera camera = MainCameraDuplicate.GetComponent<Camera>();
            RiskObj = ResLoader.LoadAndCreat(FxPath + "fx_game_XXG_DangerWarn");
            RiskObj.transform.SetParent(camera.transform);
            RiskObj.transform.localPosition = new Vector3(0, 0, 0.4f);
            RiskObj.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
            RiskObj.transform.LocalScale(Vector3.one * 0.1f);
            RiskObj.Hide();
        }
    }

    /// <summary>
    /// Needs PlayersRoot from CheckRootObj. All three objects are hidden: the prototype is copied
    /// by CreateControl and the avatar templates by ClonePlayerModel.
    /// </summary>
    private void InitPlayerModel()
    {
        PlayerType1 = ResLoader.LoadAndCreat(PrefabPath + "PlayerControl", PlayersRoot.transform);
        PlayerType1.Hide();

        _templateBPlayer = CreateTemplatePlayer(PlayersRoot.gameObject, "FemaleTemplate", Avatar.AvatarGender.Female);
        _templateAPlayer = CreateTemplatePlayer(PlayersRoot.gameObject, "MaleTemplate", Avatar.AvatarGender.Male);
        _templateBPlayer.Hide();
        _templateAPlayer.Hide();
    }

    /// <summary>
    /// RUNNING disables EasyTouch. Every status other than FINISHED also removes the local player's
    /// effect, so RUNNING triggers both steps.
    /// </summary>
    private void RoomStateMsg(EventMessage msg)
    {
        RoomStatusEntity status = (RoomStatusEntity)msg.Params[0];
        if (status == RoomStatusEntity.RUNNING)
        {
            MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
        }

        if (status != RoomStatusEntity.FINISHED)
        {
            if (Self)
                Self.RemoveSelfEffect();
        }
    }

    #region player

    //创建玩家
    public void CreatePlayer(EventMessage msg)
    {
        // Known users only get their data, role and pose refreshed. The avatar dressing at the end
        // runs only for a control created in this call, tracked by the two locals below.
        NewGamePlayerBaseData playerData = (NewGamePlayerBaseData)msg.Params[0];
        NGOtherPlayerControl newOtherControl = null; //创建出来的其他玩家
        NGPlayerControl newPlayerControl = null; //创建出来的玩家
        if (playerData.userId == BaseModel.Instance.userId)
        {
            if (!Self)
            {
                Self = CreateControl(PlayerType1.gameObject, PlayersRoot.transform, "Self")
                    .AddComponent<NGPlayerControl>();
                Self.Name = "Self";
                newPlayerControl = Self;
            }

            Self.PlayerData = playerData;
            Self.ChangeRole((RoleType)playerData.extends.role);
            Self.InitControlConfig();
            // While the joystick is in use, EasyTouch is switched off around InitPosAndRot and
            // switched back on afterwards.
            bool jorstick = Self.UseJoystickState();
            if (jorstick)
            {
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
            }
            Self.InitPosAndRot(Util.ListToVector3(playerData.extends.position),
                Util.ListToVector3(playerData.extends.rotation),
                Util.ListToVector3(playerData.extends.modelRotation),
                true);
            if (jorstick)
            {
                // Re-enabling is skipped when the role value is 2, which leaves EasyTouch disabled
                // for that player.
                if (playerData.extends.role != 2)
                   MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, true);
            }

        }
        else
        {
            NGOtherPlayerControl temp = GetOtherPlayer(playerData.userId);
            if (!temp)
            {
                // The name is built by string concatenation, so with two players already listed
                // the object is named "Other21", while Name below becomes "Other2".
                temp = CreateControl(PlayerType1.gameObject, PlayersRoot.transform,
                    "Other" + OtherPlayerList.Count + 1)
                .AddComponent<NGOtherPlayerControl>();
                temp.Name = "Other" + OtherPlayerList.Count;
                OtherPlayerList.Add(temp);
                newOtherControl = temp;
            }

            temp.PlayerData = playerData;
            temp.ChangeRole((RoleType)playerData.extends.role);
            temp.InitPosAndRot(Util.ListToVector3(playerData.extends.position),
                Util.ListToVector3(playerData.extends.rotation),
                Util.ListToVector3(playerData.extends.modelRotation),
                true);
        }

        #region Avatar

        // Players that already existed return here, so their avatar is not downloaded or dressed
        // again.
        if (newOtherControl == null && newPlayerControl == null) return;


        Avatar.AvatarCharacterControl avControl = null;
        if (newOtherControl != null)
            avControl = newOtherControl.transform.GetComponentInChildren<Avatar.AvatarCharacterControl>();
        if (newPlayerControl != null)
            avControl = newPlayerControl.transform.GetComponentInChildren<Avatar.AvatarCharacterControl>();

        // Fetches the user's figure data, applies the face and then the clothes. When the cloth
        // callback fires, it releases the clone cache and removes dynamic bones whatever the
        // success value is. If no AvatarCharacterControl was found under the new control, the
        // callback does nothing.
        Singleton<AvatarFigureService>.Instance.Down(playerData.userId, "", true, (data, extra) =>
        {
            if (avControl == null) return;
            AvatarResService avatarRes = new AvatarResService();
            avatarRes.SetCharacterCtrl(avControl);
            avatarRes.SetFace(data.GetFigureVo(true));
            NorrovelDebug.InfoLightblue("UserId : " + playerData.userId + " 开始穿着");
            avatarRes.SetCloth(data.GetFigureVo(true), success =>
                {
                    avControl.ReleaseCloneLowCache();
                    avControl.RemoveAllDynamicBone();
                }
                
                );
        });

        #endregion
    }
    //玩家更换掉线状态
    public void CheckUserState(EventMessage msg)
    {
        NewGamePlayerBaseData playerData = (NewGamePlayerBaseData)msg.Params[0];
        ConnectState state = (ConnectState)playerData.status;
        switch (state)
        {
            case ConnectState.Normal:
                break;
            case ConnectState.OffLine:
                break;
            case ConnectState.Quit:
                break;
        }
    }

    /// <summary>
    /// The lookup here only serves the log line; the removal itself is done by the overload below.
    /// </summary>
    public void RemovePlayer(EventMessage msg)
    {
        long userId = (long)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(userId);
        if (temp)
            NorrovelDebug.InfoWhite("删除玩家:" + temp.PlayerData.nickName);
        RemovePlayer(userId);
    }

    /// <summary>
    /// A remote id that is unknown returns before unloading. The local user's id removes nothing,
    /// but it still triggers Resources.UnloadUnusedAssets.
    /// </summary>
    private void RemovePlayer(long userId)
    {
        if (BaseModel.Instance.userId != userId)
        {
            NGOtherPlayerControl temp = GetOtherPlayer(userId);
            if (!temp) return;
            OtherPlayerList.Remove(temp);
            Destroy(temp.gameObject);
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Destroys every remote player object and empties the list. Self is not touched, and Destroy
    /// takes effect at the end of the frame.
    /// </summary>
    private void RemoveAllPlayer()
    {
        for (int i = 0; i < OtherPlayerList.Count; i++)
        {
            if (OtherPlayerList[i].gameObject)
            {
                Destroy(OtherPlayerList[i].gameObject);
            }
        }

        OtherPlayerList.Clear();
        Resources.UnloadUnusedAssets();
    }

    //游戏被重置
    public void Reset(EventMessage msg)
    {
        if (Self)
            Self.Reset();
        if (RiskObj)
            RiskObj.Hide();
        ResetEffectPool(PoolObjectType.Fx_Coin_Ground);
        ResetEffectPool(PoolObjectType.Fx_Dead);
        ResetEffectPool(PoolObjectType.Fx_Dead2);
        ResetEffectPool(PoolObjectType.Fx_Wing);
        ResetEffectPool(PoolObjectType.Fx_Foot);
        ResetEffectPool(PoolObjectType.Fx_Coin_Jump);
        ResetEffectPool(PoolObjectType.Fx_Attack);
        RemoveAllPlayer();
    }

    /// <summary>
    /// Pushes every currently shown object of this type back into the pool, then clears the list
    /// that GetTypeAllShowObject returned.
    /// </summary>
    private void ResetEffectPool(PoolObjectType type)
    {
        List<GameObject> list = Singleton<ObjectPool>.Instance.GetTypeAllShowObject(type);

        for (int i = 0; i < list.Count; i++)
        {
            Singleton<ObjectPool>.Instance.Push(type, list[i]);
        }

        list.Clear();
    }

    //设置玩家位置
    public void SetAllPlayerPos(EventMessage msg)
    {
        // Known players are repositioned directly; a player with no control yet is sent as a
        // CreatePlayer message, which also positions it. Unlike CreatePlayer, EasyTouch is
        // re-enabled here without checking the role.
        List<NewGamePlayerBaseData> playerList = (List<NewGamePlayerBaseData>)msg.Params[0];
        for (int i = 0; i < playerList.Count; i++)
        {
            NewGamePlayerBaseData data = playerList[i];
            if (BaseModel.Instance.userId == data.userId)
            {
                if (Self)
                {
                    bool jorstick = Self.UseJoystickState();
                    if (jorstick)
                    {
                        MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
                    }
                    Self.InitPosAndRot(Util.ListToVector3(data.extends.position),
                        Util.ListToVector3(data.extends.rotation),
                        Util.ListToVector3(data.extends.modelRotation),
                        true);
                    if (jorstick)
                    {
                        MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, true);
                    }
                }
                else
                    MsgMgr.SendMessage(GameEventID.CreatePlayer, data);
            }
            else
            {
                NGOtherPlayerControl temp = GetOtherPlayer(playerList[i].userId);
                if (temp)
                {
                    temp.InitPosAndRot(Util.ListToVector3(data.extends.position),
                        Util.ListToVector3(data.extends.rotation),
                        Util.ListToVector3(data.extends.modelRotation),
                        true);
                }
                else
                    MsgMgr.SendMessage(GameEventID.CreatePlayer, data);
            }
        }
    }

    //其他玩家开始移动
    public void OtherPlayerStartMove(EventMessage msg)
    {
        // Each remote-movement handler ignores messages for userIds that have no control in
        // OtherPlayerList.
        NewGameMoveBeginRes moveData = (NewGameMoveBeginRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(moveData.userId);
        if (temp)
            temp.OtherPlayerStartMove(Util.ListToVector3(moveData.position),
                Util.ListToVector3(moveData.rotation),
                Util.ListToVector3(moveData.modelRotation));
    }

    //其他玩家开始移动State
    public void OtherPlayerMove(EventMessage msg)
    {
        // Besides the pose, this update also carries a move direction for the remote control.
        NewGameMoveRes moveData = (NewGameMoveRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(moveData.userId);
        if (temp)
            temp.OtherPlayerMove(Util.ListToVector3(moveData.position),
                Util.ListToVector3(moveData.rotation),
                Util.ListToVector3(moveData.modelRotation),
                Util.ListToVector3(moveData.moveDirection));
    }

    //其他玩家停止移动
    public void OtherPlayerStopMove(EventMessage msg)
    {
        NewGameMoveEndRes moveData = (NewGameMoveEndRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(moveData.userId);
        if (temp)
            temp.OtherPlayerStop(Util.ListToVector3(moveData.position),
                Util.ListToVector3(moveData.rotation),
                Util.ListToVector3(moveData.modelRotation));
    }

    //其他玩家发出攻击
    public void OtherPlayerAttack(EventMessage msg)
    {
        NewGameAttackBeginRes attackData = (NewGameAttackBeginRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(attackData.userId);
        if (temp)
            temp.OtherPlayerShoot(Util.ListToVector3(attackData.position),
                Util.ListToVector3(attackData.rotation),
                Util.ListToVector3(attackData.modelRotation));
    }

    //其他玩家发起攻击检测
    public void OtherPlayerAttackCheck(EventMessage msg)
    {
        // First snaps the attacker to the reported pose, passing false where the other handlers
        // pass true. It then walks the hit targets: each remote target starts shapeshifting into a
        // Monster. When the local player is reached, the loop ends there, after shapeshifting Self
        // first if its role value is 1. Example: targets [A, Self, B] with Self's role 0 transform
        // A only. A non-empty target list requires Self to exist.
        NewGameAttackRes attackCheckData = (NewGameAttackRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(attackCheckData.userId);
        if (temp)
            temp.InitPosAndRot(Util.ListToVector3(attackCheckData.position),
                Util.ListToVector3(attackCheckData.rotation),
                Util.ListToVector3(attackCheckData.modelRotation),
                false);
        if (attackCheckData.targetUserIds != null)
        {
            for (int i = 0; i < attackCheckData.targetUserIds.Count; i++)
            {
                long defenduserId = attackCheckData.targetUserIds[i];
                if (defenduserId == Self.PlayerData.userId)
                {
                    if (Self.PlayerData.extends.role == 1)
                    {
                        Self.StartShapeshifting(RoleType.Monster);
                        return;
                    }
                    else
                        break;
                }
                else
                {
                    temp = GetOtherPlayer(defenduserId);
                    if (temp)
                        temp.StartShapeshifting(RoleType.Monster);
                }
            }
        }
    }

    //删除金币点
    public void HideGold(EventMessage msg)
    {
        // Returns the first active shown coin whose coinId matches the message to the pool and
        // stops; no match does nothing. Every shown coin is expected to carry a RuningGoldInfo.
        NewGamePickupCoinRes coinData = (NewGamePickupCoinRes)msg.Params[0];
        List<GameObject> list = Singleton<ObjectPool>.Instance.GetTypeAllShowObject(PoolObjectType.Fx_Coin_Ground);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = list[i];
            if (obj.activeSelf && obj.GetComponent<RuningGoldInfo>().coinId == coinData.coinId)
            {
                Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Coin_Ground, obj);
                return;
            }
        }
    }

    //刷新金币位置
    public void RefreshGold(EventMessage msg)
    {
        // For each coin in the message, it reuses the shown coin with the same id, or pops one
        // from the pool and attaches a RuningGoldInfo if it lacks one, then places it. Shown coins
        // missing from the message are left where they are, and a null list is ignored.
        List<GolodInifo> coinsData = (List<GolodInifo>)msg.Params[0];
        if (coinsData != null)
        {
            for (int i = 0; i < coinsData.Count; i++)
            {
                RuningGoldInfo temp = CheckGoldIsShow(coinsData[i].id);
                if (!temp)
                {
                    GameObject newCoinPoint = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Ground);
                    temp = newCoinPoint.GetComponent<RuningGoldInfo>();
                    if (!temp)
                    {
                        temp = newCoinPoint.AddComponent<RuningGoldInfo>();
                    }
                }

                temp.SetPosAndRot(coinsData[i]);
            }

            if (coinsData.Count > 0)
                NorrovelDebug.InfoPurple("收到刷新金币消息 时间 = " + System.DateTime.Now);
        }
    }

    /// <summary>
    /// Returns the first shown coin with this id, or null. Unlike HideGold, it skips destroyed
    /// entries instead of inactive ones.
    /// </summary>
    private RuningGoldInfo CheckGoldIsShow(int id)
    {
        List<GameObject> list = Singleton<ObjectPool>.Instance.GetTypeAllShowObject(PoolObjectType.Fx_Coin_Ground);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = list[i];
            if (obj && obj.GetComponent<RuningGoldInfo>().coinId == id)
            {
                return obj.GetComponent<RuningGoldInfo>();
            }
        }

        return null;
    }

    /// <summary>
    /// Only remote players are turned; a turn message about the local or an unknown user is
    /// ignored.
    /// </summary>
    public void PlayerTurn(EventMessage msg)
    {
        NewGameTurnToRes data = (NewGameTurnToRes)msg.Params[0];
        NGOtherPlayerControl temp = GetOtherPlayer(data.userId);
        if (temp)
        {
            temp.SetPlayerPosAndRotate(Util.ListToVector3(data.position),
                              Util.ListToVector3(data.rotation),
                              Util.ListToVector3(data.modelRotation));
        }

    }

    /// <summary>
    /// Linear search that returns the first remote control with the given userId, or null.
    /// </summary>
    private NGOtherPlayerControl GetOtherPlayer(long userId)
    {
        for (int i = 0; i < OtherPlayerList.Count; i++)
        {
            if (OtherPlayerList[i].PlayerData.userId == userId)
                return OtherPlayerList[i];
        }

        return null;
    }

    /// <summary>
    /// PlayerTurn's prototype is hidden after loading, so each copy made here is shown explicitly
    /// after being parented under root and renamed.
    /// </summary>
    private GameObject CreateControl(GameObject typeObj, Transform root, string name)
    {
        GameObject obj = Instantiate<GameObject>(typeObj, root);
        obj.name = name;
        obj.Show();
        return obj;
    }

    #endregion 

    #region Avatar

    // 直接克隆一份player 伪装成player
    public Avatar.AvatarCharacterControl ClonePlayerModel(Avatar.AvatarGender gender, string cloneName,
         Transform parent)
    {
        // The result is assigned inside CloneLow's callback, so a non-null control is returned
        // only if that callback runs before CloneLow returns; otherwise the caller gets null.
        Avatar.AvatarCharacterControl control =
            (gender == Avatar.AvatarGender.Female ? _templateBPlayer : _templateAPlayer)
            .GetComponent<Avatar.AvatarCharacterControl>();
        Avatar.AvatarCharacterControl newControl = null;
        control.CloneLow(parent.gameObject, (_control) =>
        {
            _control.gameObject.name = cloneName;
            _control.gameObject.Show();
            newControl = _control;
        });
        return newControl;
    }

    // 构造一个template player
    public GameObject CreateTemplatePlayer(GameObject parent, string playerName,
        Avatar.AvatarGender gender = Avatar.AvatarGender.Female)
    {
        // Builds a low-detail avatar of the given gender under parent and strips its dynamic bones
        // before returning its GameObject. The gender defaults to Female.
        Avatar.AvatarCharacterControl ctrl = new Avatar.AvatarCharacterControl.Builder()
            .Gender(gender)
            .Name(playerName)
            .BuildLow(parent);
        ctrl.RemoveAllDynamicBone();
        return ctrl.gameObject;
    }

    #endregion
    //一个群组只有一个NGGame GameObject挂着一个NGManager
    public static NGManager CreateNGGame()
    {
        // Finds the object named "NGGame" or creates it, and adds this component only if it is
        // missing. Adding the component runs Awake, which does the full setup.
        GameObject go = GameObject.Find("NGGame");
        if (!go)
        {
            go = new GameObject("NGGame");
        }
        NGManager NGGameMgr = go.GetComponent<NGManager>();
        if (!NGGameMgr)
        {
            NGGameMgr = go.AddComponent<NGManager>();
        }

        return NGGameMgr;
    }
}
