using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Mini games from the hall to the end: ready page, match with a second player, play, rank page, back to the hall.</summary>
public class GameFlowTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    static void ToHall(TestApp app, string sign)
    {
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage(sign);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // G3: the quick match seats both players and the room starts; a mark through the board's pop-up and
    // the other player's mark end the round; the other leaves, the rank page shows and leaving returns to the hall.
    [Fact]
    public void MinesweeperQuickMatchPlaysARoundAndEndsOnTheRankPage()
    {
        using var app = new TestApp();
        ToHall(app, "mine1");
        var (_, otherSession) = app.OtherPlayer();
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme((int)GameId.MineSweeping));
        app.RunUntil(() => Page is UI_CommonReadyPanel && UIABConfig.GetABPathByName(UIABConfig.ABName.publicoldgame).StartsWith(StandIn.DataFolder), 15);
        Assert.True(PointerInput.Click(((UI_CommonReadyPanel)Page).QuickBtn.gameObject));
        app.RunUntil(() => BaseModel.Instance.roomId > 0);
        long roomId = BaseModel.Instance.roomId;
        int rounds = 0;
        MsgMgr.AddListener(UIEventID.RoundStart, m => rounds++);
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        other.Send("MATCH_ROOM_REQUEST", new { }, 3, 0);
        Assert.Equal(roomId, other.Expect("ROUND_START")["extend"].Value<long>("roomId"));

        // the app marks a mine on cell 11 (row 1, column 2) through the cell's pop-up, the other on row 6, column 2:
        // the round ends and the next starts
        UI_MinePlayPanel panel = null;
        app.RunUntil(() => (panel = Find<UI_MinePlayPanel>()) != null && panel.transform.Find("Content/MapPanel/MapLayout/MsCell_11") != null
            && PointerInput.Click(panel.transform.Find("Content/MapPanel/MapLayout/MsCell_11").gameObject));
        Assert.True(PointerInput.Click(panel.transform.Find("Content/MapPanel/MapMask/UpPopImage(Clone)/LeftButton").gameObject));
        var mark = other.Expect("MARK")["data"];
        Assert.Equal((1, 2), (mark["location"].Value<int>("x"), mark["location"].Value<int>("y")));
        other.Send("MARK_REQUEST", new { action = 1, location = new { x = 6, y = 2 } }, 3, roomId);
        var results = other.Expect("ROUND_RESULT")["data"]["users"];
        Assert.Equal(2, other.Expect("ROUND_START")["data"].Value<int>("round"));
        app.RunUntil(() => rounds == 2);

        // each result names its player's seat, and each mark is judged by the cell it names (now shown on the map)
        other.Send("ROOM_INFO_REQUEST", new { }, 3, roomId);
        var info = other.Expect("ROOM_INFO")["data"];
        Assert.Equal(2, results.Count());
        foreach (var r in results)
        {
            Assert.Equal(info["room"]["users"].Single(u => (long)u["userId"] == (long)r["userId"])["position"], r["position"]);
            int type = (int)info["map"][(int)r["location"]["x"]][(int)r["location"]["y"]]["type"];
            Assert.NotEqual(3, type);
            Assert.Equal(type == 4 ? 1 : -1, (int)r["value"]);
        }

        // the other player leaves: the app wins, its rank page shows, and the exit dialog takes it to the hall
        other.Send("LEAVE_ROOM_REQUEST", new { }, 3, roomId);
        app.RunUntil(() => panel.GetComponentInChildren<UI_CommonRankPanel>() != null, 15);
        Assert.True(PointerInput.Click(panel.GetComponentInChildren<UI_GameButtonBarElement>().CloseBtn.gameObject));
        UI_GameCommonDialog dialog = null;
        app.RunUntil(() => (dialog = Find<UI_GameCommonDialog>()) != null);
        Assert.True(PointerInput.Click(dialog.SureButton.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }
}
