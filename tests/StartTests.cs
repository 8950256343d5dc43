/*
 * Walks a first start through its pages: the privacy page, then loading and login after agreeing,
 * then the gender page once a new account logs in. Page reads the adapter's current page on each
 * access, so every wait checks the page showing at that moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StartTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A first start: the boot scene shows the privacy page; agreeing leads to the loading page, then the login page.
    static void StartAndAgree(TestApp app)
    {
        var privacy = app.FirstStart();
        Assert.True(privacy.gameObject.activeInHierarchy);
        // The privacy page sits under the adapter's Interactive layer.
        Assert.Same(UIAdapter.Instance.Interactive, privacy.transform.parent);

        Assert.True(PointerInput.Click(privacy.agressButton1.gameObject));
        app.RunUntil(() => Page is UI_LoadingPanel);
        // Loading must be seen first, so the page order is checked, not only the last page.
        app.RunUntil(() => Page is UI_LoginPanel);
        Assert.True(Page.gameObject.activeInHierarchy);
    }

    [Fact]
    public void FirstStartShowsPrivacyThenLoadingThenLogin()
    {
        using var app = new TestApp();
        StartAndAgree(app);
    }

    [Fact]
    public void AccountLoginOnTheLoginPageGoesToTheGenderPageForANewAccount()
    {
        using var app = new TestApp();
        StartAndAgree(app);
        Assert.True(((UI_LoginPanel)Page).LoginAccountElement.gameObject.activeInHierarchy);
        app.LoginOnPage("starter1");

        app.RunUntil(() => Page is UI_GenderPanel);
        // The account this login created on the server is the one the app now holds as its own
        // user.
        var user = app.Server.State.Users.Single(u => u.UserSign == "starter1");
        Assert.Equal(user.Id, Singleton<BaseModel>.Instance.selfInfo.user.id);
    }
}
