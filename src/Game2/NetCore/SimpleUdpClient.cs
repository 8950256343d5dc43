/*
 * Wraps a UdpClient as a Unity component: it serializes outgoing messages into RawData for the
 * client and receives connection and state callbacks from it. Those callbacks are not acted on
 * directly; they are appended to a list under DataLock, and FixedUpdate drains it, forwarding each
 * event to ConnectListener or DispatchStateMessage. Play must run before any Send, because Send
 * uses _udpClient without a null check. Subclasses can override CurrentFrameIndex, OnFrameByNet
 * and DispatchStateMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game2.Common;
using Game2.NetCore.Interface;
using Google.Protobuf;

namespace Game2.NetCore
{
	public class SimpleUdpClient : MonoBehaviour, INetClientListener, IConnectListener, IRawDataListener
	{
		public const int Ver = 1;
		
		/// <summary>
		/// Pending events guarded by DataLock; filled by the callbacks and emptied by
		/// HandleStateMessage.
		/// </summary>
		private readonly List<OutQueueItem> _outStateList = new List<OutQueueItem>();

		protected readonly object DataLock = new object();

		/// <summary>
		/// Set on pause, so regaining focus reports a reconnect only after a pause.
		/// </summary>
		private bool _appPause;

		protected UdpClient _udpClient;

		private IConnectListener _connectListener;

		public virtual int CurrentFrameIndex
		{
			get
			{
				// The base value -1 is written as the frame number of every outgoing message
				// unless a subclass overrides it.
				return -1;
			}
		}

		public IConnectListener ConnectListener
		{
			get
			{
				return _connectListener;
			}
			set
			{
				_connectListener = value;
			}
		}

		private INetworkStateListener _networkStateListener;

		public INetworkStateListener NetworkStateListener
		{
			get
			{
				return _networkStateListener;
			}
			set
			{
				_networkStateListener = value;
			}
		}

		public virtual void Play(UdpClient client = null)
		{
			// Falls back to a new client when none is passed, and the client reports back to this
			// object.
			_udpClient = client ?? new UdpClient(null);
			_udpClient.NetClientListener = this;
			_udpClient.Start();
			// Paired with the unregister call in SelfRelease.
			UnityCallOtherPlatform.RegisterNetworkChangeCallback();
		}

		public virtual void Stop()
		{
			// Does nothing when Play was never called.
			_udpClient?.Stop();
		}

		#region Send

		/// <summary>
		/// 发送无消息体的消息
		/// </summary>
		public bool Send(int msgType)
		{
			NorrovelDebug.InfoLightblue("UDP-Send: " + (NewGameNetCode)msgType + " Frame: " + CurrentFrameIndex);
			
			// With no body, TotalLength is 9.
			RawData rawData = RawData.Create(CurrentFrameIndex, Ver, msgType, null);
			return _udpClient.SendRawData(rawData);
		}

		public bool Send(int msgType, NorrovelInt32 norrovelInt32)
		{
			return Send<NorrovelInt32>(msgType, norrovelInt32);
		}
		
		public bool Send(int msgType, NorrovelInt64 norrovelInt64)
		{
			return Send<NorrovelInt64>(msgType, norrovelInt64);
		}

		public bool Send(int msgType, NorrovelString norrovelString)
		{
			return Send<NorrovelString>(msgType, norrovelString);
		}

		public bool Send(int msgType, NorrovelBytes bytes)
		{
			return Send<NorrovelBytes>(msgType, bytes);
		}
		
		public bool Send(int msgType, ModelPlayerInfo modelPlayerInfo)
		{
			return Send<ModelPlayerInfo>(msgType, modelPlayerInfo);
		}
		
		public bool Send(int msgType, JoinRoomRequest request )
		{
			return Send<JoinRoomRequest>(msgType, request);
		}
		
		/// <summary>
		/// Wraps action and move data in a FrameMsg tagged with indexId, and either of them may be
		/// null.
		/// </summary>
		public bool Send(int msgType, int indexId, ActionInfo actionInfo = null, MoveInfo moveInfo = null)
		{
			FrameMsg frameMsg = new FrameMsg();
			frameMsg.IndexId = indexId;
			frameMsg.ActionInfo = actionInfo;
			frameMsg.MoveInfo = moveInfo;
			return Send<FrameMsg>(msgType, frameMsg);
		}
		
		public virtual bool Send<T>(int msgType, T obj)
		{
			// A null object is not sent and returns false, unlike the body-less overload, which
			// always sends.
			if (obj == null)
			{
				return false;
			}

			RawData rawData = RawData.Create(this.CurrentFrameIndex, Ver, msgType, SerializeUtils.SerializeByte<T>(obj));
			return this._udpClient.SendRawData(rawData);
		}

		#endregion

		#region net callback

		public virtual void OnFrameByNet(RawData rawData)
		{
			
		}

		public void OnStateMessage(RawData rawData)
		{
			lock (DataLock)
			{
				// Only queued here; the listener hears of it on the next FixedUpdate.
				_outStateList.Add(new OutQueueItem(OutQueueItem.State, rawData));
			}
		}

		public void OnClosed()
		{
			lock (DataLock)
			{
				_outStateList.Add(new OutQueueItem(OutQueueItem.ConnClosed, null));
			}
		}

		public void OnError(UdpError code, string reason)
		{
			lock (DataLock)
			{
				ErrorTip item = new ErrorTip
				{
					Code = (int) code,
					Reason = reason
				};
				_outStateList.Add(new OutQueueItem(OutQueueItem.ConnError, item));
			}
			// The client is stopped right away on the callback's thread and again when the queued
			// error is handled.
			Stop();
		}

		public void OnStart()
		{
			lock (DataLock)
			{
				_outStateList.Add(new OutQueueItem(OutQueueItem.ConnStarted, null));
			}
		}

		public void OnNetworkConnect(string param)
		{
			Debug.Log("OnNetworkConnect");
			// Network changes are tagged NetworkState.Android, while pause and focus changes use
			// NetworkState.App.
			NetworkStateListener?.OnConnect((int) NetworkState.Android);
		}

		public void OnNetworkDisconnect(string param)
		{
			// A disconnect stops the client before notifying, but a reconnect does not restart it.
			Stop();
			Debug.Log("OnNetworkDisconnect");
			NetworkStateListener?.OnDisconnect((int) NetworkState.Android);
		}

		#endregion

		#region MonoBehaviour

		private void OnApplicationFocus(bool hasFocus)
		{
			Debug.Log("OnApplicationFocus:" + hasFocus);
			if (hasFocus)
			{
				if (_appPause)
				{
					_appPause = false;
					Debug.Log("App In");
					NetworkStateListener?.OnConnect((int) NetworkState.App);
				}
			}
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
			{
				_appPause = true;
				Debug.Log("App Out");
				// Pausing stops the client and reports a disconnect to the listener.
				Stop();
				NetworkStateListener?.OnDisconnect((int) NetworkState.App);
			}
		}

		private void FixedUpdate()
		{
			HandleStateMessage();
		}
		
		private void OnDestroy()
		{
			SelfRelease();
		}

		protected virtual void SelfRelease()
		{
			Stop();
			UnityCallOtherPlatform.UnregisterNetworkChangeCallback();
		}

		#endregion

		protected void HandleStateMessage()
		{
			lock (DataLock)
			{
				if (_outStateList == null || _outStateList.Count <= 0)
				{
					return;
				}

				// Listeners run while DataLock is held, so callbacks from other threads wait until
				// the whole batch is done.
				foreach (OutQueueItem item in _outStateList)
				{
					switch (item.Id)
					{
						case OutQueueItem.ConnClosed:
							ConnectListener?.OnClosed();
							break;

						case OutQueueItem.ConnStarted:
							ConnectListener?.OnStart();
							break;

						case OutQueueItem.ConnError:
						{
							ErrorTip errorTip = item.Param as ErrorTip;
							if (errorTip != null)
							{
								ConnectListener?.OnError((UdpError) errorTip.Code, errorTip.Reason);
							}

							Stop();
						}
							break;
						
						default:
							// State items and any unknown Id end up here, and a payload that is
							// not a RawData arrives as null.
							DispatchStateMessage(item.Param as RawData);
							break;
					}
				}
				// Cleared only after the loop, so each queued event is delivered once.
				_outStateList.Clear();
			}
		}
		
		protected virtual void DispatchStateMessage(RawData rawData)
		{
			
		}
	}
}
