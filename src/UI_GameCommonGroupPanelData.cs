/*
 * Holds the state of a group panel: multiplayer flag, current user, room info, friend and observer
 * icon lists, and a skip count.
 */
using System.Collections.Generic;

public class UI_GameCommonGroupPanelData : UIPanelData
{
    public bool IsMultiplayer = false;
    public UserVO CurUser;
    public bool HasSend = false;
    public GroupInfoRes RoomInfo;
    public List<UI_GameGroupIconElement> FriendList = new List<UI_GameGroupIconElement>();
    public List<UI_GameGroupIconElement> ObserveList = new List<UI_GameGroupIconElement>();
    public int SkipNumber = 0;
}
