/*
 * Lets the user pick a target player for an action. UI_CommonGivePlayerListElement.Create spawns
 * one UI_CommonGiveIconElement per user under its Content and keeps them in a list so they can be
 * destroyed later. Each icon element shows the user's avatar and nickname, and remembers the
 * action config and SendAction it was built with. A click on an icon checks the action against the
 * target: whether it is aimed at the local user, whether the resource passes a check, and whether
 * the genders fit. If every check passes, the action goes out as an Animation chat message through
 * ChatComponent. Create is the path that runs the private Init, which wires the click and stores
 * this state.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 人物头像及人物名称的单一控件
/// </summary>
[Hotfix]
public class UI_CommonGiveIconElement : MonoBehaviour {

    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_CommonGiveIconElement";

    [SerializeField]
    public Button BgBtn;
    [SerializeField]
    public RectTransform IconPos;
    [SerializeField]
    public Text NameText;

    public UsersData CurUser;
    public ActionInfoVO CurAnimation;

    private SendAction SendData;
    
    /// <summary>
    /// 初始化头像及名字
    /// </summary>
    void Init(UsersData curUser, ActionInfoVO animationConfig, SendAction sendData) {

        // Init runs once per Create, so this single AddListener gives exactly one click handler.
        // The fields below are filled before any click can reach OnBgBtnClick.
        BgBtn.onClick.AddListener(OnBgBtnClick);

        // The nested avatar is built through the UsersData overload with score 0 and isActiveBtn
        // false, so its own icon button is disabled. Its scale and position are then reset so it
        // sits at IconPos.
        UI_CommonIconElement iconPos = UI_CommonIconElement.Create(curUser, IconPos, 0, false);
        iconPos.LocalScale(Vector3.one);
        iconPos.LocalPosition(Vector3.zero);

        NameText.text = curUser.nickName;

        CurUser = curUser;
        CurAnimation = animationConfig;
        SendData = sendData;
    }

    void OnBgBtnClick()
    {
        var lastActionInfo = Singleton<ChatModel>.Instance.GetActionInfoById(CurAnimation.id);
        // Proceeds when the action type is 1 or when the target is someone other than the local
        // user. An action of any other type aimed at the local user falls through to the tip in
        // the else branch.
        if (lastActionInfo.actionType == 1 || Singleton<BaseModel>.Instance.userId != CurUser.userId)
        {
            ActBodyData data = new ActBodyData();
            data.SendUserID = Singleton<BaseModel>.Instance.userId;
            data.TargetUserID = CurUser.userId;
            // The message text is the action's showName followed by a coloured @nickname. For
            // example, showName "Wave" with nickname "N" gives "Wave<color=#FC975A>@N</color>".
            data.content = CurAnimation.showName+"<color=#FC975A>@" + CurUser.nickName + "</color>";
            data.ActId = CurAnimation.id;
            data.ShowText = SendData.showText;
            data.TagId = SendData.tagId;


            // Maps the target's numeric gender 1, 2 or 3 to Male, Female or Middle. Any other
            // value stays None.
            Avatar.AvatarGender destGender = Avatar.AvatarGender.None;
            switch (CurUser.gender)
            {
                case 1:
                    destGender = Avatar.AvatarGender.Male;
                    break;
                case 2:
                    destGender = Avatar.AvatarGender.Female;
                    break;
                case 3:
                    destGender = Avatar.AvatarGender.Middle;
                    break;
                default:
                    break;
            }



            bool test;
            // When test comes back false, a resource tip is shown and the method returns without
            // touching the chat panel. When isSupport is false, the sender's and target's genders
            // do not fit the action. Both the gender-mismatch branch and the send branch call
            // ChatComponent.Instance.OnBgBtnClick.
            var isSupport = Avatar.ActionPackage.IsSupportAction(CurAnimation.localPath, out test, Singleton<BaseModel>.Instance.AvatarGender, destGender);
            if (!test)
            {
                MessageBoxExtension.ShowTip("动作资源异常，无法播放");
                return;
            }
            if (!isSupport)//#RGF-6055性别判定播放
            {
                MessageBoxExtension.ShowTip("性别不符合");
                ChatComponent.Instance.OnBgBtnClick();
                return;
            }
            else
            {
                ChatComponent.Instance.SendMsg(data, MsgType.Animation, SendData);
                ChatComponent.Instance.OnBgBtnClick();
            }
        }
        else
        {
            MessageBoxExtension.ShowTip("不能送给自己双人动作");
        }
    }

    public void DestroyCommonGiveIconElement() {
        Destroy(gameObject);
    }

    public static UI_CommonGiveIconElement Create(Transform parent, UsersData curUser, ActionInfoVO animationConfig, SendAction sendData)
    {
        UI_CommonGiveIconElement uiGiveIcon = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonGiveIconElement>();
        uiGiveIcon.Init(curUser, animationConfig, sendData);
        return uiGiveIcon;
    }
}

[Hotfix]
public class UI_CommonGivePlayerListElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_CommonGivePlayerListElement";

    [SerializeField] public RectTransform Content;

    private List<UI_CommonGiveIconElement> GiveIconList = new List<UI_CommonGiveIconElement>();

    void Init(ActionInfoVO animationConfig, List<UsersData> usersList, SendAction sendData)
    {
        // Icons are only appended here. RemoveUsersObj destroys every tracked icon and then
        // empties the list.
        for (int i = 0; i < usersList.Count; i++)
        {
            GiveIconList.Add(UI_CommonGiveIconElement.Create(Content, usersList[i],animationConfig, sendData));
        }
    }

    public void RemoveUsersObj()
    {
        for (int i = 0; i < GiveIconList.Count; i++)
        {
            GiveIconList[i].DestroyCommonGiveIconElement();
        }
        GiveIconList.Clear();
    }

    public static UI_CommonGivePlayerListElement Create(Transform parent, ActionInfoVO animationConfig, List<UsersData> usersList, SendAction sendData)
    {
        UI_CommonGivePlayerListElement uiGiveIconList = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonGivePlayerListElement>();
        // Position and scale are reset after instantiation so the list sits on its parent's anchor
        // at unit scale before the icons are added.
        uiGiveIconList.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        uiGiveIconList.LocalScale(Vector3.one);
        uiGiveIconList.Init(animationConfig, usersList, sendData);

        return uiGiveIconList;
    }
}
