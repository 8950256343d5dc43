/*
 * A reusable scroll row that shows a user's avatar and nickname. Clicking it either runs the
 * callback passed to SetData or opens the avatar info page for that user. From Awake until
 * OnDestroy the row listens for FigureUpdate messages and reloads its avatar when the edited user
 * is the one it shows.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FriendsItem : InfinityScrollCellView, IPointerClickHandler
{
    public Image IconBg;
    public Image Avatar;
    public Text NickName;
    /// <summary>
    /// The last user passed to SetData. It stays null until a non-null user arrives, which makes
    /// FigureUpdate ignore every message.
    /// </summary>
    UserVO data;

    Action<UserVO> callBack;
    /// <summary>
    /// Forwards the wrapped UserVO. A null entry returns early and leaves the row showing its
    /// previous user.
    /// </summary>
    public void SetData(PhoneUserData _data, Action<UserVO> _callBack = null)
    {
        if (_data == null)
        {
            return;
        }
        SetData(_data.data, _callBack);
    }
    
    public void SetData(UserVO _data, Action<UserVO> _callBack = null)
    {
        if (_data == null)
        {
            return;
        }
        data = _data;
        // The callback is replaced on each call, so a reused row that gets no callback goes back
        // to opening the info page on click.
        callBack = _callBack;

        IconBg.color = AppUtils.AvatarBgColor;

        // With no head URL the previous sprite is cleared, so a reused row does not show another
        // user's avatar.
        if (!string.IsNullOrEmpty(data.headUrl))
        {
            this.Load(data.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header), x => Avatar.sprite = x.ToSprite());
        }
        else
        {
            Avatar.sprite = null;
        }
        NickName.text = data.nickName;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (callBack != null)
        {
            callBack(data);
            return;
        }
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData() { userId = data.id });
    }

    private void Awake()
    {
        MsgMgr.AddListener(UIEventID.FigureUpdate, FigureUpdate);
    }
    private void FigureUpdate(EventMessage args)
    {
        if (args?.Params == null || args.Params.Length == 0)
        {
            return;
        }
        // The first parameter is taken to be the edited UserVO. Only its id and headUrl are used.
        UserVO curEditingUserData = (UserVO)args.Params[0];
        if (data == null || curEditingUserData.id != data.id)
        {
            return;
        }
        var headUrl = curEditingUserData.headUrl;
        // The stored record is updated so that later reloads use the new URL.
        data.headUrl = headUrl;
        // Unlike SetData, an empty new URL keeps the current sprite instead of clearing it.
        if (!string.IsNullOrEmpty(data.headUrl))
        {
            this.Load(data.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header), x => Avatar.sprite = x.ToSprite());
        }
    }
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.FigureUpdate, FigureUpdate);
    }
}
