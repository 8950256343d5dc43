/*
 * Builds three kinds of list cells for group-photo pages: rooms with a live countdown, scenes, and
 * numbered user slots. Each cell is made from a prefab by its static Create, which sets callbacks
 * before calling the private Init so that Init can see them. Init then loads images from URLs in
 * the background. Room and scene clicks open a page through UIAdapter.JumpToPage. A user-slot
 * click opens a share panel, and the user picked there comes back through OnUserChange. User slots
 * also listen for FigureUpdate messages from Awake until OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_TakePhotoMyRoomItemElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_TakePhotoMyRoomItemElement";

    private MyRoom data;
    public Action callBack;

    [SerializeField]
    public Image CoverImage;
    [SerializeField]
    public Text PeopleCount;
    [SerializeField]
    public Text CountDown;
    [SerializeField]
    public Image IconBg;

    /// <summary>
    /// The moment the countdown ends; Init sets it from the room's remaining seconds, and Update
    /// compares it with the clock each frame.
    /// </summary>
    private DateTime date = DateTime.Now;

    /// <summary>
    /// On null data this returns before storing data or adding the click listener, so the cell
    /// keeps its prefab defaults.
    /// </summary>
    private void Init(MyRoom data)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        ImageManagerExtension.Load(this, data.coverUrl, x =>
        {
            CoverImage.sprite = ImageManagerExtension.ToSprite(x);
        }, LRUCacheGCLevel.High);
        IconBg.color = AppUtils.AvatarBgColor;
        // Changes the relative seconds into an absolute end time, so later frames need no stored
        // counter.
        date = DateTime.Now.AddSeconds(data.countDownSec);
        // Days:hours:minutes:seconds; for example, 90061 seconds shows as 1:01:01:01.
        CountDown.text = (date - DateTime.Now).ToString("d\\:hh\\:mm\\:ss");
        PeopleCount.text = data.peopleCount.ToString() + "人";
        GetComponent<Button>().onClick.AddListener(OnItemClick);
    }

    public static UI_TakePhotoMyRoomItemElement Create(Transform parent, MyRoom data, Action callBack = null)
    {
        // The callback is set before Init so that it is in place before the first Update can fire
        // it.
        UI_TakePhotoMyRoomItemElement element = ResLoader.LoadAndCreat(PATH, parent, false, false).GetComponent<UI_TakePhotoMyRoomItemElement>();
        element.callBack = callBack;
        element.Init(data);
        return element;
    }

    /// <summary>
    /// Redraws the countdown every frame. Once the end time passes, the cell hides itself. Update
    /// does not run on an inactive object, so callBack fires once per expiry.
    /// </summary>
    private void Update()
    {
        CountDown.text = (date - DateTime.Now).ToString("d\\:hh\\:mm\\:ss");
        if (date - DateTime.Now < TimeSpan.Zero)
        {
            gameObject.SetActive(false);
            callBack?.Invoke();
        }
    }

    public void OnItemClick()
    {
        UIAdapter.JumpToPage("UI_TakePhotoRoomPanel", true, new UI_TakePhotoRoomPanelData
        {
            userId = Singleton<BaseModel>.Instance.Self.id,
            roomId = data.roomId,
            state = RoomState.Invite
        }, false, true);
    }
}

public class UI_TakePhotoSceneItemElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_TakePhotoSceneItemElement";

    private TakePhotoScene data;

    [SerializeField]
    public Image CoverImage;
    [SerializeField]
    public Image TpyeIcon;
    [SerializeField]
    public Image IconBg;
    [SerializeField]
    public Image Recommend;

    /// <summary>
    /// Like the room cell, null data leaves the cell unfilled and without a click listener.
    /// </summary>
    private void Init(TakePhotoScene data)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        // Requests a cropped version of the cover sized for a middle device level, not the full
        // image.
        string coverUrl = ImageUtils.CropQiNiuImageUrl(data.coverUrl, ImageUtils.CropImagePage.AvatarPhoto, DeviceLevel.Middle);
        ImageManagerExtension.Load(this, coverUrl, x =>
        {
            // The cover is set to white only once the sprite arrives, so it keeps the prefab's
            // tint while loading.
            CoverImage.color = Color.white;
            CoverImage.sprite = ImageManagerExtension.ToSprite(x);
        }, LRUCacheGCLevel.High);
        // Black works as a "no colour" value here, so a scene with black falls back to the shared
        // avatar background colour.
        if (data.color != Color.black)
        {
            IconBg.color = data.color;
        }
        else
        {
            IconBg.color = AppUtils.AvatarBgColor;
        }
        TpyeIcon.sprite = Resources.Load<Sprite>(data.iconUrl);
        TpyeIcon.color = Color.white;
        GetComponent<Button>().onClick.AddListener(OnItemClick);
    }

    public static UI_TakePhotoSceneItemElement Create(Transform parent, TakePhotoScene data)
    {
        UI_TakePhotoSceneItemElement element = ResLoader.LoadAndCreat(PATH, parent, false, false).GetComponent<UI_TakePhotoSceneItemElement>();
        element.Init(data);
        return element;
    }

    public void OnItemClick()
    {
        // The click report is sent on a background task, so navigation does not wait for it.
        new AsyncTask(() =>
        {
            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "material", data.id.ToString(), StatisticsConstant.STATISTICS_FROM_LIST_CLICK, GetType().ToString(), "", null), false);
        }).Start();
        // Every type except 3 opens the scene page. Type 3 opens the room page, which joins when
        // roomId is positive and creates a room when it is 0 or less.
        if (data.type != 3)
        {
            UIAdapter.JumpToPage("UI_TakePhotoScenePanel", true, new UI_TakePhotoScenePanelData
            {
                userId = Singleton<BaseModel>.Instance.Self.id,
                id = data.id,
                type = (TakePhotoType)data.type,
                photoTogetherUserId = UI_TakePhotoSceneListPanel.PhotoTogetherUserId,
                bgImgUrl = data.bgImgUrl
            }, false, true);
            return;
        }
        UIAdapter.JumpToPage("UI_TakePhotoRoomPanel", true, new UI_TakePhotoRoomPanelData
        {
            userId = Singleton<BaseModel>.Instance.Self.id,
            id = data.id,
            roomId = data.roomId,
            state = data.roomId > 0L ? RoomState.Join : RoomState.Create,
            bgImgUrl = data.bgImgUrl
        }, false, true);
    }

    public long GetId()
    {
        return data.id;
    }

    public TakePhotoScene GetData()
    {
        return data;
    }
}

public class UI_TakePhotoUserItemElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_TakePhotoUserItemElement";

    public readonly string otherTitle = "邀请好友合照";
    public readonly string ownTitle = "选择星球好友合照";
    /// <summary>
    /// Added to the owner title when the share panel's hideGender is nonzero.
    /// </summary>
    public readonly string ownTitleFix = "(已过滤性别不匹配的好友)";

    public UserVO data;
    public long userId;
    public Action<int> changeCallBack;
    public Action<int> shareCallBack;
    /// <summary>
    /// Zero-based slot position. It is shown as index + 1 and passed back through both callbacks.
    /// </summary>
    public int index;

    [SerializeField]
    public Image Avatar;
    [SerializeField]
    public Image IconBg;
    [SerializeField]
    public Text Number;
    [SerializeField]
    public GameObject Button;

    /// <summary>
    /// The click listener and the change button exist only when a changeCallBack was supplied,
    /// which makes the slot editable.
    /// </summary>
    private void Init(UserVO data)
    {
        SetAvatar(data);
        if (changeCallBack != null)
        {
            GetComponent<Button>().onClick.AddListener(OnItemClick);
        }
    }

    private void SetAvatar(UserVO data)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        if (!string.IsNullOrEmpty(data.headUrl))
        {
            ImageManagerExtension.Load(this, ImageUtils.CropQiNiuImageUrl(data.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), x =>
            {
                Avatar.sprite = ImageManagerExtension.ToSprite(x);
            }, LRUCacheGCLevel.High);
        }
        IconBg.color = AppUtils.AvatarBgColor;
        Button.SetActive(changeCallBack != null);
    }

    /// <summary>
    /// Called when a user is picked in the share panel or when FetchUserInfo completes. It redraws
    /// the slot and reports the slot index to the owner. For users other than self, it also marks
    /// their avatar figure for update.
    /// </summary>
    public void OnUserChange(UserVO data)
    {
        if (data == null)
        {
            return;
        }
        if (data.id != Singleton<BaseModel>.Instance.Self.id)
        {
            Singleton<AvatarFigureService>.Instance.NeedUpdate(data.id, false);
        }
        SetAvatar(data);
        changeCallBack?.Invoke(index);
    }

    /// <summary>
    /// no is the zero-based slot index, so no = 0 shows "1".
    /// </summary>
    public static UI_TakePhotoUserItemElement Create(Transform parent, long userId, int no, Action<int> shareCallBack, Action<int> changeCallBack = null)
    {
        UI_TakePhotoUserItemElement component = ResLoader.LoadAndCreat(PATH, parent, false, false).GetComponent<UI_TakePhotoUserItemElement>();
        component.Number.text = (no + 1).ToString();
        component.changeCallBack = changeCallBack;
        component.shareCallBack = shareCallBack;
        component.index = no;
        List<UserVO> friends = Singleton<FriendModel>.Instance.friendsList;
        UserVO user = null;
        // There is no break, so if several friends share the id, the last match wins.
        foreach (UserVO friend in friends)
        {
            if (friend.id == userId)
            {
                user = friend;
            }
        }
        if (user == null)
        {
            user = Singleton<FriendModel>.Instance.GetUserDataById(userId);
            // The user is in neither the friends list nor the model lookup. The slot shows the
            // current user until FetchUserInfo returns and calls OnUserChange.
            if (user == null)
            {
                Singleton<TakePhotoControl>.Instance.FetchUserInfo(userId, component.OnUserChange);
                user = Singleton<BaseModel>.Instance.Self;
            }
        }
        component.userId = userId;
        component.Init(user);
        return component;
    }

    public void OnItemClick()
    {
        // Reports the slot before the panel opens, so the owner knows which slot the coming choice
        // is for.
        shareCallBack.Invoke(index);
        UI_CommonSharePannel pannel = UIAdapter.GetUI<UI_CommonSharePannel>();
        AlertExtension.Dialog(pannel, 1f);
        pannel.OtherTitle.text = otherTitle;
        if (pannel.mData.hideGender != 0)
        {
            pannel.OwnTitle.text = ownTitle + ownTitleFix;
        }
        else
        {
            pannel.OwnTitle.text = ownTitle;
        }
        // Sends the chosen user back to this slot, replacing its avatar and firing changeCallBack.
        pannel.mData.callBack = OnUserChange;
    }

    /// <summary>
    /// Registration here is paired with removal in OnDestroy, so a destroyed slot gets no more
    /// messages.
    /// </summary>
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
        // The first parameter is expected to be a UserVO. Messages about other users are ignored.
        UserVO newUser = (UserVO)args.Params[0];
        if (newUser.id != data.id)
        {
            return;
        }
        string newHeadUrl = newUser.headUrl;
        // Stores the new URL on the slot's data before reloading, so later reads of data see the
        // updated avatar.
        data.headUrl = newHeadUrl;
        if (!string.IsNullOrEmpty(data.headUrl))
        {
            ImageManagerExtension.Load(this, ImageUtils.CropQiNiuImageUrl(data.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), x =>
            {
                Avatar.sprite = ImageManagerExtension.ToSprite(x);
            }, LRUCacheGCLevel.High);
        }
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.FigureUpdate, FigureUpdate);
    }
}
