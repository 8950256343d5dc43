/*
 * Plain data holders for a user record: BaseUserModel carries account, chat and status fields plus
 * a nested DetailUserModel with coins, level progress and medals, and its only behaviour is the
 * nickname getter falling back to the planet number.
 */
using System.Collections.Generic;

public class BaseUserModel
{
    public int id;
    private string _nickName;
    public string imId;
    public string imToken;
    public int status;
    public string statusDesc;
    public bool needGenFace;
    public bool newUser;
    public UserFigureVO figure;
    public DetailUserModel userDetailInfo;
    public long planetNo;

    /// <summary>
    /// 昵称为空时使用星球号
    /// </summary>
    public string nickName
    {
        get
        {
            // A null or empty stored name is replaced by planetNo's text and cached, so later
            // reads keep returning that string even if planetNo changes afterwards.
            if (string.IsNullOrEmpty(_nickName))
            {
                _nickName = planetNo.ToString();
            }
            return _nickName;
        }
        set => _nickName = value;
    }
}

public class DetailUserModel
{
    public long coinNum;
    public string coinNumView;
    public UserLevel level;
    public List<UserMedals> medals;
    public long planetNo;
}

public class UserLevel
{
    public int curPercent;
    public List<string> iconHighs;
    public List<string> iconLows;
    public int level;
}

public class UserMedals
{
    public string icon;
    public string name;
    public bool obtain;
}
