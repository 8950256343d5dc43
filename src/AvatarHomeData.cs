/*
 * Field-only data holders: a user's home-page profile with figure, level, medals, friends and
 * coins, plus two upload responses, one listing recommended head figures, the other holding only a
 * timestamp.
 */
using System.Collections.Generic;


public class AvatarHomeData
{
    public string desc;
    public string imId;
    public bool blacklisted;
    public long coinNum;
    public string coinNumView;
    public UserFigureVO figure;
    public string headUrl;
    public UserLevel level;
    public List<UserMedals> medals;
    public List<UserVO> friends;
    public string nickName;
    public bool showNewUserGuide;
    public long planetNo;
}


public class AvatarUploadResp
{
    public List<AvatarRecommendHeadFigure> list;
    public string beautifyImgUrl;
}

public class AvatarUploadRespV3
{
    public long timestamp;
}
