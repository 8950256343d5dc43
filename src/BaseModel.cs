/*
 * Holds process-wide session state for the logged-in user: room, game, group and map ids, UI
 * flags, the server-returned self info and a pending share record. Most user getters read straight
 * through selfInfo, so they depend on it being filled in, while Self, gender and figure tolerate
 * missing links. DoLogout clears the share data, selfInfo, the cached Self and the UI flags, and
 * ClearGameData resets only the in-game ids. Share data enters through SaveShareUserId and leaves
 * through the Fetch and Clear methods.
 */
using Avatar;
using Newtonsoft.Json;
using UnityEngine;
using XLua;


//全局数据可以放在这里
[Hotfix]
public class BaseModel : Singleton<BaseModel>
{
    /// <summary>
    /// Backing fields for the id properties below; each property reads and writes one of them with
    /// no checks.
    /// </summary>
    private long bgl;
    private int bgm;
    private string bgn;
    private long bgo;
    private int bgp;
    private int bgq;
    private int bgr;
    public string chatIcon;
    /// <summary>
    /// 服务器返回的自我信息
    /// </summary>
    public StartConfigModel selfInfo;

    private ShareBackData _shareBackData; //带回分享者信息

    public bool hasInitHome = false; //是否已经初始化过了

    public bool HasInGame = false;
    public bool isLastRoomOrGroup; //记录是否是最后一次进入Room或者Group
    public string audioToken; //连麦频道的 token（UI_CommonPlayingPanel 加入频道时读）

    public long roomId
    {
        get
        {
            return bgl;
        }
        set
        {
            bgl = value;
        }
    }

    public int gameId
    {
        get
        {
            return bgm;
        }
        set
        {
            bgm = value;
        }
    }

    public string gameTeamId
    {
        get
        {
            return bgn;
        }
        set
        {
            bgn = value;
        }  
    }

    public long groupId
    {
        get
        {
            return bgo;
        }
        set
        {
            bgo = value;
        }
    }

    public int gameType
    {
        get
        {
            return bgp;
        }
        set
        {
            bgp = value;
        }
    }

    public int mapId
    {
        get
        {
            return bgq;
        }
        set
        {
            bgq = value;
        }
    }

    public int readyMapId
    {
        get
        {
            return bgr;
        }
        set
        {
            bgr = value;
        }
    }
    
    /// <summary>
    /// Example: if selfInfo exists but its jcnuserid is empty, the value saved in PlayerPrefs under
    /// the key jcnuserid is returned instead.
    /// </summary>
    public string norrovelUserId
    {
        get
        {
            //为了解决点击按钮拉取群组数据时，selfInfo是null但jcnuserid有值的情况
            return selfInfo == null || selfInfo.jcnuserid.IsNullOrEmpty() ? PlayerPrefs.GetString("jcnuserid") : selfInfo.jcnuserid;
        }
    }
    
    /// <summary>
    /// These getters dereference selfInfo.user (and figure or userDetailInfo) without null checks,
    /// so they need selfInfo and its user set and not yet cleared by DoLogout.
    /// </summary>
    public string imId
    {
        get
        {
            return selfInfo.user.imId;
        }
    }
    
    public string imToken
    {
        get
        {
            return selfInfo.user.imToken;
        }
    }

    public long userId
    {
        get
        {
            return selfInfo.user.id;
        }
    }

    public long Coin
    {
        get
        {
            return selfInfo.user.userDetailInfo.coinNum;
        }
    }

    public string nickName
    {
        get
        {
            return selfInfo.user.nickName;
        }
    }

    public long planetNo
    {
        get
        {
            return selfInfo.user.planetNo;
        }
    }

    public string halfBodyImg
    {
        get
        {
            return selfInfo.user.figure.halfBodyImg;
        }
    }

    public string headBodyImg
    {
        get
        {
            return selfInfo.user.figure.headBodyImg;
        }
    }

    public GenderType gender
    {
        get
        {
            // Any missing link in the chain yields GenderType.Girl.
            return selfInfo?.user?.figure?.Gender ?? GenderType.Girl;
        }
    }

    public string chatBackground
    {
        get
        {
            // Returns an empty string whatever the state.
            return "";
        }
    }

    public UserFigureVO figure
    {
        get
        {
            if (selfInfo != null && selfInfo.user != null && selfInfo.user.figure != null)
            {
                return selfInfo.user.figure;
            }

            return null;
        }
    }

    /// <summary>
    /// Reuses one cached UserVO and overwrites its fields on every read, so a caller holding the
    /// returned object sees later values; id is userId cast to int, and headUrl falls back to an
    /// empty string when figure is null.
    /// </summary>
    public UserVO Self
    {
        get
        {
            if (_self == null) _self = new UserVO();

            _self.imId = imId;
            _self.id = (int)userId;
            _self.headUrl = figure != null ? figure.headBodyImg : "";
            _self.nickName = nickName;
            _self.gender = gender;
            return _self;
        }
    }

    // 当前app的版本
    public string version = Application.version;

    private UserVO _self;
    public bool IsCreatingImage; //正在创建图片
    public bool IsLottery; //正在抽奖中
    public bool IsHallToAvater;
    public bool IsShowPlanetSign; // 是否显示弹窗
    public bool IsShowFullScreenNotification; // 展示客户端发起的全屏订阅消息
    public bool IsFinishedHallAnimator; //家园播放完下游上界面的动画

    /// <summary>
    /// Private, so the object is reached only through Singleton&lt;BaseModel&gt;; selfInfo starts
    /// non-null and the share id starts at 0, the value treated as no sharer.
    /// </summary>
    private BaseModel()
    {
        selfInfo = new StartConfigModel();
        _shareBackData = new ShareBackData();
        _shareBackData.shareUserId = 0;
    }
    
    public AvatarGender AvatarGender 
    {
        get 
        {
            // Only Boy maps to Male; Girl, including the default when figure data is missing, and
            // any other value map to Female.
            return gender == GenderType.Boy ? AvatarGender.Male : AvatarGender.Female;
        }
    }
        
    public AvatarRequireData AvatarRequireData 
    {
        get 
        {
            // userId + "" turns the id into its decimal string, e.g. 12345 becomes "12345".
            return new AvatarRequireData(AvatarGender, userId + "");
        }
    }

    public bool IsSelf(int id)
    {
        return Self.id == id;
    }

    public bool IsSelf(long id)
    {
        // Self.id is an int, widened to long for this comparison.
        return Self.id == id;
    }
    public bool IsSelf(string imid)
    {
        return Self.imId == imid;
    }
    
    //获取分享人ID
    public long FetchShareUserId() 
    {
        return _shareBackData.shareUserId;
    }
    //获取分享人的token
    public string FetchShareToken()
    {
        return _shareBackData.shareToken;
    }

    public void ClearShareToken()
    {
        _shareBackData.shareToken = null;
    }

    public void ClearShareUserId()
    {
        _shareBackData.shareUserId = 0;
    }

    //存储分享人ID
    public void SaveShareUserId(long shareUserId, string token)
    {
        _shareBackData.shareUserId = shareUserId;
        _shareBackData.shareToken = token;
    }

    //判断分享人ID是否有效
    public bool IsValidShareUserId(long shareUserId)
    {
        // Only 0 is rejected; any other value, negative ones included, counts as valid.
        if (shareUserId == 0)
            return false;
        return true;
    }

    public bool IsLogin()
    {
        // Logged in means selfInfo exists and carries a non-empty jcnuserid; after DoLogout
        // selfInfo is null, so this returns false.
        return null != selfInfo && selfInfo.jcnuserid.IsNotNullAndEmpty();
    }

    public void DoLogout()
    {
        ClearShareToken();
        ClearShareUserId();
        // From here on, getters such as userId and nickName cannot be read until selfInfo is set
        // again.
        selfInfo = null;
        _self = null;
        IsCreatingImage = false;
        IsLottery = false;
        IsHallToAvater = false;
        IsShowPlanetSign = false;
        IsShowFullScreenNotification = false;
        IsFinishedHallAnimator = false;
        // The instance field is nulled only after the fields of this object have been cleared.
        instance = null;
    }

    public void ClearGameData()
    {
        // Goes through Singleton<BaseModel>.Instance rather than this object; mapId, readyMapId
        // and isLastRoomOrGroup are left unchanged.
        Singleton<BaseModel>.Instance.HasInGame = false;
        Singleton<BaseModel>.Instance.gameId = 0;
        Singleton<BaseModel>.Instance.roomId = 0;
        Singleton<BaseModel>.Instance.gameTeamId = "";
        Singleton<BaseModel>.Instance.groupId = 0;
        Singleton<BaseModel>.Instance.gameType = 0;
    }
}

/// <summary>
/// Pending share record; shareUserId 0 and a null shareToken mean nothing is pending, which is the
/// state the constructor sets and the Clear methods restore.
/// </summary>
public class ShareBackData
{
    public long shareUserId;
    public long id;       //好友申请返回数据
    public long roomId;   //房间+游戏结束后的投票返回数据
    public long groupId;  //房间+游戏结束后的投票返回数据
    public long gId;      //房间+游戏结束后的投票返回数据
    public int roomType;  //房间+游戏结束后的投票返回数据
    public string shareToken; //分享token

    public ShareBackData()
    {
        shareUserId = 0;
        shareToken = null;
    }
}

/// <summary>
/// 好友分享数据结构
/// </summary>
public class ShareInfoModel
{
    //好友分享数据
    public long userId;

    //游戏结束后的投票返回数据
    public long roomId;
    public int gId;
    public int gameType;
    public long groupId;
    public int gameResultNO;
    public string fullBodyUrl;
    
    //UGC动作分享
    public long actionId;
    public long sceneId;
    public string actionText;
    public string resourceUrl;
    public string resourceUrl2;
    public string shareContent;

    public string from;
    
    //UGC外屋分享
    public long houseId;
    public long togetherId;
}
/// <summary>
/// 弹窗数据结构
/// </summary>
public class PlanetSign
{
    public string headUrl; //头像
    public string imgUrl; //背景图url
    public string nickName; //昵称
    public string schema; //跳转schema
    public string showText; //展示文案
    public string buttonTitle; //按钮文案
    public long shareUserId; //分享人id
}
