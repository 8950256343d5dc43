/*
 * Provides one game icon in the chat game picker: it shows the game's name and remote icon and
 * starts that game when tapped. On a tap with a network connection, it first runs the caller's
 * callback. It then asks the server to check for a previous room. Once that check finishes, it
 * records the game in BaseModel and opens a ready page.
 */
using System ;
using System . Collections ;
using System . Collections . Generic ;
using UnityEngine ;
using UnityEngine . SceneManagement ;
using UnityEngine . UI ;

public class UI_IMGameIconElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMGameIconElement";
    [SerializeField]
    public Button IconBtn;

    [SerializeField]
    public Text NameText;

    public GameConfigData CurGameData;

    public UserVO UserInfo;

    private Action CallBackClick;

    private void Init(GameConfigData gameData, UserVO user, Action callback)
    {
        CallBackClick = callback;
        UserInfo = user;
        IconBtn.onClick.AddListener(OnIconBtnClick);
        CurGameData = gameData;
        // The icon downloads asynchronously, so the button keeps its prefab sprite until the
        // callback assigns the loaded one.
        this.Load(gameData.iconUrl, str => {
            IconBtn.image.sprite = str.ToSprite();
        }, LRUCacheGCLevel.High);
        NameText.text = gameData.name;
    }
    public static UI_IMGameIconElement Create(Transform parent, GameConfigData gameData, UserVO user, Action callback)
    {
        UI_IMGameIconElement element = ResLoader.LoadAndCreat(PATH, parent, isWorldStays: false).GetComponent<UI_IMGameIconElement>();
        element.Init(gameData, user, callback);
        return element;
    }
    private void OnIconBtnClick()
    {
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }
        // The caller's callback runs before the room check, so it fires even if game entry does
        // not continue.
        CallBackClick?.InvokeGracefully();
        CommonHttpUtil.EnterGameCheckLastRoom((int)CurGameData.id, () => {
            Singleton<BaseModel>.Instance.gameId = (int)CurGameData.id;
            // BaseModel's gameId and gameType are set before the page jump, so the opened page can
            // read them.
            Singleton<BaseModel>.Instance.gameType = 2;
            // Ids of 8 or more open the landscape ready page, which is also told the chat partner
            // through IMEnter; lower ids open the portrait page. For example, id 9 goes landscape
            // and id 3 goes portrait.
            if (Singleton<BaseModel>.Instance.gameId >= 8)
            {
                (UIAdapter.JumpToPage("UI_CommonReadyLandscapePanel", true, new UI_CommonReadyPanelData { isEnterFromScheme = true, user = UserInfo, CurGameType = (GameId)Singleton<BaseModel>.Instance.gameId }, false, true) as UI_CommonReadyLandscapePanel).IMEnter(UserInfo);
            }
            else
            {
                UIAdapter.JumpToPage("UI_CommonReadyPanel", true, new UI_CommonReadyPanelData { isEnterFromScheme = true, user = UserInfo, CurGameType = (GameId)Singleton<BaseModel>.Instance.gameId }, false, true);
            }
        });
    }
}
