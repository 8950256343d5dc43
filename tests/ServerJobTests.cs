using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Jobs that rest on the server stand-in: its placeholder downloads, game ends, photo rooms, pushes and operator commands.</summary>
public class ServerJobTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    static void ToHall(TestApp app, string sign)
    {
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage(sign);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        app.RunUntil(() => MonoSingleton<NimMgr>.Instance.IsLogin);
    }

    // ------------------------------------------------------------------ G1, G2: quick match, loading, giving up

    [Theory]
    [InlineData(1, "beast")]
    [InlineData(2, "gobang")]
    public void QuickMatchLoadsTheGamePacksAndGivingUpEndsTheGameOnBothSides(int gId, string bundle)
    {
        using var app = new TestApp();
        ToHall(app, "player1");
        var (_, otherSession) = app.OtherPlayer();

        // the game's tile link opens the ready panel; its loading page downloads and unpacks the UI packs
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme(gId));
        string Pack(string name) => UIABConfig.GetABPathByName((UIABConfig.ABName)Enum.Parse(typeof(UIABConfig.ABName), name));
        app.RunUntil(() => Page is UI_CommonReadyPanel && Pack(bundle).StartsWith(StandIn.DataFolder) && File.Exists(Pack(bundle)), 15);
        Assert.True(File.Exists(Pack("publicoldgame")));

        // quick match (gobang's ready panel hides the button: its rooms come from friends, so the match is sent as the button would)
        var ready = (UI_CommonReadyPanel)Page;
        if (ready.QuickBtn.gameObject.activeSelf) Assert.True(PointerInput.Click(ready.QuickBtn.gameObject));
        else MonoSingleton<NetMain>.Instance.Hand(() => MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("MATCH_ROOM_REQUEST", "{}")), e => throw new Exception(e));
        bool over = false;
        MsgMgr.EventListenerDelegate onOver = m => over = true;
        MsgMgr.AddListener(UIEventID.GameOver, onOver);
        app.RunUntil(() => BaseModel.Instance.roomId > 0);
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        other.Send("MATCH_ROOM_REQUEST", new { }, gId, 0);
        Assert.Equal(BaseModel.Instance.roomId, other.Expect("GAME_START")["extend"].Value<long>("roomId"));

        // the app gives up: both sides get the end the playing panel opens the rank page on
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_OVER_REQUEST", "{\"result\":2,\"type\":1}"));
        Assert.Equal(1, other.Expect(gId == 1 ? "GAME_OVER" : "GAME_RESULT")["data"].Value<int>("result"));
        app.RunUntil(() => over);
        MsgMgr.RemoveListener(UIEventID.GameOver, onOver);
    }
}
