using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class HallUiTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A first start, the privacy page agreed and an account login: with no avatar to make, the
    // login leads to the hall, built from blank prefabs; its message tab opens the chat/friends element
    // and the hall tab brings the hall element back.
    [Fact]
    public void LoginLeadsToTheHallAndItsChatTabOpensTheFriendsElement()
    {
        using var app = new TestApp();
        app.Server.Options.NeedGenFace = false;
        var (me, friend) = (app.MakeUser("hall1"), app.MakeUser("hall2"));
        lock (app.Server.State)
        {
            me.Friends.Add(friend.Id);
            friend.Friends.Add(me.Id);
            friend.FigureUpdateV = 5;   // the friend saved a figure
        }
        app.ToLoginPage();
        app.LoginOnPage("hall1");
        app.RunUntil(() => Page is UI_IMFrameworkPanel && Singleton<FriendModel>.Instance.GetUserDataById(friend.Id) != null);
        var hall = (UI_IMFrameworkPanel)Page;
        Assert.True(hall.gameObject.activeInHierarchy);
        // the friend's changed figure reaches the friend rows (FigureUpdate) and the caller
        bool? updated = null;
        Singleton<UserModelCtrl>.Instance.FetchUserFigure(friend.Id, false, null, (vo, code, msg, changed) => updated = changed);
        app.RunUntil(() => updated != null);
        Assert.True(updated);

        var hallElement = hall.Content.GetComponentInChildren<UI_HomeHallElement>();
        Assert.NotNull(hallElement);
        Assert.True(hall.HallToggle.isOn);
        Assert.False(hallElement.NonNetElement.gameObject.activeSelf);   // "no network" only when the network drops

        // the message tab: the chat/friends element with its chat list, in place of the hall element
        Assert.True(PointerInput.Click(hall.ChatToggle.gameObject));
        var friends = hall.Content.GetComponentInChildren<UI_ChatFriendsElement>();
        Assert.NotNull(friends);
        Assert.False(hall.HallToggle.isOn);
        for (int i = 0; i < 30; i++) StandIn.RunFrame(1f / 60f);
        Assert.True(friends.gameObject.activeInHierarchy);
        Assert.True(friends.ChatPanel.gameObject.activeInHierarchy);
        Assert.False(friends.FriendsPanel.gameObject.activeInHierarchy);
        Assert.False(hallElement.gameObject.activeInHierarchy);
        Assert.Equal(UI_IMFrameworkPanelData.IM_FW_Page.Chat, ((UI_IMFrameworkPanelData)hall.PageData(false)).defaultPage);

        // back on the hall tab
        Assert.True(PointerInput.Click(hall.HallToggle.gameObject));
        Assert.True(hallElement.gameObject.activeInHierarchy);
        Assert.False(friends.gameObject.activeInHierarchy);
    }

    // The hall's avatar button opens the logged-in user's own avatar page in place of the hall.
    [Fact]
    public void HallAvatarButtonOpensTheUsersAvatarPage()
    {
        using var app = new TestApp();
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage("avatar1");
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        var hall = (UI_IMFrameworkPanel)Page;

        Assert.True(PointerInput.Click(hall.AvatarBtn.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
        var avatar = (UI_AvatarInfoPanel)Page;
        Assert.True(avatar.gameObject.activeInHierarchy);
        Assert.Equal(Singleton<BaseModel>.Instance.userId, avatar.mData.userId);
        Assert.Equal(AvatarBackAction.AnimationToHall, avatar.mData.backAction);
        // the hall stays loaded, hidden (a hidden panel has alpha 0)
        Assert.Equal(0f, hall.GetComponent<CanvasGroup>().alpha);
    }
}
