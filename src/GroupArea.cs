/*
 * Runs the group area's buttons and online toggle, wired up once in Start. Each handler reads
 * player counts and room limits from ModelHandle. Start sends a match request when online, or a
 * game-start request once enough players have joined. The friend buttons open a share dialog
 * unless the room is full. UpdateUI applies the same count rule to choose which button of each
 * pair is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Networking;

public class GroupArea : MonoBehaviour
{
    #region UIFields
    private static string PATH = "Prefab/Game/PublicNewGame/AB/GroupArea";
    [SerializeField]
    public Button FriendBtn;
    [SerializeField]
    public Button FriendBtn2;
    [SerializeField]
    public Button StartGrayBtn;
    [SerializeField]
    public Button StartBtn;
    [SerializeField]
    public Text OnLinePlayerBtnText;
    [SerializeField]
    public Toggle OnLineToggle;
    #endregion

    private void Init()
    {
        StartBtn.onClick.AddListener(OnStartBtnClick);
        StartGrayBtn.onClick.AddListener(OnStartBtnGrayClick);
        FriendBtn.onClick.AddListener(OnFriendBtnClick);
        // Both friend buttons share one handler, and UpdateUI shows only one of them at a time.
        FriendBtn2.onClick.AddListener(OnFriendBtnClick);
        OnLineToggle.onValueChanged.AddListener(OnToggleValueChanged);
    }

    private void Start()
    {
        Init();
    }
    
    private void OnStartBtnClick()
    {
        // In online mode the player-count check is skipped entirely.
        if (OnLineToggle.isOn)
        {
            ModelHandle.GetInstance().SendData(NewGameNetCode.GROUP_MATCH_REQUEST);
            return;
        }
        // With MinCount 2 and one player, the tip is shown and no request is sent.
        if (ModelHandle.GetInstance().GetAllUIPlayersData().Count >= ModelHandle.GetInstance().GetCurrentAllData().MinCount)
        {
            ModelHandle.GetInstance().SendData(NewGameNetCode.GROUP_GAME_START_REQUEST);
        } 
        else
        {
            MessageBoxExtension.ShowTip("还没有好友加入", 30,1.5f);
        }
    }

    private void OnStartBtnGrayClick()
    {
        MessageBoxExtension.ShowTip("人数不足，无法开始……", 30,1.5f);
    }
    
    private void OnFriendBtnClick()
    {
        // A MaxCount of zero or below turns off the full-room check. With MaxCount 4 and four
        // players, the tip appears instead of the dialog.
        if (ModelHandle.GetInstance().GetAllUIPlayersData().Count >=
            ModelHandle.GetInstance().GetCurrentAllData().MaxCount &&
            ModelHandle.GetInstance().GetCurrentAllData().MaxCount > 0)
        {
            MessageBoxExtension.ShowTip("房间人数已满", 30, 1.5f);
        }
        else
        {
            // The share payload takes the game id, room id and game type from the BaseModel
            // singleton.
            ShareInfoModel shareInfo = new ShareInfoModel();
            shareInfo.gId = Singleton<BaseModel>.Instance.gameId;
            shareInfo.roomId = Singleton<BaseModel>.Instance.roomId;
            shareInfo.gameType = Singleton<BaseModel>.Instance.gameType;
            UI_GameLCommonSharePannel sharePannel = UIAdapter.GetUI<UI_GameLCommonSharePannel>(new UI_CommonSharePannelData
            {
                sharePosition = SharePosition.GAME,
                infoModel = shareInfo,
            });
             
            AlertExtension.Dialog( sharePannel,1);  
        }
    }

    private void OnToggleValueChanged(bool isON)
    {
        Debug.Log("===================="+isON);
        // The toggle state feeds into the visibility rules, so every change re-runs them.
        UpdateUI();
    }

    public void UpdateUI()
    {
        bool isCanStart = ModelHandle.GetInstance().GetAllUIPlayersData().Count >= ModelHandle.GetInstance().GetCurrentAllData().MinCount;
        bool isOn = OnLineToggle.isOn;
        // Each pair uses complementary conditions, so exactly one button of it is active. With
        // MinCount 2, one player and the toggle off, StartGrayBtn and FriendBtn2 show. Turning the
        // toggle on switches to StartBtn and FriendBtn.
        StartBtn.gameObject.SetActive(isCanStart || isOn);
        StartGrayBtn.gameObject.SetActive( (!isCanStart && !isOn));
        FriendBtn.gameObject.SetActive(isCanStart || isOn);
        FriendBtn2.gameObject.SetActive((!isCanStart && !isOn));
    }
}
