/*
 * Holds a user's profile and relationship state, derives an uppercase sort initial from the
 * nickname's pinyin, and merges fresher data in place. Equality is by reference only.
 */
using System;

public class UserVO : IInfinityScrollBaseItemData, IEquatable<UserVO>
{
    //序列号
    public int id;
    //蜗牛号
    public string imId;
    //昵称
    public string nickName;
    //是否为星球用户
    public int type;
    //头像url
    public string headUrl;
    //个性签名
    public string desc;
    //邀请申请状态
    public int applyStatus;
    //好友邀请状态
    public int friendStatus;
    //性别
    public GenderType gender;
    //聊天背景
    public string chatBackground;
    //通讯录昵称
    public string phoneName;
    //手机号
    public string phoneNumber;
    //短coser形象数据
    public UserFigureVO figure;
    //当前星球号(0则为未加入星球)
    public long planetNo;
    //拉黑时间戳， 负数说明没拉黑
    public long blackTime;
    /// <summary>
    /// Starts at -1, while the other status fields start at 0.
    /// </summary>
    public int inviteStatus = -1;
    
    /// <summary>
    /// Recomputed on every read, and lowercased so that initial only has to check 'a' to 'z'.
    /// </summary>
    public string pinyin {
        get { return NPinyin.Pinyin.GetInitials(nickName).ToLower(); }
    }
    public Avatar.AvatarGender AvatarGender
    {
        get { return this.gender == GenderType.Boy ? Avatar.AvatarGender.Male : Avatar.AvatarGender.Female; }
    }
    public char initial
    {
        get
        {
            if (string.IsNullOrEmpty(this.nickName))
            {
                // Reading initial therefore changes nickName on the object itself when the name is
                // empty.
                this.nickName = "#123";
            }
            char firstChar = pinyin[0];
            //小写字母
            if (firstChar >= 'a' && firstChar <= 'z')
            {
                // Subtracting 32 turns an ASCII lowercase letter into uppercase, so 'w' (119)
                // becomes 'W' (87).
                return (char) (firstChar - 32);
            }
            //特殊字符
            return '[';
        }
    }

    /// <summary>
    /// Strings and figure are replaced only when the incoming value is non-empty, but type,
    /// statuses, gender and planetNo are copied as they are, so a sparse update can reset them to
    /// zero.
    /// </summary>
    public void UpdData(UserVO _vo)
    {
        if (null == _vo)
        {
            return;
        }
        //更新desc
        if (!string.IsNullOrEmpty(_vo.desc))
        {
            desc = _vo.desc;
        }
        //更新昵称
        if (!string.IsNullOrEmpty(_vo.nickName))
        {
            nickName = _vo.nickName;
        }
        //更新type
        type = _vo.type;
        //更新头像
        if (!string.IsNullOrEmpty(_vo.headUrl))
        {
            headUrl = _vo.headUrl;
        }
        //更新applyStatus
        applyStatus = _vo.applyStatus;
        //更新friendStatus
        friendStatus = _vo.friendStatus;
        //更新性别
        gender = _vo.gender;
        //更新天域号
        planetNo = _vo.planetNo;
        if (!string.IsNullOrEmpty(_vo.chatBackground))
        {
            chatBackground = _vo.chatBackground;
        }
        if (_vo.figure != null)
        {
            figure = _vo.figure;  
        }
    }
    
    public bool Equals(UserVO other)
    {
        if (null == other)
        {
            return false;
        }

        return ReferenceEquals(this, other);
    }
}
