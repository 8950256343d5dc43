using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StartTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A first start: the boot scene shows the privacy page; agreeing leads to the loading page, then the login page.
    static void StartAndAgree(TestApp app)
    {
        // CreateGame loads once per process (a static flag); each test is a new start.
        typeof(CreateGame).GetField("IsFirstRun", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        Boot.Build();
        app.RunUntil(() => UIAdapter.Instance != null && Page is UI_CommentUserPrivacyPanel);
        var privacy = (UI_CommentUserPrivacyPanel)Page;
        Assert.True(privacy.gameObject.activeInHierarchy);
        Assert.Same(UIAdapter.Instance.Interactive, privacy.transform.parent);

        Assert.True(PointerInput.Click(privacy.agressButton1.gameObject));
        app.RunUntil(() => Page is UI_LoadingPanel);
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
        var element = ((UI_LoginPanel)Page).LoginAccountElement;
        Assert.True(element.gameObject.activeInHierarchy);

        element.accountTextField.text = "starter1";
        element.accountTextField.onEndEdit.Invoke("starter1");
        element.passwordTextField.text = "secret";
        element.passwordTextField.onEndEdit.Invoke("secret");
        Assert.True(PointerInput.Click(element.loginButton.gameObject));

        app.RunUntil(() => Page is UI_GenderPanel);
        var user = app.Server.State.Users.Single(u => u.UserSign == "starter1");
        Assert.Equal(user.Id, Singleton<BaseModel>.Instance.selfInfo.user.id);
    }
}
