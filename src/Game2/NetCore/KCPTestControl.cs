/*
 * A Unity test harness for the UDP client: on Start it attaches a client component to its own
 * GameObject, registers itself as that client's frame and connection listener, and starts it. Two
 * button handlers send messages, the connection callbacks only log, and each received logic frame
 * is shown in a child Text.
 */
using UnityEngine;
using System.Threading;
using UnityEngine.UI;
using Game2.Common;
using Game2.NetCore.Interface;

namespace Game2.NetCore
{
    public class KCPTestControl : MonoBehaviour, INetFrameMsgListener, IConnectListener
    {
        private AdvanceUdpClient _manager;

        private void Start()
        {
            _manager = gameObject.AddComponent<AdvanceUdpClient>();
            _manager.FrameMsgListener = this;
            _manager.ConnectListener = this;
            // A new UdpClient built with a null argument is handed to Play, and logging the byte
            // order shows how multi-byte values are laid out on this device.
            _manager.Play(new UdpClient(null));
            Debug.Log("IsLittleMode: " + System.BitConverter.IsLittleEndian);
        }

        public void OnClickSendButton()
        {
            // The loop runs on its own thread, so the click handler returns at once while 100
            // identical frame messages go out back to back.
            new Thread(() =>
            {
                for (int i = 0; i < 100; i++)
                {
                    ActionInfo actionInfo = new ActionInfo();
                    actionInfo.ActionType = ActionInfo.Types.ActionType.Attack;
                    MoveInfo moveInfo = new MoveInfo();
                    // Joystick direction is (1, 0, 1) and touch-pad direction is (0, 0, 0) for
                    // every message.
                    moveInfo.JoystickDirection.Add(1);
                    moveInfo.JoystickDirection.Add(0);
                    moveInfo.JoystickDirection.Add(1);
                    moveInfo.TouchPadDirection.Add(0);
                    moveInfo.TouchPadDirection.Add(0);
                    moveInfo.TouchPadDirection.Add(0);
                    _manager.Send(1017, 1, actionInfo, moveInfo);
                }
            }).Start();
        }

        public void OnClickStateButton()
        {
            _manager.Send(1003);
        }

        public void OnClosed()
        {
            Debug.Log("OnClosed");
        }

        public void OnError(UdpError code, string reason)
        {
            Debug.Log("OnError");
        }

        public void OnStart()
        {
            Debug.Log("OnStart");
        }

        public void OnFrameByLogic(float timeScale, int frameNum, int logicFrameNum, FrameEvent frameEvent)
        {
            // Assumes the event carries at least one FrameMsg, and only the first one is
            // displayed.
            FrameMsg frameMsg = frameEvent.FrameMsg[0];
            string text = string.Format("Rec: TimeScale: {0}  {1} {2}", timeScale, frameMsg.ActionInfo.ActionType, frameMsg.MoveInfo.JoystickDirection);
            // The child named "Text" is looked up again on every call, so it must exist under this
            // object.
            transform.Find("Text").GetComponent<Text>().text = text;
        }

        public void OnWaitFrameByNet(int type)
        {

        }
    }
}
