/*
 * List row for one incoming friend request: it shows the sender, accepts the request, deletes its
 * cached message and opens the sender's profile on tap. Create loads the prefab and calls Init
 * once, which binds data and button listeners. The swipe handlers, driven by EasyTouch gestures,
 * slide ContentParent left to reveal the delete button. They use isSwipStart and isSwipOut, which
 * are reset only when a snap animation completes.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_NewFriendElement : MonoBehaviour, IPointerClickHandler
{
    private UI_NewFriendPanel parentPanel;
    private NewFriendVO data;

    /// <summary>
    /// Multiplier from finger distance to row offset.
    /// </summary>
    public float flexibilityForSwipe;
    /// <summary>
    /// Offset of a fully opened row; the swipe code also uses -176f literally.
    /// </summary>
    private const float SWIPE_LENGTH = 176f;
    private bool isSwipOut;
    private bool isSwipStart;
    
    static string PATH = "Prefab/UIPrefab/Element/UI_NewFriendElement";
    
    [SerializeField] public Button AddBtn;
    [SerializeField] public Button DeleteBtn;
    [SerializeField] public Image IconBg;
    [SerializeField] public Image Avatar;
    [SerializeField] public RectTransform ContentParent;
    [SerializeField] public Text NickName; //昵称
    [SerializeField] public Text validMessageText; //验证文本
    [SerializeField] public Text DescText; //描述
    [SerializeField] public Text BtnText; //按钮文本

    /// <summary>
    /// Listeners are added here, so a second Init on the same instance would register them twice;
    /// Create calls it exactly once.
    /// </summary>
    private void Init(NewFriendVO _data,UI_NewFriendPanel p)
    {
        this.data = _data;
        this.parentPanel = p;
        this.IconBg.color = AppUtils.AvatarBgColor;
        this.Load(ImageUtils.CropQiNiuImageUrl(this.data.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), (Action<string>) (x =>
        {
            this.Avatar.sprite = x.ToSprite();
        }), LRUCacheGCLevel.High);
        this.NickName.text = this.data.nickName;
        this.validMessageText.text = this.data.validMessage;
        this.DescText.text = this.data.desc;
        // State 3 shows the added label; any other state shows the add label.
        this.BtnText.text = this.data.state == 3 ? "已添加" : "添加";
        this.AddBtn.onClick.AddListener(new UnityAction(this.OnAddBtnClick));
        this.DeleteBtn.onClick.AddListener(new UnityAction(this.OnDeleteBtnClick));
    }

    public static UI_NewFriendElement Create(NewFriendVO _data,UI_NewFriendPanel p)
    {
        UI_NewFriendElement component = ResLoader.LoadAndCreat(UI_NewFriendElement.PATH, false).GetComponent<UI_NewFriendElement>();
        component.Init(_data, p);
        return component;
    }

    private void OnDeleteBtnClick()
    {
        // Removes the cached new-friend message keyed by imId.
        Singleton<IMCacheModel>.Instance.RemoveNewFriendMsg(this.data.imId);
    }

    private void OnAddBtnClick()
    {
        // Only state 2 sends anything; clicks in other states, including already-added, do
        // nothing.
        if (this.data.state == 2)
        {
            MessageBoxExtension.ShowWaiting(this, false);
            JsonData data1 = new JsonData()
            {
                ["optUserId"] = Singleton<BaseModel>.Instance.userId,
                ["optedUserId"] = this.data.uid,
                ["type"] = 3,
                ["msgContent"] = "",
                ["validMessage"] = ""
            };
            string _data = IMHttpMsgFactory.OperateUserMsg(data1);
            Singleton<FriendModel>.Instance.OptFriends(_data, new Action<int>(this.OptFriendCallback));
        }
    }

    /// <summary>
    /// On success, state 3 is written to the cache and the label before the friend list refresh; on
    /// any nonzero code, state is left unchanged.
    /// </summary>
    private void OptFriendCallback(int code)
    {
        MessageBoxExtension.HideWaiting(this);
        if (code == 0)
        {
            this.data.state = 3;
            Singleton<IMCacheModel>.Instance.UpdNewFriendState(this.data);
            this.BtnText.text = "已添加";
            Singleton<FriendModel>.Instance.UpdateFriendListAndState(this.data.imId, true);
        }
        else
            MessageBoxExtension.ShowTip("添加失败", 30, 1.5f);
    }
    
    public void AddFriendSwipeAction(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // A gesture counts only if it is over UI and hits this row or one of its children.
        if ((gesture.isOverGui) && (
            (gesture.pickedUIElement == this.gameObject) ||
            gesture.pickedUIElement.transform.IsChildOf(transform)))
        {
            if (gesture.swipe == HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection.Left
                || gesture.swipe== HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection.Right)
            {
                // The parent panel is notified once per swipe; the flag clears when the snap
                // animation finishes.
                if (!this.isSwipStart)
                {
                    parentPanel.OnSwipeProgress(this);
                    this.isSwipStart = true;
                }
                // Example: flexibility 1, drag from x=300 to x=200 gives -100, so a closed row
                // sits at -100. An open row dragged right by 50 gives 50 - 176 = -126. Both are
                // clamped to [-176, 0].
                var swipeLength = (gesture.position.x - gesture.startPosition.x) * this.flexibilityForSwipe;
                if (this.isSwipOut)
                {
                    swipeLength += -176f;
                    swipeLength = Mathf.Clamp(swipeLength, -176f, 0);
                    ContentParent.anchoredPosition = new Vector2(swipeLength, 0);
                }
                else
                {
                    swipeLength = Mathf.Clamp(swipeLength, -176f, 0);
                    ContentParent.anchoredPosition = new Vector2(swipeLength, 0);
                }
            }
        }
    }

    public void AddFriendSwipeEndAction(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        if ((gesture.isOverGui) && (
            (gesture.pickedUIElement == this.gameObject) ||
            gesture.pickedUIElement.transform.IsChildOf(transform)))
        {
            // Past 80% of the width (x below -140.8), the row snaps fully open in 0.2 s; otherwise
            // it springs back closed.
            if (ContentParent.anchoredPosition.x < -SWIPE_LENGTH*0.8f)
            {
                ContentParent.DOAnchorPos(new Vector2(-SWIPE_LENGTH, 0f), 0.2f)
                    .OnComplete(() =>
                    {
                        this.isSwipOut = true;
                        this.isSwipStart = false;
                    });
            }
            else
            {
               ResetSwipeState();
            }
        }
    }
    
    public void ResetSwipeState()
    {
        ContentParent.DOAnchorPos(new Vector2(0, 0f), 0.2f).OnComplete(() =>
        {
            this.isSwipStart = false;
            this.isSwipOut = false;
        });
    }
    
    
    /// <summary>
    /// Tapping the row opens the sender's profile page by uid.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData()
        {
            userId = this.data.uid
        });
        UnityEngine.Debug.Log((object) ("点击进入主页 : " + this.data.uid));
    }
}
