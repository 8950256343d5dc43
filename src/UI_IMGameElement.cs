/*
 * Builds the game picker strip in the chat window, with one icon per configured game. Create
 * instantiates the prefab, resets its scale and position, and then calls Init. Init uses the game
 * list already held by ChatModel when it has entries; when it is empty, it fetches the gift and
 * game config first and builds the icons in the callback. Each icon's click runs the send callback
 * passed in here.
 */
using System ;
using System . Collections ;
using System . Collections . Generic ;
using UnityEngine ;
using UnityEngine . SceneManagement ;
using UnityEngine . UI ;
public class UI_IMGameElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMGameElement";

    [SerializeField]
    public Button BgBtn;

    [SerializeField]
    public RectTransform GameParent;

    [SerializeField]
    public RectTransform ScrollView;

    public UserVO UserInfo;

    public float CurHeight;
    public float CurMoveHeight;

    private Action CallbackSend;
    void Awake()
    {
        // The ScrollView's prefab height is stored as both the base height and the starting moved
        // height.
        CurHeight = ScrollView.sizeDelta.y;
        CurMoveHeight = CurHeight;
    }
    private void Init(UserVO user, Action callbackSend)
    {
        UserInfo = user;
        CallbackSend = callbackSend;
        BgBtn.onClick.AddListener(OnBgBtnClick);
        // The list is read before any request, so games cached from an earlier fetch show at once
        // without a network round trip.
        var tempGCDList = Singleton<ChatModel>.Instance.gameList;//未打开窗体先获取本地游戏列表
        if (tempGCDList.Count > 0)
        {
            for (int i = 0; i < tempGCDList.Count; i++)
            {
                // The lambda reads CallbackSend when it runs, not when the icon is created.
                UI_IMGameIconElement.Create(GameParent, tempGCDList[i], user, () => { CallbackSend?.InvokeGracefully(); });
            }
        }
        else//获取礼物列表协议回调
        {
            // If the fetch reports failure (x is false), nothing is built and no tip is shown.
            Singleton<ChatModel>.Instance.FetchGiftAndGameCfg(x => {
                if (x)
                {
                    tempGCDList = Singleton<ChatModel>.Instance.gameList;
                    if (tempGCDList.Count > 0)
                    {
                        for (int i = 0; i < tempGCDList.Count; i++)
                        {
                            UI_IMGameIconElement.Create(GameParent, tempGCDList[i], user, () => { CallbackSend?.InvokeGracefully(); });
                        }
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("游戏列表为空", 30, 1.5f);
                    }
                }
            });
        }
    }
    public static UI_IMGameElement Create(Transform parent, UserVO user, Action callbackSend)
    {
        UI_IMGameElement element = ResLoader.LoadAndCreat(PATH, parent, isWorldStays: false).GetComponent<UI_IMGameElement>();
        element.LocalScale(Vector3.one);
        element.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        element.Init(user, callbackSend);
        return element;
    }
    public void DeleteIMGameElement()
    {
        this.gameObject.DestroySelf();
    }
    private void OnBgBtnClick()
    {
        // Tapping the background closes the picker through the chat panel rather than destroying
        // this element directly.
        UIAdapter.GetUI<UI_IMChatPanel>().OnHideGameClick();
    }
}
