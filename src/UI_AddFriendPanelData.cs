/// <summary>
/// Panel data carrying the user a friend request or invitation targets.
/// </summary>
public class UI_AddFriendPanelData : UIPanelData
{
    public UserVO userVo;
}
