/*
 * Battle-info popup. Create loads the prefab, and Init hides the close button, subscribes to
 * SF_BATTLE_INFO, sends a battle-info request over the socket, and lets a click on the mask close
 * the panel. When the reply event arrives, its users go to the embedded SnowBattleInfo together
 * with the stored role. Closing raises the show-HUD event with true and destroys the object, and
 * OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnowBattleInfoPanel : MonoBehaviour
{
    [SerializeField]
    public Button WaitPlayerPanelClose;

    [SerializeField]
    public Image Mask;

    public SnowBattleInfo SnowBattleInfo;

    int MySelfRole;

    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowBattleInfoPanel";

    void Init()
    {
        WaitPlayerPanelClose.Hide();
        WaitPlayerPanelClose.onClick.AddListener(OnWaitPlayerPanelCloseClick);
        //发送请求获取数据
        MsgMgr.AddListener(UIEventID.SF_BATTLE_INFO, OnGetBattleInfo);

        // The listener is added before the request is sent, so a reply dispatched as soon as it
        // arrives already has a handler.
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.SF_BATTLE_INFO_REQUEST, "{}"));

        SnowBattleInfo.ScaleByScreenOrientation();

        EventTriggerListener.Get(Mask.gameObject).onClick = OnWaitPlayerPanelCloseClick;
    }

    void OnGetBattleInfo(EventMessage evt)
    {
        LSnowBattleInfoVO info = (LSnowBattleInfoVO)evt.Params[0];
        ChangeBattleInfo(info.users);
    }

    public void ChangeBattleInfo(List<NewGamePlayerBaseData> users)
    {
        SnowBattleInfo.SetBattleInfo(users, MySelfRole);
    }

    public void ShowBattleInfo(int role)
    {
        // MySelfRole stays 0 until this is called, so a reply handled earlier groups players as if
        // the local role were 0.
        MySelfRole = role;
    }

    public static SnowBattleInfoPanel Create(Transform parent)
    {
        SnowBattleInfoPanel view = ResLoader.LoadAndCreat(PATH, parent).GetComponent<SnowBattleInfoPanel>();
        view.Init();
        return view;
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.SF_BATTLE_INFO, OnGetBattleInfo);
    }

    void OnWaitPlayerPanelCloseClick()
    {
        MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD, true);
        GameObject.Destroy(this.gameObject);
    }
}
