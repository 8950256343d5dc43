/*
 * Shows a placeholder for an empty friend list, with a tip and a title. For FriendSearch and
 * FriendContact the invite button is hidden and gets no listener. For FriendNew and
 * FriendRecommend a click invokes didTapButton.
 */
using System;
using UnityEngine;
using Core;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_NoFriendElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_NoFriendElement";

    public enum NoFriendType
    {
        //新的朋友
        FriendNew,
        //推荐好友
        FriendRecommend,
        //本地通讯录朋友
        FriendContact,
        // 好友搜索
        FriendSearch,
    }

    [SerializeField]
    public Button inviteButton;
    [SerializeField]
    public Text tipText;
    [SerializeField]
    public Text titleText;

    /// <summary>
    /// Read at click time, so it can be assigned after Create. The ?. call skips it when it is
    /// null.
    /// </summary>
    public Action didTapButton;

    /// <summary>
    /// Stored for the switch in InviteContactFriend.
    /// </summary>
    NoFriendType _noFriendType;
    private void Init(string tip, string title, NoFriendType type)
    {
        this.tipText.text = tip;
        this.titleText.text = title;
        this._noFriendType = type;
        if (type == NoFriendType.FriendSearch || type == NoFriendType.FriendContact)
        {
            this.inviteButton.Hide();
        }
        else
        {
            this.inviteButton.onClick.AddListener(this.InviteContactFriend);
        }
    }

    public static UI_NoFriendElement Create(string tip, string title, NoFriendType type)
    {
        UI_NoFriendElement view = ResLoader.LoadAndCreat(PATH).GetComponent<UI_NoFriendElement>();
        view.Init(tip, title, type);
        return view;
    }

    private void InviteContactFriend()
    {
        didTapButton?.Invoke();
        // Every case, including default, does nothing, so the click's only effect is didTapButton.
        switch (this._noFriendType)
        {
            case NoFriendType.FriendNew:
                break;
            case NoFriendType.FriendRecommend:
                break;
            case NoFriendType.FriendContact:
                break;
            case NoFriendType.FriendSearch:
                break;
            default:
                break;
        }
    }
}
