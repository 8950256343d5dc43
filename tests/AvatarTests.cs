using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The avatar page's jobs from the start: login, the hall's avatar button, the page built on the
// avatar art placeholders (Resources/Prefab/Avatar, Resources/Animator/Avatar).
public class AvatarTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A first start, an account login with the figure made, the hall's avatar button: the own avatar page.
    static UI_AvatarInfoPanel OpenOwnPage(TestApp app, string sign)
    {
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage(sign);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        Assert.True(PointerInput.Click(((UI_IMFrameworkPanel)Page).AvatarBtn.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel panel && panel.NickNameText.text != "");
        return (UI_AvatarInfoPanel)Page;
    }

    // V1: the page builds the figure, asks for the home page and shows the user's name, coins and
    // level; the header's back returns to the hall.
    [Fact]
    public void OwnAvatarPageShowsNameCoinsAndLevelAndBackReturnsToTheHall()
    {
        using var app = new TestApp();
        var page = OpenOwnPage(app, "avatarv1");
        var me = app.Server.State.Users.Single(u => u.UserSign == "avatarv1");
        Assert.Equal(me.NickName, page.NickNameText.text);
        Assert.Equal("1000", page.CoinElement.GetComponent<UI_AvatarCoinElement>().TopCoinText.text);
        Assert.Equal("Lv 1", page.LevelText1.text);
        Assert.NotNull(Avatar.AvCharacterCompany.Instance.CharacterStage.Find("My"));

        Assert.True(PointerInput.Click(GameObject.Find("UIRoot/FixedRoot/Headers/CommonHeader(Clone)/BackBtn/BackBtn")));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }
}
