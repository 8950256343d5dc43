/*
 * Shared constants, listener interfaces and a render-smoothing helper for the networked
 * (frame-sync) game. The enums hold fixed numeric or name values that are exchanged with servers
 * or stored in other fields, so existing members keep their values. The Game2.NetCore interfaces
 * split network traffic by kind: raw frames and state messages, connection events, logic frames,
 * common notices, room events and network-state changes. InterpolationController and
 * InterpolatedTransform form a pair. The controller records the last two FixedUpdate times and
 * turns the current Time.time into a 0..1 factor. Each InterpolatedTransform keeps its own last
 * two fixed-step poses and blends them with that factor every rendered frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跑酷（帧同步）游戏里共用的常量
/// </summary>
public static class CommonMsg
{
    /// <summary>
    /// 玩家性别，与 GenderType 相同：1 男，2 女
    /// </summary>
    public enum PlayerGender
    {
        GenderMale = 1,
        GenderFemale = 2
    }

    /// <summary>
    /// ModelHandle 的数据通道号
    /// </summary>
    public enum ProtocolID
    {
        /// <summary>
        /// 广播角色变化（被攻击变成怪物），即 NewGameUICode.ATTACK_ACTION
        /// </summary>
        IdBoardcastChangeRole = 9002
    }
}

/// <summary>
/// 房间接口（老游戏服务器）的状态常量
/// </summary>
public static class RoomApi
{
    /// <summary>
    /// 玩家状态：围捕中（正常）、受伤、阵亡，后两种头像置灰
    /// </summary>
    public enum PlayerStatus
    {
        Encircleing = 0,
        Injured = 1,
        Schieteling = 2
    }

    /// <summary>
    /// 房间状态
    /// </summary>
    public enum RoomStatus
    {
        InGame = 3
    }
}

/// <summary>
/// 房间状态（RoomInfo.status，接着 RoomState 的 1 初始化、2 准备、3 开始、4 进行中）：进行中、已结束
/// </summary>
public enum RoomStatusEntity
{
    RUNNING = 4,
    FINISHED = 5
}

/// <summary>
/// 房间状态（RoomInfo.status，同 RoomState.GameInit、GameReady）：等待、准备，这两种进准备场景
/// </summary>
public enum RoomStatus
{
    /// <summary>
    /// RoomInfo.status values are split across two enums: 1 and 2 are here and 4 and 5 are in
    /// RoomStatusEntity, while 3 appears only as RoomApi.RoomStatus.InGame.
    /// </summary>
    WAITING = 1,
    READY = 2
}

/// <summary>
/// 老游戏服务器的消息类型，名字即发送的 type 字符串
/// </summary>
public enum PRO
{
    /// <summary>
    /// The member name itself is the wire value, so renaming it changes what is sent.
    /// </summary>
    SWITCH_ROLE_REQUEST
}

namespace Game2.NetCore
{
    /// <summary>
    /// UDP 连接的错误；值放进 ErrorTip.Code 再转回来
    /// </summary>
    public enum UdpError
    {
        /// <summary>
        /// These values travel as plain integers inside ErrorTip.Code and are cast back, so the
        /// numbers must stay stable.
        /// </summary>
        Connect = 1,
        Internal = 2,
        Receive = 3,
        Send = 4
    }
}

namespace Game2.Common
{
    /// <summary>
    /// 网络状态变化的来源：系统网络（Android 回调）、应用切到后台再回来
    /// </summary>
    public enum NetworkState
    {
        Android = 1,
        App = 2
    }
}

namespace Game2.NetCore.Interface
{
    /// <summary>
    /// 收到的原始数据：帧广播与其他状态消息
    /// </summary>
    public interface IRawDataListener
    {
        void OnFrameByNet(RawData rawData);
        void OnStateMessage(RawData rawData);
    }

    /// <summary>
    /// 连接的开始、关闭与错误
    /// </summary>
    public interface IConnectListener
    {
        void OnStart();
        void OnClosed();
        void OnError(UdpError code, string reason);
    }

    /// <summary>
    /// UdpClient 的监听者：连接事件加原始数据
    /// </summary>
    public interface INetClientListener : IRawDataListener
    {
        /// <summary>
        /// These repeat IConnectListener's members instead of inheriting it, so one public method
        /// on a class that implements both interfaces satisfies both.
        /// </summary>
        void OnStart();
        void OnClosed();
        void OnError(UdpError code, string reason);
    }

    /// <summary>
    /// 帧消息：逻辑帧与等待网络帧
    /// </summary>
    public interface INetFrameMsgListener
    {
        void OnFrameByLogic(float timeScale, int frameNum, int logicFrameNum, FrameEvent frameEvent);
        void OnWaitFrameByNet(int type);
    }

    /// <summary>
    /// 通用消息：连接成功、系统断开、错误、系统通知
    /// </summary>
    public interface INetCommonMsgListener
    {
        void OnConnectSuccess();
        void OnSystemBreak(ErrorTip errorTip);
        void OnErrorFail(ErrorTip errorTip);
        void OnSystemNotice(NorrovelString norrovelString);
    }

    /// <summary>
    /// 房间消息
    /// </summary>
    public interface INetRoomMsgListener
    {
        void OnJoinRoom(Player player);
        void OnLeaveRoomInfo(NorrovelInt64 norrovelInt64);
        void OnLoadInfo(RoomInfo loadinfo);
        void OnRoomInfo(RoomInfo roomInfo);
        void OnReceiveGameMsg(NorrovelString norrovelString);
        void OnGameReady(NorrovelInt32 norrovelInt32);
        void OnGameStart(RoomInfo roomInfo);
        void OnGameOver(GameOver gameover);
        void OnPrepareMove(ModelPlayerInfo modelPlayerInfo);
        void OnPlayerStatusChange(SyncPlayerConnectStatus player);
    }

    /// <summary>
    /// 网络状态：连上、断开（参数为 NetworkState）
    /// </summary>
    public interface INetworkStateListener
    {
        void OnConnect(int code);
        void OnDisconnect(int code);
    }
}

namespace Game2.NetCore.Handler
{
    /// <summary>
    /// 接收链上的一个处理节点
    /// </summary>
    public interface IReceiveRawHandler
    {
        /// <summary>
        /// Because rawData is passed by ref, a handler can replace the RawData that the caller and
        /// any later nodes see.
        /// </summary>
        bool HandleMessage(ref RawData rawData, Interface.IRawDataListener listener = null);
    }
}

namespace Game2.Utils
{
    /// <summary>
    /// 记下最近两次 FixedUpdate 的时间，算出当前帧在两次固定步长之间的插值比例
    /// </summary>
    public class InterpolationController : MonoBehaviour
    {
        /// <summary>
        /// The fields are static so that InterpolatedTransform can read the factor without holding
        /// a reference, and every enabled controller writes the same fields.
        /// </summary>
        private static float[] _lastFixedUpdateTimes = new float[2];
        private static int _newTimeIndex;
        private static float _interpolationFactor;

        /// <summary>
        /// 0 为上一个固定步长的状态，1 为最新的状态
        /// </summary>
        public static float InterpolationFactor
        {
            get { return _interpolationFactor; }
        }

        private static int OldTimeIndex
        {
            // The index of the other slot in the two-slot ring, which holds the older time.
            get { return _newTimeIndex == 0 ? 1 : 0; }
        }

        private void Start()
        {
            // Both slots start equal, so Update reports a factor of 1 (newest state) until two
            // distinct fixed steps have been recorded.
            _lastFixedUpdateTimes = new float[] { Time.fixedTime, Time.fixedTime };
            _newTimeIndex = 0;
        }

        private void FixedUpdate()
        {
            // The index flips first and then the older slot is overwritten, so the slot just
            // written becomes the newest and the previous newest becomes the older.
            _newTimeIndex = OldTimeIndex;
            _lastFixedUpdateTimes[_newTimeIndex] = Time.fixedTime;
        }

        private void Update()
        {
            float newerTime = _lastFixedUpdateTimes[_newTimeIndex];
            float olderTime = _lastFixedUpdateTimes[OldTimeIndex];
            if (newerTime != olderTime)
            {
                // Example: the older step is at 0.98, the newer at 1.00 and Time.time is 1.01,
                // giving 0.01 / 0.02 = 0.5. Clamp01 holds the factor at 1 if a frame runs past the
                // next expected step.
                _interpolationFactor = Mathf.Clamp01((Time.time - newerTime) / (newerTime - olderTime));
            }
            else
            {
                // Equal times would divide by zero, so the newest state is shown instead.
                _interpolationFactor = 1;
            }
        }
    }

    /// <summary>
    /// 物体在固定步长里移动，画面帧里在最近两次固定步长的位置之间插值，移动看起来平滑。
    /// InterpolatedTransformUpdater 在每个固定步长最后调用 LateFixedUpdate 记下新状态。
    /// </summary>
    public class InterpolatedTransform : MonoBehaviour
    {
        /// <summary>
        /// Holds local-space values, so interpolation happens relative to the parent.
        /// </summary>
        private struct TransformData
        {
            public Vector3 position;
            public Quaternion rotation;
            public Vector3 scale;

            public TransformData(Vector3 position, Quaternion rotation, Vector3 scale)
            {
                this.position = position;
                this.rotation = rotation;
                this.scale = scale;
            }
        }

        /// <summary>
        /// A two-slot ring like the controller's, alternated by LateFixedUpdate.
        /// </summary>
        private readonly TransformData[] _lastTransforms = new TransformData[2];
        private int _newTransformIndex;

        private void OnEnable()
        {
            ForgetPreviousTransforms();
            // Without the updater nothing calls LateFixedUpdate, so the newest slot would never
            // advance and Update would keep snapping back to the OnEnable pose.
            if (GetComponent<InterpolatedTransformUpdater>() == null)
            {
                gameObject.AddComponent<InterpolatedTransformUpdater>();
            }
        }

        /// <summary>
        /// 两个记录都设为当前状态（瞬移后调用，避免从旧位置插值过来）
        /// </summary>
        public void ForgetPreviousTransforms()
        {
            var current = new TransformData(transform.localPosition, transform.localRotation, transform.localScale);
            _lastTransforms[0] = current;
            _lastTransforms[1] = current;
            _newTransformIndex = 0;
        }

        private void FixedUpdate()
        {
            // 固定步长开始时先还原到最新的真实状态，移动逻辑在它上面继续
            var newest = _lastTransforms[_newTransformIndex];
            transform.localPosition = newest.position;
            transform.localRotation = newest.rotation;
            transform.localScale = newest.scale;
        }

        /// <summary>
        /// 固定步长的移动做完后记下新状态
        /// </summary>
        public void LateFixedUpdate()
        {
            // Flipping and then writing makes the old "newest" the older sample. This must run
            // after all movement for the step, or a half-moved pose gets recorded.
            _newTransformIndex = OldTransformIndex();
            _lastTransforms[_newTransformIndex] = new TransformData(transform.localPosition, transform.localRotation, transform.localScale);
        }

        private void Update()
        {
            var newest = _lastTransforms[_newTransformIndex];
            var older = _lastTransforms[OldTransformIndex()];
            var t = InterpolationController.InterpolationFactor;
            // With t = 0 this is the previous step's pose and with t = 1 the latest one, so the
            // rendered object trails the simulation by up to one fixed step.
            transform.localPosition = Vector3.Lerp(older.position, newest.position, t);
            transform.localRotation = Quaternion.Slerp(older.rotation, newest.rotation, t);
            transform.localScale = Vector3.Lerp(older.scale, newest.scale, t);
        }

        private int OldTransformIndex()
        {
            return _newTransformIndex == 0 ? 1 : 0;
        }
    }
}

/// <summary>
/// HTTP 回调的状态码（HttpUtils：0 成功，大于 0 为业务错误，负数为网络错误）
/// </summary>
public static class ErrorCode
{
    /// <summary>
    /// Callbacks compare their code with this value, or with CDError.Succeed, which is also 0.
    /// </summary>
    public const int Success = 0;
}

/// <summary>
/// HTTP 回调的状态码（同 ErrorCode）
/// </summary>
public enum CDError
{
    Succeed = 0
}
