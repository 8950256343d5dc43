/// <summary>
/// Paths are relative to the HTTP service base address. Each constant names a single friend-service
/// endpoint and is passed as-is.
/// </summary>
public class FriendsNetCode
{
    //各种API的URl

    public const string FRIENDS_OPERATE = "api/friendOperate";

    /// <summary>
    /// 获取好友接口
    /// </summary>
    public const string FRIEND_LIST = "api/fetchFirendUsers";

    /// <summary>
    /// 赛事中心
    /// </summary>
    public const string INTERESTED_USERS = "api/interestedUsers";

     /// <summary>
    /// 通讯录 
    /// </summary>
    public const string PHONE_BOOK_USERS = "api/phoneBookUsers";

    /// <summary>
    ///  推荐用户
    /// </summary>
    public const string RECOMMEND_USERS = "api/recommendUsers";

     /// <summary>
    ///  查询用户 
    /// </summary>
    public const string SEARCH_USERS = "api/searchUsers";

     /// <summary>
    ///  上传通讯录 
    /// </summary>
     public const string UP_PHONE_BOOKS = "api/upPhoneBooks"; 
}
