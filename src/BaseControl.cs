/*
 * Moves a networked avatar in one of two modes. In frame mode, each FrameMsg passed to UpdateByNet
 * drives one CharacterController step immediately. In state mode, a ModelPlayerInfo sets a start
 * and end position, and FixedUpdate interpolates between them. InitRole must run first: it sizes
 * the colliders, attaches the action and animation-event components, requests the avatar's
 * clothing, and places the player. Outgoing messages are built by the Create methods. Vectors
 * cross the network as integer lists scaled by FloatOffset. For the local user, touch-pad input
 * also moves and aims a named camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avatar;
using UnityEngine;
using Google.Protobuf.Collections;
using TrueSync;

public class BaseControl : MonoBehaviour
{
    /// <summary>
    /// InitRoleData attaches the action control to the first Animator whose parent name contains
    /// this text; an empty string matches any parent, because Contains("") is true.
    /// </summary>
    public string ObjectName = "";
    public Transform Model;

    public string PlayerLayer = "Player";
    public string GroundLayer = "Ground";
    public string PropLayer = "Prop";

    public bool IsCanMove;
    public bool IsLockControl;
    public bool IsKeepAnimation;
    /// <summary>
    /// Backs IsFrameMode. While it is true, FixedUpdate skips UpdateLogic, and movement advances
    /// only through UpdateByNet(FrameMsg).
    /// </summary>
    protected bool _IsFrameMode;

    /// <summary>
    /// Set by GetFrameInterval to a third of ModelHandle's frame interval, and used as the fixed
    /// delta time of every logic step in both modes.
    /// </summary>
    protected float FrameInterval;

    /// <summary>
    /// Added to the ground hit height in CheckHeight to get the character's final y.
    /// </summary>
    protected float OffsetY;

    /// <summary>
    /// Raises the CheckHeight ray origin by 0.1, so a character standing exactly on the ground
    /// still starts the ray above the surface.
    /// </summary>
    private Vector3 _heightVector = new Vector3(0, 0.1f, 0);

    [HideInInspector] public BaseActionControl CurActionControl;
    protected Vector3 CameraStartPos;

    /// <summary>
    /// Direction chosen by CheckMoveDis for the current frame-mode step; UpdateLogic multiplies it
    /// by delta time and MoveSpeed. It is zero when the message has no move info or joystick input.
    /// </summary>
    public TSVector MoveDis;

    /// <summary>
    /// Fixed-point scale for network vectors: Vector3ToList multiplies by it and converts with
    /// AsInt, and ListToVector3 divides by it, so 0.25 travels as 250000 and returns as 0.25.
    /// </summary>
    protected FP FloatOffset = (FP)1000000;

    protected FP MoveSpeed;

    [HideInInspector] public BoxCollider CurCollider;
    [HideInInspector] public CharacterController CurCC;
    [HideInInspector] public UIPlayerModel PlayerData;
    [HideInInspector] public BaseExtend CurBaseExtend;

    /// <summary>
    /// Lower and upper bounds that GetLastValue applies to the camera's local y.
    /// </summary>
    protected float CameraMoveDownPosition = 1;
    protected float CameraMoveUpPosition = 3;
    /// <summary>
    /// Scales the touch-pad z input into vertical camera movement.
    /// </summary>
    protected FP CameraUpAndDownSpeed = (FP)4;

    /// <summary>
    /// Scales the touch-pad x input into yaw of this transform.
    /// </summary>
    protected float CameraLeftAndRightSpeed = 30;

    /// <summary>
    /// CurDis accumulates distance travelled toward EndPos in state mode; TotalDis is the full
    /// start-to-end distance, and zero means arrive at once.
    /// </summary>
    protected FP CurDis;

    protected FP TotalDis;

    protected TSVector StartPos;
    protected TSVector EndPos;
    /// <summary>
    /// Latest frame message; CheckMoveDis reads it, so UpdateByNet stores it before running logic.
    /// </summary>
    public FrameMsg ReceiveFrameMsg;
    /// <summary>
    /// Latest state message; StateModeLerpFinshLogic reads its rotations when the interpolation
    /// ends.
    /// </summary>
    protected ModelPlayerInfo ReceiveStateMsg;

    /// <summary>
    /// Cached by GetCamera and CameraLookAtTra; each is looked up again only while it is still
    /// unset.
    /// </summary>
    private Camera MainC;
    private Transform LookAtTra;


#region 公用ち法
    protected float FrameTime
    {
        get => ModelHandle.GetInstance().FrameIntervalTime;
    }
    #endregion

    #region 基址迖讀更新 和 摄像机相裯をち
    #region Unity树墈循践法

    protected virtual void Awake()
    {

    }

    protected virtual void OnDestroy()
    {

    }
    // Update is called once per frame
    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {
        if (!_IsFrameMode)
        {
            UpdateLogic();
        }
    }
    #endregion

    /// <summary>
    /// Called only on the first InitRole call, before any movement, so FrameInterval has a value.
    /// </summary>
    protected virtual void InitConfig()
    {
        GetFrameInterval();
    }

    #region 角色移劢相裯动作况
    protected virtual void FrameModeLerpFinshLogic()
    {

    }

    /// <summary>
    /// At the end of a state-mode move, keeps the reached position and applies the rotation and
    /// model rotation from the last state message.
    /// </summary>
    protected virtual void StateModeLerpFinshLogic()
    {
        if (ReceiveStateMsg != null)
        {
            ChangePlayerPosAndRot(transform.position, ListToVector3(ReceiveStateMsg.Rotation), ListToVector3(ReceiveStateMsg.ModelRotation));
        }
    }

    protected virtual void CheckCollision()
    {

    }
    #endregion

    protected virtual void JoystickMoveStart()
    {

    }

    protected virtual void JoystickMoveEnd()
    {
    }

    protected virtual void JoystickMove(Vector2 dic)
    {

    }
    #endregion

    #region 角色更换相裯の相栔

    /// <summary>
    /// Stores the player data before InitRoleData, which reads PlayerData for gender, placement and
    /// user id.
    /// </summary>
    protected virtual void ChangeRole<T, R>(string resPath, string[] controllerName, UIPlayerModel playerData)
        where T : BaseAnimationFrameEventControl where R : BaseActionControl
    {
        PlayerData = playerData;
        InitRoleData<T, R>(resPath, controllerName);
    }

    /// <summary>
    /// The block below runs only while CurCC is unset, so components are added once; later calls
    /// only swap the animator controller. It expects a CharacterController and a BoxCollider on the
    /// same object, and makes the box a trigger.
    /// </summary>
    public virtual void InitRoleData<T, R>(string resPath, string[] controllerName)
        where T : BaseAnimationFrameEventControl where R : BaseActionControl
    {
        //初始化组件的大小
        if (!CurCC)
        {
            CurCC = GetComponent<CharacterController>();
            CurCollider = GetComponent<BoxCollider>();
            CurCollider.isTrigger = true;
            CurCC.center = new Vector3(0, 0.91f, 0);
            CurCC.radius = 0.22f;
            CurCC.height = 1.66f;

            CurCollider.center = new Vector3(0, 0.91f, 0);
            CurCollider.size = new Vector3(0.41f, 1.66f, 0.26f);


            Animator[] tmpAls = GetComponentsInChildren<Animator>(true);
            for (int i = 0; i < tmpAls.Length; i++)
            {
                if (tmpAls[i].transform.parent.name.Contains(ObjectName))
                {
                    CurActionControl = (BaseActionControl)tmpAls[i].gameObject.AddComponent<R>();
                    break;
                }
            }
            Model = CurActionControl.transform;

            // Frame mode places the player at the float InitPosition with InitRotation. State mode
            // uses the scaled BirthInfo values. In both modes the parent and model rotations
            // receive the same sum.
            ChangePlayerPosAndRot(IsFrameMode ? FloatListToVector3(PlayerData.InitPosition) : ListToVector3(PlayerData.BirthInfo.Position),
                                  (IsFrameMode ? Vector3.zero : ListToVector3(PlayerData.BirthInfo.Rotation)) +
                                  (IsFrameMode ? FloatListToVector3(PlayerData.InitRotation) : ListToVector3(PlayerData.BirthInfo.ModelRotation)),
                                  (IsFrameMode ? Vector3.zero : ListToVector3(PlayerData.BirthInfo.Rotation)) + (IsFrameMode ? FloatListToVector3(PlayerData.InitRotation) : ListToVector3(PlayerData.BirthInfo.ModelRotation)));

            AvatarCharacterControl playControl = GetComponentInChildren<AvatarCharacterControl>();
            // Clothing arrives through a callback. If no AvatarCharacterControl child exists,
            // nothing is applied. The face is set at low quality only after the cloth callback
            // runs.
            Singleton<AvatarFigureService>.Instance.Down(PlayerData.UserId, "", true, new Action<AvatarFigureData, string>((data, extra) =>
            {
                if (playControl == null)
                {
                    return;
                }
                AvatarResService service = new AvatarResService(false);
                service.SetCharacterCtrl(playControl);
                NorrovelDebug.InfoLightblue($"{PlayerData.NickName} 开始传衣服");
                service.SetCloth(data.GetFigureVo(true), suc =>
                {
                    playControl.gameObject.GetComponent<AvatarRunningEffectControl>().RestoreFromBlue();
                    playControl.ReleaseCloneLowCache();
                    playControl.RemoveAllDynamicBone(true);

                    service.SetFace(data.GetFigureVo(true), null, Avatar.QualityLevel.Low);
                }, false, false, Avatar.AvatarLayer.Player);

            }));
            // Adds the animation-event component only if the animator's object lacks one, then
            // initialises it with the player's gender.
            if (!CurActionControl.CurAnimator.GetComponent<T>())
            {
                var animationControl = (BaseAnimationFrameEventControl)CurActionControl.CurAnimator.gameObject.AddComponent<T>();
                animationControl.Init(PlayerData.Gender, true);
            }
        }
        // Runs on every call, so a repeat call can change the controller set without redoing
        // setup.
        ChangeAnimatorController(resPath, (GenderType)PlayerData.Gender, controllerName);
    }

    #endregion

    #region 角色动作相裯の相栔
    /// <summary>
    /// Plays the action when the layer-0 animation name does not contain the action's name and no
    /// transition is running. Otherwise only Run and Idle are replayed, and only if
    /// CurInputActionType differs. For example, if Run is requested while a Run clip plays and the
    /// input type is Idle, the action plays again.
    /// </summary>
    public virtual void PlayAction(ActionInfo.Types.ActionType actionType)
    {
        if (CurActionControl)
        {

            if (!CurActionControl.GetCurAnimationName(0).Contains(actionType.ToString()) && !CurActionControl.IsInTransition(0))
            {
                CurActionControl.PlayAction(actionType);
            }
            else if (actionType == ActionInfo.Types.ActionType.Run || actionType == ActionInfo.Types.ActionType.Idle)
            {
                if (CurActionControl.CurInputActionType != actionType)
                {
                    CurActionControl.PlayAction(actionType);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Zeroes the camera's local yaw, then aims it at the head bone returned by CameraLookAtTra.
    /// </summary>
    protected void ChangeCameraRotY()
    {
        if (GetCamera())
        {
            var euler = GetCamera().transform.localEulerAngles;
            euler.y = 0;
            GetCamera().transform.localEulerAngles = euler;
            GetCamera().transform.LookAt(CameraLookAtTra());
        }
    }

    /// <summary>
    /// Clamps y to the range CameraMoveDownPosition to CameraMoveUpPosition and pins x and z to
    /// CameraStartPos. With the defaults, y 3.4 becomes 3 and y 0.5 becomes 1.
    /// </summary>
    protected Vector3 GetLastValue(Vector3 pos)
    {
        var result = pos;

        if (result.y > CameraMoveUpPosition)
        {
            result.y = CameraMoveUpPosition;
        }
        else if (result.y < CameraMoveDownPosition)
        {
            result.y = CameraMoveDownPosition;
        }
        result.x = CameraStartPos.x;
        result.z = CameraStartPos.z;
        return result;
    }
    /// <summary>
    /// Finds the camera by object name and caches it; while none is found, each call searches again
    /// and returns null.
    /// </summary>
    protected Camera GetCamera()
    {
        if (!MainC)
        {
            var C1 = GameObject.Find("Game Duplicate Main Camera");
            if (C1)
            {
                MainC = C1.GetComponent<Camera>();
            }
        }
        return MainC;
    }
    /// <summary>
    /// Looks up the head bone under Model by name, so Model must be assigned first.
    /// </summary>
    protected Transform CameraLookAtTra()
    {
        if (!LookAtTra)
        {
            LookAtTra = Model.SeekTrans("Bip001 Head");
        }
        return LookAtTra;
    }
    /// <summary>
    /// Index 0 is the girl controller and index 1 the other, so the array needs two entries. The
    /// name is appended directly to resPath.
    /// </summary>
    protected void ChangeAnimatorController(string resPath, GenderType gender, string[] controllerName)
    {
        string resName = gender == GenderType.Girl ? controllerName[0] : controllerName[1];
        CurActionControl.ChangeRunTimeAnimator((RuntimeAnimatorController)ResLoader.Load(resPath + resName, false));
    }

    /// <summary>
    /// Casts straight down up to 5000 units against GroundLayer only and sets y to the hit height
    /// plus OffsetY. With no hit, the position stays as it is.
    /// </summary>
    private void CheckHeight()
    {
        if (Physics.Raycast(transform.position + _heightVector, Vector3.down, out RaycastHit hit, 5000f, LayerMask.GetMask(GroundLayer)))
        {
            var height = (FP)hit.point.y + (FP)OffsetY;
            float y = height.AsFloat();
            var position = transform.position;
            transform.position = new Vector3(position.x, y, position.z);
        }
    }

    #region 脚本vcr偿尠匒
    /// <summary>
    /// Sends an action, and optional movement, tagged with this player's IndexId. moveInfo may be
    /// null, which CheckMoveDis reads as no movement.
    /// </summary>
    protected void CreateFrameMsg(ActionInfo.Types.ActionType action, MoveInfo moveInfo = null)
    {
        var msg = new FrameMsg();
        msg.IndexId = PlayerData.IndexId;
        msg.ActionInfo = new ActionInfo();
        msg.ActionInfo.ActionType = action;
        msg.MoveInfo = moveInfo;
        ModelHandle.GetInstance().SendData<FrameMsg>(NewGameNetCode.UPDATE_BY_NET_REQUEST, msg);
    }
    #endregion
    #region 脚本vcr藝爵尠匒
    /// <summary>
    /// Writes only the inputs given. Two-dimensional directions map to x and z with y 0. An absent
    /// input leaves its list empty, and CheckMoveDis tests for that with Count &gt; 0.
    /// </summary>
    protected MoveInfo CreateMoveInfo(Vector3? dir, Vector2? joystickDir, Vector2? touchPadDir)
    {
        var msg = new MoveInfo();
        if (dir != null)
        {
            Vector3ToProtoList(msg.Direction, new Vector3((float)dir?.x, (float)dir?.y, (float)dir?.z));
        }

        if (joystickDir != null)
        {
            Vector3ToProtoList(msg.JoystickDirection, new Vector3((float)joystickDir?.x, 0, (float)joystickDir?.y));
        }

        if (touchPadDir != null)
        {
            Vector3ToProtoList(msg.TouchPadDirection, new Vector3((float)touchPadDir?.x, 0, (float)touchPadDir?.y));
        }

        return msg;
    }
    #endregion
    #region 來怩玩家位罝姿怩据
    /// <summary>
    /// Sends the current position, parent rotation and model rotation for state mode. A receiver
    /// reads them in UpdateByNet(ModelPlayerInfo) and StateModeLerpFinshLogic.
    /// </summary>
    protected void CreateModelPlayerMsg(ActionInfo.Types.ActionType action)
    {
        var msg = new ModelPlayerInfo();
        msg.UserId = PlayerData.UserId;
        Vector3ToProtoList(msg.Position, transform.position);
        Vector3ToProtoList(msg.Rotation, transform.eulerAngles);
        Vector3ToProtoList(msg.ModelRotation, Model.eulerAngles);
        msg.ActionInfo = new ActionInfo();
        msg.ActionInfo.ActionType = action;
        ModelHandle.GetInstance().SendData<ModelPlayerInfo>(NewGameNetCode.PREPARE_MOVE_REQUEST, msg);
    }
    #endregion
    #region 類⑥Γ鹽
    /// <summary>
    /// Appends without clearing, so the target list should be empty; ListToVector3 reads only the
    /// first three entries.
    /// </summary>
    protected void Vector3ToProtoList(RepeatedField<int> list, Vector3 v3)
    {
        var tempList = Vector3ToList(v3);
        for (int i = 0; i < tempList.Count; i++)
        {
            list.Add(tempList[i]);
        }
    }
    private float GetFrameInterval()
    {
        FrameInterval = FrameTime / 3;
        return FrameInterval;
    }
    #endregion

    /// <summary>
    /// An explicit Direction takes priority. Otherwise the touch pad turns the transform, and for
    /// the local user also raises or lowers and re-aims the camera, while the joystick sets the
    /// model's facing and movement. scale from LogicInNetRatio shortens the input: with 0.5, a
    /// touch-pad x of 1 turns half as far.
    /// </summary>
    private void CheckMoveDis(FP curDeltaTime, FP netLogicIndex)
    {
        if (ReceiveFrameMsg.MoveInfo != null)
        {
            if (ReceiveFrameMsg.MoveInfo.Direction.Count > 0)
            {
                MoveDis = ListToVector3(ReceiveFrameMsg.MoveInfo.Direction).ToTSVector();
            }
            else
            {
                FP scale = FrameEventEx.LogicInNetRatio(netLogicIndex);
                if (ReceiveFrameMsg.MoveInfo.TouchPadDirection.Count > 0)
                {
                    TSVector rotateAngle = TSVector.Lerp(TSVector.zero, ListToVector3(ReceiveFrameMsg.MoveInfo.TouchPadDirection).ToTSVector(), scale);
                    if(PlayerData.UserId == Singleton<BaseModel>.Instance.userId && GetCamera())
                    {
                        GetCamera().transform.Translate((TSVector.up *rotateAngle.z* CameraUpAndDownSpeed * curDeltaTime).ToVector(), Space.World);
                        GetCamera().transform.localPosition = GetLastValue(GetCamera().transform.localPosition);
                        ChangeCameraRotY();
                    }
                    transform.Rotate((TSVector.up * rotateAngle.x * (FP)CameraLeftAndRightSpeed * curDeltaTime).ToVector(), Space.Self);
                }
                if (ReceiveFrameMsg.MoveInfo.JoystickDirection.Count > 0)
                {
                    TSVector rotateAngle= TSVector.Lerp(TSVector.zero, ListToVector3(ReceiveFrameMsg.MoveInfo.JoystickDirection).ToTSVector(), scale);
                    // LookAt uses only the direction of the offset, so scale changes facing only
                    // when it makes the offset zero.
                    TSVector forward = Model.position.ToTSVector() + rotateAngle;
                    Model.LookAt(forward.ToVector());

                    TSVector modelEulerAngles = Model.transform.eulerAngles.ToTSVector();
                    // Adds the parent's yaw to the model's yaw after LookAt; MoveDis then follows
                    // the adjusted model forward.
                    modelEulerAngles.y += transform.eulerAngles.ToTSVector().y;

                    Model.eulerAngles = modelEulerAngles.ToVector();

                    MoveDis = Model.forward.ToTSVector();
                }
                else
                {
                    MoveDis = TSVector.zero;
                }
                
            }
        }
        else
        {
            MoveDis = TSVector.zero;
        }
    }

    #region 遶郔状怩相赺の况遶
    /// <summary>
    /// Index -1 marks calls from FixedUpdate, which reach UpdateLogic only in state mode.
    /// </summary>
    private void UpdateLogic()
    {
        UpdateLogic(-1);
    }
    #endregion


    #region 遶郔状怩相赺の况遶
    /// <summary>
    /// Computes a completion percent. In frame mode, percent becomes 1 only at the last logic step
    /// of a network frame. In state mode, CurDis grows by deltaTime times MoveSpeed: with TotalDis
    /// 2, speed 4 and delta 0.02, each step covers 0.08, so 25 steps finish. Reaching 1 runs the
    /// mode's finish logic and clears IsCanMove. Height and collision checks run even when no move
    /// happens.
    /// </summary>
    private void UpdateLogic(int netLogicIndex)
    {
        if (IsCanMove && !IsLockControl)
        {
            var prePos = transform.position;

            FP deltaTime = (FP)FrameInterval;

            
            FP percent = (FP)0;
            if (IsFrameMode)
            {
                CheckMoveDis(deltaTime, netLogicIndex);
                CurCC.Move((MoveDis * deltaTime * MoveSpeed).ToVector());
                // Records move information only for index values of 1 or less.
                if (netLogicIndex <= 1)
                {
                    Singleton<RecordFrameLog>.Instance.RecordSpecialOrFixedTimeInfo(ChangeType.Move, this, null, 0, false);
                }
                if (FrameEventEx.IsLogicInNetEnd(netLogicIndex))
                {
                    percent = (FP)1;
                }
            }
            else if (TotalDis != 0)
            {
                CurDis += deltaTime * MoveSpeed;
                percent = CurDis / TotalDis;
                percent = percent > 1 ? 1 : percent;
                transform.Position(TSVector.Lerp(StartPos, EndPos, percent).ToVector());
            }
            else
            {
                percent = 1;
            }
            // Players other than the local user turn to face their horizontal movement since the
            // previous position.
            if (PlayerData.UserId != Singleton<BaseModel>.Instance.userId)
            {
                var moveDic = (Model.position - prePos);
                moveDic.y = 0;
                Model.LookAt(Model.position + moveDic.normalized);
            }
            if (((long)percent) == 1)
            {
                if (IsFrameMode)
                {
                    FrameModeLerpFinshLogic();
                }
                else
                {
                    StateModeLerpFinshLogic();
                }
                IsCanMove = false;
            }
        }

        
        CheckHeight();
        
        CheckCollision();
    }
    #endregion
    /// <summary>
    /// The first call, while PlayerData is unset, does full setup; ObjectName is set before
    /// ChangeRole because the animator search uses it. Later calls only replace the data and
    /// re-place the player.
    /// </summary>
    public virtual void InitRole<T, R>(string resPath, string[] controllerName, string objectName, UIPlayerModel playerData, bool isFrameMode)
        where T : BaseAnimationFrameEventControl where R : BaseActionControl
    {

        IsFrameMode = isFrameMode;

        if (PlayerData == null)
        {
            InitConfig();
            
 
            ObjectName = objectName;
            ChangeRole<T, R>(resPath, controllerName, playerData);
        }
        else
        {
            PlayerData = playerData;
            ChangePlayerPosAndRot(IsFrameMode ? FloatListToVector3(PlayerData.InitPosition) : ListToVector3(PlayerData.BirthInfo.Position),
                   (IsFrameMode ? Vector3.zero : ListToVector3(PlayerData.BirthInfo.Rotation)) +
                   (IsFrameMode ? FloatListToVector3(PlayerData.InitRotation) : ListToVector3(PlayerData.BirthInfo.ModelRotation)),
                   (IsFrameMode ? Vector3.zero : ListToVector3(PlayerData.BirthInfo.Rotation)) + (IsFrameMode ? FloatListToVector3(PlayerData.InitRotation) : ListToVector3(PlayerData.BirthInfo.ModelRotation)));
        }
    }

    /// <summary>
    /// Ignored while control is locked. The message is stored before PlayAction and UpdateLogic
    /// because CheckMoveDis reads it, and FrameInterval is recomputed from the current frame time.
    /// A null message still snaps the height and checks collisions.
    /// </summary>
    public void UpdateByNet(FrameMsg frameData, int netLogicIndex)
    {
        if (frameData != null)
        {
            if (IsLockControl)
            {
                return;
            }

            ReceiveFrameMsg = frameData;

            PlayAction(frameData.ActionInfo.ActionType);
            IsCanMove = true;
            GetFrameInterval();
            UpdateLogic(netLogicIndex);
        }
        else
        {
            CheckHeight();

            CheckCollision();
        }
    }

    /// <summary>
    /// Starts interpolation from the current position, resetting CurDis; FixedUpdate then advances
    /// it. A target equal to the current position gives TotalDis 0, which finishes on the next
    /// step.
    /// </summary>
    public void UpdateByNet(ModelPlayerInfo modelPlayerInfo)
    {
        ReceiveStateMsg = modelPlayerInfo;

        PlayAction(modelPlayerInfo.ActionInfo.ActionType);

        StartPos = transform.position.ToTSVector();
        EndPos = ListToVector3(modelPlayerInfo.Position).ToTSVector();
        TotalDis = TSVector.Distance(transform.position.ToTSVector(), EndPos);
        CurDis = 0;
        IsCanMove = true;
    }
    #region 磁廆 攺 马心 兟噐
    #region 遶郔哬哬匒
    
    public virtual void CheckAttackRange()
    {
    }
    #endregion

    #region 遶郔角区洐
    public virtual void CreateObject()
    {
    }
    #endregion
    #endregion
    #region 捗覩斆の砞儂遶郔
    public void ChangeMoveSpeed(float speed)
    {
        MoveSpeed = (FP)speed;
    }
    /// <summary>
    /// Multiplies the world scale by the box size axis by axis, so rotation is not taken into
    /// account.
    /// </summary>
    public Vector3 GetBoxColliderRange(BoxCollider box)
    {
        var result = box.GetWorldScale();
        result.x *= box.size.x;
        result.y *= box.size.y;
        result.z *= box.size.z;
        return result;
    }
    /// <summary>
    /// Adds the local center to the world position as is, which gives the world center only when
    /// the transform has unit scale and no rotation.
    /// </summary>
    public Vector3 GetBoxColliderCentrePosition(BoxCollider box)
    {
        var result = box.transform.position;
        result.x += box.center.x;
        result.y += box.center.y;
        result.z += box.center.z;
        return result;
    }
    public bool IsFrameMode
    {
        get=> _IsFrameMode;
        set => _IsFrameMode = value;
    }
    /// <summary>
    /// Model's rotation is set only once Model is assigned, which InitRoleData does before its
    /// first call here.
    /// </summary>
    public void ChangePlayerPosAndRot(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
 
        transform.Position(pos);
        transform.eulerAngles = parentRot;
        if (Model)
        {
            Model.eulerAngles = modelRot;
        }
    }

    #endregion

    #region 秶強02155類⑥°鹽

    /// <summary>
    /// A null or empty list gives the zero vector; otherwise at least three entries are needed, and
    /// each is divided by FloatOffset.
    /// </summary>
    public Vector3 ListToVector3(RepeatedField<int> vector3List)
    {
        if (vector3List == null || vector3List.Count <= 0)
        {
            return TSVector.zero.ToVector();
        }
        return new TSVector(vector3List[0] / (FP)FloatOffset, vector3List[1] / (FP)FloatOffset, vector3List[2] / (FP)FloatOffset).ToVector();
    }
    /// <summary>
    /// Has no length check, so the list needs three entries.
    /// </summary>
    public Vector3 FloatListToVector3(List<float> vector3List)
    {
        return new Vector3(vector3List[0], vector3List[1], vector3List[2]);
    }
    /// <summary>
    /// For example, (1.5, 0, -2) becomes 1500000, 0 and -2000000.
    /// </summary>
    public List<int> Vector3ToList(Vector3 v3)
    {
        var tempRawV3 = new TSVector(
            (FP)v3.x * FloatOffset,
            (FP)v3.y * FloatOffset,
            (FP)v3.z * FloatOffset
            );

        return new List<int> { tempRawV3.x.AsInt(), tempRawV3.y.AsInt(), tempRawV3.z.AsInt() };
    }
    public List<float> Vector3ToFloatList(Vector3 v3)
    {
        return new List<float> { v3.x, v3.y, v3.z };
    }
    #endregion
}
