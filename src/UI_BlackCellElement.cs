/*
 * Shows one blocked user in a list cell. Create loads the prefab, and Init fills in the nickname
 * and the block time and starts an avatar image load that sets the sprite when it finishes. The
 * remove button calls FriendModel.OptBlackUser for the user and, on success, sends UpdateBlackList
 * with the user id and false. A click elsewhere on the cell passes the user to clickCallback.
 */
using System;
using UnityEngine;
using Core;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_BlackCellElement : MonoBehaviour, IPointerClickHandler
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_BlackCellElement";
    
    [SerializeField]
    public Image IconBg;
    [SerializeField]
    public Image Avatar;
    [SerializeField]
    public UnityEngine.UI.Text nickname;
    [SerializeField]
    public UnityEngine.UI.Text BlackTime;
    [SerializeField]
    public Button RemoveBtn;


    private UserVO _userVo;
    public Action<UserVO> clickCallback;
    bool removed;

    private void Init(UserVO user)
    {
        _userVo = user;
        nickname.text = user.nickName;
        // blackTime is multiplied by 1000 before conversion, so it is treated as seconds and
        // passed on as milliseconds.
        BlackTime.text = Util.FormatTimeByDateTime(Util.ConvertIntDateTime(user.blackTime * 1000));
        this.Load(user.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header, DeviceLevel.Middle), delegate(string s)
        {
            Avatar.sprite = s.ToSprite();
        }, LRUCacheGCLevel.High);
        RemoveBtn.onClick.AddListener(OnRemoveClick);
    }

    void OnRemoveClick()
    {
        Singleton<FriendModel>.Instance.OptBlackUser(1, _userVo.id, (bool success)=>
        {
            if (success)
            {
                // A second success from repeated taps returns early, so the list update is sent
                // only once.
                if (removed)
                {
                    return;
                }
                removed = true;
                MsgMgr.SendMessage(UIEventID.UpdateBlackList, _userVo.id, false);
            }
        });
    }

    public static UI_BlackCellElement Create(UserVO user)
    {
        UI_BlackCellElement view = ResLoader.LoadAndCreat(PATH).GetComponent<UI_BlackCellElement>();
        view.Init(user);
        return view;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (clickCallback != null)
        {
            clickCallback(_userVo);
        }
    }
}
