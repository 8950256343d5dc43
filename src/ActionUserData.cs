/*
 * Collects the figure data of every user in one action, under a key built from the action id and
 * user ids. Callers add figures per user, set ActionPath, then ask Finish whether the set is
 * complete.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 动作数据管理
/// </summary>
public class ActionUserData
{
    public bool                            Success;
    public long                            ActId;
    public List<long>                      UserIds;
    public string                          Key;
    public string                          _ActionPath;
    public string                          ActionShowText = "我是动作默认名字";
    public ActionInfoVO                    ActionInfo;
    public Dictionary<long, AvatarFigureData> UserFigureDataDict;

    public string ActionPath
    {
        get => _ActionPath;
        set => _ActionPath = value;
    }

    public ActionUserData(List<long> userIds, long actId)
    {
        ActId            = actId;
        UserIds          = userIds;
        // GetKey gives the same string that CallBackManager reads from data.Key to find the
        // callbacks for this action.
        Key              = GetKey(userIds, actId);
        ActionInfo       = Singleton<ChatModel>.Instance.GetActionInfoById(actId, "");
        UserFigureDataDict = new Dictionary<long, AvatarFigureData>();
    }

    public bool Finish()
    {
        if (string.IsNullOrEmpty(ActionPath))
        {
            return false;
        }

        // Duplicate ids are collapsed first, so users [5,5] need one figure entry; only the counts
        // are compared.
        if (UserIds.Distinct().ToList().Count != UserFigureDataDict.Keys.Count)
        {
            return false;
        }

        Success = true;
        return true;
    }

    public void AddAvatarFigureData(long userId, AvatarFigureData avatarFigureData)
    {
        UserFigureDataDict[userId] = avatarFigureData;
    }

    /// <summary>
    /// Action 7 with users [3,9] gives "7_3_9"; the order of ids matters, and an empty list gives
    /// "7".
    /// </summary>
    public static string GetKey(List<long> userIds, long actId)
    {
        var key = $"{actId}";
        foreach (var userId in userIds)
        {
            key += $"_{userId}";
        }

        return key;
    }
}
