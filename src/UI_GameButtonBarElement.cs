/*
 * Drives the bottom bar of a game screen. Create instantiates the prefab, and Init hides the
 * scroll view and wires the share button. OnClickShareBtn gathers the current game id, group, room
 * and game type from BaseModel and opens the share panel as a dialog. The public SwitchButton and
 * ActiveView methods set which queue buttons are visible and toggle the scroll view.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 游戏底部栏组件
/// </summary> 
[Hotfix]
public class UI_GameButtonBarElement : MonoBehaviour{

    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameButtonBarElement";

    [SerializeField]
    public Button WatchBtn;
    [SerializeField]
    public Button CloseBtn;
    [SerializeField]
    public Image StateImg;
    [SerializeField]
    public Button ShareBtn;
    [SerializeField]
    public GameObject ScrollView;
    [SerializeField]
    public GameObject GameInfo;
    [SerializeField]
    public RectTransform Content;
    [SerializeField]
    public Button QueueBtn;//排队按钮
    [SerializeField]
    public Button CancelBtn;//取消排队按钮
    [SerializeField]
    public Button LookAtBtn;//查看排队按钮

    public static string lookedPath = "UI/Game/PublicOldGame/AB/TopMenu/Game_Navigation_Watching";
    public static string lookPath = "UI/Game/PublicOldGame/AB/TopMenu/Game_Navigation_Watch";

    /// <summary>
    /// 初始化
    /// </summary>
    void Init() {

        ScrollView.SetActive(false);
        // Only ShareBtn gets a listener in this class. The watch, close and queue buttons are
        // exposed as public fields without handlers here.
        ShareBtn.onClick.AddListener(OnClickShareBtn);
    }

    /// <summary>
    ///  创建底部栏组件
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static UI_GameButtonBarElement Create(Transform parent)
    {
        UI_GameButtonBarElement compElement = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameButtonBarElement>();
        compElement.Init();

        return compElement;
    }

    void OnClickShareBtn()
    {
        ShareInfoModel model = new ShareInfoModel();
        model.gId = Singleton<BaseModel>.Instance.gameId;
        model.groupId = Singleton<BaseModel>.Instance.groupId;
        model.roomId = (int)Singleton<BaseModel>.Instance.roomId;
        model.gameType = Singleton<BaseModel>.Instance.gameType;
        AlertExtension.Dialog(UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData{ sharePosition = SharePosition.GAME, infoModel =model }),1);
    }

    /// <summary>
    /// 切换button状态
    /// </summary>
    /// <param name="queue"></param>
    /// <param name="cancel"></param>
    /// <param name="lookat"></param>
    public void SwitchButton(bool queue, bool cancel, bool lookat)
    {
            // Each flag sets one button's visibility on its own, so any mix is possible, including
            // all three shown or none.
            QueueBtn.gameObject.SetActive(queue);
            CancelBtn.gameObject.SetActive(cancel);
            LookAtBtn.gameObject.SetActive(lookat);
    }

    public void ActiveView()
    {
        // Flips the scroll view based on its own activeSelf, so a call shows it when hidden and
        // hides it when shown. Init starts it hidden.
        ScrollView.SetActive(!ScrollView.activeSelf);
    }
}
