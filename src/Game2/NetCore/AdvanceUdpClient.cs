/*
 * Buffers server frame events and plays them back through the frame listener, spreading each logic
 * frame over LogicFrameScale physics steps. During loading, or when too many frames pile up, it
 * raises Unity's time scale to drain the backlog. Outgoing frame messages are held in an input
 * queue and sent as one packet each time a server frame arrives, while other message types go
 * straight to the base client. OnFrameByNet fills the output queue under a lock on this instance,
 * and FixedUpdate reads it under the same lock once frame mode is on. State messages are routed to
 * the common or room listener, and some of them flush the buffer first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Game2.NetCore.Handler;
using Game2.NetCore.Interface;
using UnityEngine;

namespace Game2.NetCore
{
    /// <summary>
    /// 回放用的能力增强的UDP
    /// </summary>
    public class AdvanceUdpClient : SimpleUdpClient
    {
        /// <summary>
        /// 逻辑帧/渲染帧
        /// </summary>
        public const int LogicFrameScale = 3;

        private const bool IsDebug = false;
        private const int LoadInfoMsgType = 1015;
        private const int FrameMsgType = 1016;
        private const byte GameFrameCmd = 1;
        /// <summary>
        /// Outgoing frame messages waiting for the next server frame, guarded by _inputLock.
        /// </summary>
        private readonly Queue<FrameMsg> _inputMsgQueue = new Queue<FrameMsg>();
        /// <summary>
        /// Received frames waiting to be played, guarded by a lock on this instance that
        /// OnFrameByNet, FixedUpdate, Stop and DisableFrameMode share.
        /// </summary>
        private readonly Queue<OutQueueItem> _outFrameQueue = new Queue<OutQueueItem>();
        private readonly object _inputLock = new object();
        /// <summary>
        /// 是否清空过缓冲队列
        /// </summary>
        private bool _bufferConsumed = true;
        /// <summary>
        /// Playback stays paused until more than MinFrameLimit frames are buffered, and
        /// fast-forward drains down to below MinFrameLimit. More than MaxFrameLimit during normal
        /// play triggers a speed-up.
        /// </summary>
        private const int MaxFrameLimit = 8;
        private const int MinFrameLimit = 4;
        /// <summary>
        /// Playback phase, read and written with Interlocked: 1 while loading and sampling arrival
        /// times, 0 once arrivals have smoothed and a final fast-forward is due, and 2 for normal
        /// play, which is the start value.
        /// </summary>
        private int _frameLoading = 2;
        /// <summary>
        /// Arrival intervals in milliseconds, measured during loading and capped at 36 entries.
        /// </summary>
        private readonly List<float> _recentFrames = new List<float>(5);

        /// <summary>
        /// 时间比例
        /// </summary>
        public const int MaxTimeScale = 5;
        private float _timeScale = 1;

        /// <summary>
        /// Sequence number for outgoing frame packets, pre-incremented so the first one sent is 1.
        /// </summary>
        private int _sendFrameCount;
        private INetFrameMsgListener _frameMsgListener;
        private INetCommonMsgListener _commonMsgListener;
        private INetRoomMsgListener _roomMsgListener;
        public INetFrameMsgListener FrameMsgListener
        {
            get => _frameMsgListener;
            set => _frameMsgListener = value;
        }

        public INetCommonMsgListener CommonMsgListener
        {
            get => _commonMsgListener;
            set => _commonMsgListener = value;
        }

        public INetRoomMsgListener RoomMsgListener
        {
            get => _roomMsgListener;
            set => _roomMsgListener = value;
        }

        #region 通用时钟时间同步

        /// <summary>
        /// 用来指明当前处理的模式
        /// 0=初始化状态/等待确认
        /// 1=即时模式消息
        /// </summary>
        private int _frameMode;

        /// <summary>
        /// Fixed step saved in Play and restored in SelfRelease.
        /// </summary>
        private float _originFixedDeltaTime;
        private float _intervalTime;

        public override int CurrentFrameIndex
        {
            get
            {
                // A compare-exchange whose value and comparand are equal only reads _frameMode
                // atomically. The index is -1 before the first frame arrives or when no item is
                // being played.
                if (Interlocked.CompareExchange(ref _frameMode, 1, 1) >= 1)
                {
                    return _currQueueItem?.Id ?? -1;
                }

                return -1;
            }
        }

        private float TimeScale
        {
            get => _timeScale;
            set
            {
                // Changes of 0.01 or less are ignored, which avoids repeated writes to
                // Time.timeScale.
                if (Math.Abs(value - _timeScale) <= 0.01) return;

                _timeScale = value;
                Time.timeScale = value;
            }
        }

        public float IntervalTime
        {
            get => _intervalTime;
            set
            {
                if (value <= 0) return;

                _intervalTime = value;
                // Each logic frame is played over LogicFrameScale physics steps, so 0.055 s gives
                // a fixed step of about 0.0183 s.
                Time.fixedDeltaTime = _intervalTime / LogicFrameScale;
            }
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public override void Play(UdpClient client = null)
        {
            base.Play(client);
            // Saved before IntervalTime changes the fixed step, so SelfRelease can put the
            // original back.
            _originFixedDeltaTime = Time.fixedDeltaTime;
            IntervalTime = 0.055f;
        }

        public override void Stop()
        {
            base.Stop();
            lock (_inputLock)
            {
                _inputMsgQueue?.Clear();
            }

            lock (this)
            {
                _outFrameQueue?.Clear();
            }

            // Back to frame mode 0, so FixedUpdate stops playing frames until the next server
            // frame arrives.
            Interlocked.Exchange(ref _frameMode, 0);
        }

        private void OnDisable()
        {
            SelfRelease();
        }

        private void FixedUpdate()
        {
            HandleStateMessage();
            // Frames are handled only after OnFrameByNet has switched the mode to 1.
            if (Interlocked.CompareExchange(ref _frameMode, 0, 0) <= 0) return;

            lock (this)
            {
                HandleFrameMessage();
            }
        }

        private void OnDestroy()
        {
            SelfRelease();
        }

        /// <summary>
        /// 资源回收
        /// </summary>
        protected override void SelfRelease()
        {
            // Time scale and fixed step are restored on both disable and destroy.
            base.SelfRelease();
            TimeScale = 1;
            Time.fixedDeltaTime = _originFixedDeltaTime;
        }

        #endregion

        #region 加载进度消息
        /// <summary>
        /// 上一次收到帧的时间(毫秒)
        /// </summary>
        private long _lastRealtime;
        /// <summary>
        /// 当前逻辑帧内已处理的渲染帧计数
        /// </summary>
        private int _frameInterval;
        /// <summary>
        /// 当前处理中的元素
        /// </summary>
        private OutQueueItem _currQueueItem;
        /// <summary>
        /// 是否先手填帧
        /// </summary>
        private bool _firstFillFrame;

        /// <summary>
        /// With speedUp, enters the loading phase: arrival statistics are cleared, the listener is
        /// told to wait, and on the first fill the head frame may be skipped. The message itself
        /// goes out through the base client, because its type is not the frame type.
        /// </summary>
        public bool SendLoading(NorrovelInt32 msg, bool speedUp = true)
        {
            if (speedUp)
            {
                Interlocked.Exchange(ref _frameLoading, 1);
                FrameMsgListener?.OnWaitFrameByNet(1);
                _recentFrames?.Clear();
                NorrovelDebug.InfoPurple("Start Loading Frame...");
                _firstFillFrame = true;
            }

            return Send(LoadInfoMsgType, msg);
        }

        /// <summary>
        /// 发送自身业务逻辑消息
        /// </summary>
        /// <param name="obj">业务对象</param>
        /// <param name="msgType"></param>
        /// <typeparam name="T">业务逻辑对象/proto</typeparam>
        /// <returns></returns>
        public override bool Send<T>(int msgType, T obj)
        {
            // Only frame-type messages are intercepted; every other type is sent right away by the
            // base client.
            if (msgType != FrameMsgType)
                return base.Send<T>(msgType, obj);

            lock (_inputLock)
            {
                // Queued rather than sent; SendFrameMessages packs these into one packet when the
                // next server frame arrives.
                _inputMsgQueue.Enqueue(obj as FrameMsg);
            }

            return true;
        }

        /// <summary>
        /// 接收基于帧的网络数据
        /// </summary>
        /// <param name="rawData"></param>
        public override void OnFrameByNet(RawData rawData)
        {
            // Outgoing input is flushed first, so one client packet goes out per server frame
            // received.
            SendFrameMessages();

            var frame = SerializeUtils.DeSerialize<FrameEvent>(rawData.BodyData);
            lock (this)
            {
                // The first frame switches frame mode from 0 to 1; later frames leave it at 1.
                Interlocked.CompareExchange(ref _frameMode, 1, 0);
                if (_outFrameQueue.Count <= 0)
                {
                    // An empty queue means playback has caught up, so HandleFrameMessage waits to
                    // rebuffer before playing again.
                    _bufferConsumed = true;
                }

                if (Interlocked.CompareExchange(ref _frameLoading, 1, 1) == 1)
                {
                    var time = RawSendHandler.GetMillisecond();
                    if (_lastRealtime <= 0)
                    {
                        // On the first sample the previous time is set one interval back, so the
                        // first cost equals IntervalTime in milliseconds.
                        _lastRealtime = time - (long)(IntervalTime * 1000);
                    }

                    bool removed = false;
                    // Keeps a sliding window of 36 samples. removed marks that the window is full,
                    // and loading can end only then.
                    if (_recentFrames.Count >= 36)
                    {
                        removed = true;
                        _recentFrames.RemoveAt(0);
                    }
                    var cost = time - _lastRealtime;
                    // 超过帧间隔1.2倍的耗时不计入统计
                    if (cost <= IntervalTime * 1000 * 1.2)
                    {
                        _recentFrames.Add(cost);
                    }
                    _lastRealtime = time;
                    // Loading ends once the window is full and the average interval exceeds
                    // IntervalTime/1.2. With 0.055 s, samples above 66 ms are dropped and the
                    // average must exceed about 45.8 ms, meaning frames now arrive close to live
                    // pace rather than in a burst.
                    if (removed && _recentFrames.Average() > IntervalTime * 1000 / 1.2)
                    {
                        // 都平滑
                        if (Interlocked.CompareExchange(ref _frameLoading, 0, 1) == 1)
                        {
                            NorrovelDebug.InfoPurple("End Loading Frame...");
                        }
                    }
                }

                // Stored with the packet's frame number and timestamp for PreformFrameByNet to
                // play.
                _outFrameQueue.Enqueue(new OutQueueItem(rawData.FrameNum, rawData.Timestamp, frame));
            }
        }

        private void SendFrameMessages()
        {
            lock (_inputLock)
            {
                FrameMsg run = null;
                FrameMsg other = null;
                // Drains the whole queue. The last non-Run action wins over any Run action, and
                // messages without ActionInfo are dropped.
                while (_inputMsgQueue.Count > 0)
                {
                    var frameMsg = _inputMsgQueue.Dequeue();
                    if (frameMsg.ActionInfo != null)
                    {
                        if (frameMsg.ActionInfo.ActionType != ActionInfo.Types.ActionType.Run)
                        {
                            other = frameMsg;
                        }
                        else
                        {
                            run = frameMsg;
                        }
                    }
                }

                var rawData = RawData.Create(++_sendFrameCount, GameFrameCmd,
                    FrameMsgType,
                    SerializeUtils.SerializeByte(other ?? run));
                // 直接发出，不用在播放线程进行发送
                _udpClient.SendRawData(rawData);
            }
        }
        #endregion

        private void DisableFrameMode()
        {
            lock (_inputLock)
            {
                _inputMsgQueue?.Clear();
            }

            Interlocked.Exchange(ref _frameMode, 0);
            _currQueueItem = null;

            // 先清空缓冲，并保证无线程竞争可能
            lock (this)
            {
                // Every buffered frame is played to the listener before the state change is
                // reported. Each item takes up to LogicFrameScale calls and is dequeued on the
                // call that completes it.
                while (_outFrameQueue.Count > 0)
                {
                    PreformFrameByNet();
                }
            }
        }

        protected override void DispatchStateMessage(RawData rawData)
        {
            // Unhandled codes are ignored. Each handled code deserializes the body to its own type
            // before calling the listener, and the call is skipped when that listener is not set.
            var cmd = (NewGameNetCode)rawData.MsgType;
            NorrovelDebug.InfoGreen("UDP-Rec:" + cmd);
            switch (cmd)
            {
                /// 通用
                case NewGameNetCode.CONNECT_SUCCESS:
                    CommonMsgListener?.OnConnectSuccess();
                    break;
                case NewGameNetCode.SYS_BREAK:
                    DisableFrameMode();
                    CommonMsgListener?.OnSystemBreak(SerializeUtils.DeSerialize<ErrorTip>(rawData.BodyData));
                    break;
                case NewGameNetCode.ERROR_FAIL:
                    CommonMsgListener?.OnErrorFail(SerializeUtils.DeSerialize<ErrorTip>(rawData.BodyData));
                    break;
                case NewGameNetCode.SYS_NOTICE:
                    CommonMsgListener?.OnSystemNotice(SerializeUtils.DeSerialize<NorrovelString>(rawData.BodyData));
                    break;

                /// 房间消息
                case NewGameNetCode.JOIN_ROOM:
                    RoomMsgListener?.OnJoinRoom(SerializeUtils.DeSerialize<Player>(rawData.BodyData));
                    break;
                case NewGameNetCode.LEAVE_ROOM:
                    RoomMsgListener?.OnLeaveRoomInfo(SerializeUtils.DeSerialize<NorrovelInt64>(rawData.BodyData));
                    break;
                case NewGameNetCode.LOAD_INFO:
                    DisableFrameMode();
                    RoomMsgListener?.OnLoadInfo(SerializeUtils.DeSerialize<RoomInfo>(rawData.BodyData));
                    break;
                case NewGameNetCode.ROOM_INFO:
                    DisableFrameMode();
                    // Resets the render step counter, so the next frame starts its logic frame
                    // from the first step.
                    _frameInterval = 0;
                    RoomMsgListener?.OnRoomInfo(SerializeUtils.DeSerialize<RoomInfo>(rawData.BodyData));
                    break;
                case NewGameNetCode.MSG_BROADCAST:
                    RoomMsgListener?.OnReceiveGameMsg(SerializeUtils.DeSerialize<NorrovelString>(rawData.BodyData));
                    break;
                case NewGameNetCode.GAME_READY:
                    RoomMsgListener?.OnGameReady(SerializeUtils.DeSerialize<NorrovelInt32>(rawData.BodyData));
                    break;
                case NewGameNetCode.GAME_START:
                    RoomMsgListener?.OnGameStart(SerializeUtils.DeSerialize<RoomInfo>(rawData.BodyData));
                    break;
                case NewGameNetCode.GAME_OVER:
                    DisableFrameMode();
                    _frameInterval = 0;
                    RoomMsgListener?.OnGameOver(SerializeUtils.DeSerialize<GameOver>(rawData.BodyData));
                    break;
                case NewGameNetCode.PREPARE_MOVE:
                    RoomMsgListener?.OnPrepareMove(SerializeUtils.DeSerialize<ModelPlayerInfo>(rawData.BodyData));
                    break;
                case NewGameNetCode.SYNC_USER_CONNECT_STATUS:
                    RoomMsgListener?.OnPlayerStatusChange(SerializeUtils.DeSerialize<SyncPlayerConnectStatus>(rawData.BodyData));
                    break;
            }
        }
        /// <summary>
        /// 按缓冲大小动态调整速度
        /// </summary>
        /// <param name="fill"></param>
        /// <param name="timeScale"></param>
        private void UpdateSpeedUpByFrame(bool fill, float timeScale = MaxTimeScale)
        {
            if (fill)
            {
                // An item with Id 0 or below restarts the render step counter.
                if (_outFrameQueue.Peek().Id <= 0)
                {
                    _frameInterval = 0;
                }
                else if (_firstFillFrame)
                {
                    // On the first fill after SendLoading, if no render step of the head item has
                    // been played yet, that item is dropped unplayed. The time scale is left
                    // unchanged for this step.
                    _firstFillFrame = false;
                    if (_frameInterval <= 0)
                    {
                        _outFrameQueue.Dequeue();
                        return;
                    }
                }

                _firstFillFrame = false;
            }

            TimeScale = timeScale;
            // Plays render steps until fewer than MinFrameLimit items remain, all within this one
            // physics step. With 6 items and _frameInterval at 0 this makes 9 calls and leaves 3
            // items.
            while (_outFrameQueue.Count >= MinFrameLimit)
            {
                PreformFrameByNet();
            }
        }

        /// <summary>
        /// 基于网络的处理帧
        /// </summary>
        private void PreformFrameByNet()
        {
            // _frameInterval counts render steps within the head item, which stays at the head
            // until the LogicFrameScale-th step dequeues it.
            _frameInterval++;
            var isPlayFrame = _frameInterval % LogicFrameScale == 0;
            var item = isPlayFrame ? _outFrameQueue.Dequeue() : _outFrameQueue.Peek();
            _currQueueItem = item;
            // The render index is Id times LogicFrameScale plus the step offset; for Id 10 the
            // three calls pass 30, 31 and 32.
            FrameMsgListener?.OnFrameByLogic(TimeScale, item.Id, item.Id * LogicFrameScale + (_frameInterval - 1), item.Param as FrameEvent);
            if (isPlayFrame)
            {
                _frameInterval = 0;
            }
        }

        /// <summary>
        /// 处理帧数据
        /// </summary>
        private void HandleFrameMessage()
        {
            if (_outFrameQueue == null) return;

            /// 快进回放
            var count = _outFrameQueue.Count;
            // After the buffer has run dry, playback waits until more than MinFrameLimit frames
            // are queued, building a small cushion against jitter.
            if (_bufferConsumed && count <= MinFrameLimit)
            {
                return;
            }
            _bufferConsumed = false;

            // Atomic read of the phase. The loading phase fast-forwards on every step, and phase 0
            // does one last fast-forward before switching to normal play.
            var frameLoading = Interlocked.CompareExchange(ref _frameLoading, 1, 1);
            if (frameLoading == 1)
            {
                Debug.Log("回放ing...");
                UpdateSpeedUpByFrame(true);
            }
            else if (frameLoading == 0)
            {
                Debug.Log("回放收尾...");
                // 快进到最后
                UpdateSpeedUpByFrame(false);
                Interlocked.Exchange(ref _frameLoading, 2);
            }
            else
            {
                /// 正常播放
                count = _outFrameQueue.Count;
                // Normal play runs one render step per physics step at real speed while at most
                // MaxFrameLimit frames are queued.
                if (count > 0 && count <= MaxFrameLimit)
                {
                    TimeScale = 1;
                    PreformFrameByNet();
                }
                else if (count > MaxFrameLimit)
                {
                    // A backlog above MaxFrameLimit is drained at double speed down to below
                    // MinFrameLimit.
                    Debug.Log("帧过多加速>>> " + count);
                    UpdateSpeedUpByFrame(false, 2);
                }
                else
                {
                    // With the queue empty, marks the buffer consumed so the rebuffer wait
                    // applies, and tells the listener it is waiting.
                    TimeScale = 1;
                    _bufferConsumed = true;
                    FrameMsgListener?.OnWaitFrameByNet(2);
                    _recentFrames?.Clear();
                    Debug.Log("等待帧数据...");
                }
            }
        }
    }
}
