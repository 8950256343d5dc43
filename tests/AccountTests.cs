/*
 * Checks account login against a fresh TestApp: once StartConfig has reported a code, a first
 * login under a new name succeeds and returns a user, and a second login under that name with
 * another password fails.
 */
using Xunit;

public class AccountTests
{
    [Fact]
    public void AccountLoginMakesAnUnknownAccountThenChecksItsPassword()
    {
        using var app = new TestApp();
        int started = -1;
        Singleton<UserModelCtrl>.Instance.StartConfig(code => started = code);
        app.RunUntil(() => started != -1);

        BaseUserModel user = null;
        bool? ok = null;
        Singleton<UserModelCtrl>.Instance.AccountLogin("tester1", "secret", (u, success) => { user = u; ok = success; });
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        Assert.NotNull(user);

        ok = null;
        Singleton<UserModelCtrl>.Instance.AccountLogin("tester1", "wrong", (u, success) => { user = u; ok = success; });
        app.RunUntil(() => ok != null);
        Assert.False(ok);
    }
}
