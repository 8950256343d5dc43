/*
 * Displays one important notification as a list row with the sender's avatar, a formatted title
 * and a timestamp. Create instantiates the prefab, and Init wires the delete and open buttons
 * before UpdateNotification fills the view. The sender is fetched asynchronously by IM id.
 * UpdateAvatar and UpdateContent run only once the sender arrives, because both read _userInfo.
 * Deleting removes the notification from the IM cache; rebuilding the list is left to whoever set
 * RefreshAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_ImportantNoticeElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_ImportantNoticeElement";

    [SerializeField] public Button deleteButton;

    [SerializeField] public Button skipButton;
    
    [SerializeField]
    public Image container;

    [SerializeField]
    public Image avatarBg;

    [SerializeField]
    public Image avatar;

    [SerializeField]
    public Text title;

    [SerializeField]
    public Text time;

    /// <summary>
    /// Set by the owner, and invoked only after a successful removal so the list that holds this
    /// row can redraw.
    /// </summary>
    public Action RefreshAction;
    private ImportantNotification _notification;
    private UserVO _userInfo;

    private void Init(ImportantNotification notification)
    {
        deleteButton.onClick.AddListener(OnDeleteButtonClick);
        skipButton.onClick.AddListener(OnSkipButtonClick);
        UpdateNotification(notification);
    }

    #region 动态创建

    public static UI_ImportantNoticeElement Create(ImportantNotification notification)
    {
        UI_ImportantNoticeElement element =
            ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_ImportantNoticeElement>();
        element.Init(notification);
        return element;
    }

    #endregion

    #region 点击事件

    void OnDeleteButtonClick()
    {
        // The row does not destroy itself, and a failed removal does nothing.
        if (Singleton<IMCacheModel>.Instance.RemoveNotification(_notification))
        {
            RefreshAction?.Invoke();
        }
    }

    void OnSkipButtonClick()
    {
        // The click is reported even when the notification has no schema to open.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                "importantNotice", "messageClick", Singleton<BaseModel>.Instance.Self.id.ToString(),
                "", "UI_ImportantNoticeElement"),
            false);
        if (_notification.schema != null)
        {
            UIAdapter.JumpByScheme(_notification.schema);
        }
    }

    /// <summary>
    /// 更新头像
    /// </summary>
    private void UpdateAvatar()
    {
        if (_userInfo == null)
        {
            return;
        }

        // The background color is keyed by the user's IM id and is set before any image loads.
        avatarBg.color = Singleton<FriendModel>.Instance.GetChatListBgColor(_userInfo.imId);

        // If there is no cached figure data, it is fetched first. On code 0 the half-body image is
        // loaded; otherwise only an error is logged and the avatar keeps its prefab sprite.
        if (_userInfo.figure == null)
        {
            Debug.Log("重要通知 拉取用户ID " + _notification.userId);
            Singleton<FriendModel>.Instance.FetchUserFigure(_userInfo.id, false, (int code) =>
            {
                if (code == 0)
                {
                    if (_userInfo == null)
                        return;
                    if (_userInfo.figure != null && !string.IsNullOrEmpty(_userInfo.figure.halfBodyImg))
                    {
                        ImageManagerExtension.Load(this, _userInfo.figure.halfBodyImg, x =>
                        {
                            // A null image result leaves the current sprite unchanged.
                            if (x == null)
                            {
                                return;
                            }

                            avatar.sprite = x.ToSprite();
                        }, LRUCacheGCLevel.High);
                    }
                    else
                    {
                        Debug.LogError("没有形象数据 ： " + _userInfo.id);
                    }
                }
                else
                {
                    Debug.LogError("~~~~~~~~~~~~~~~~获取形象数据失败~~~~~~~~~~~~~~~~~~~~ ： " + _userInfo.id);
                }
            });
        }
        else
        {
            ImageManagerExtension.Load(this, _userInfo.figure.halfBodyImg, x =>
            {
                if (x == null)
                {
                    return;
                }
                Sprite s = x.ToSprite();
                avatar.sprite = s;
            }, LRUCacheGCLevel.High);
        }
    }

    /// <summary>
    /// 更新重要通知
    /// </summary>
    private void UpdateNotification(ImportantNotification notification)
    {
        _notification = notification;
        // The time label is filled right away, before the sender is known.
        time.text = Util.FormatTimestamp(_notification.timestamp);

        // _userInfo is set only by the fetch below, so the single call from Init always fetches. A
        // null user leaves the avatar and title unset.
        if (_userInfo == null)
        {
            Singleton<FriendModel>.Instance.AsynFetchUserInfo(notification.imId, user =>
            {
                if (user != null)
                {
                    _userInfo = user;
                    UpdateAvatar();
                    UpdateContent();
                }
            });
        }
        else
        {
            UpdateAvatar();
            UpdateContent();
        }
    }

    /// <summary>
    /// 更新标题
    /// </summary>
    private void UpdateContent()
    {
        // Needs _userInfo to be set. The notification's own FormatContent builds the title around
        // the sender's nickname.
        title.text = _notification.FormatContent(_userInfo.nickName);
    }

    #endregion
}
