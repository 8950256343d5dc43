using System;
using System.Linq;
using Avatar.DownloadPlugin;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Mini games from the hall to the end: ready page, match with a second player, play, rank page, back to the hall.</summary>
public class GameFlowTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // the playing panel's close button and the exit dialog's sure take the app back to the hall
    static void LeaveToHall(TestApp app, Component playing)
    {
        Assert.True(PointerInput.Click(playing.GetComponentInChildren<UI_GameButtonBarElement>().CloseBtn.gameObject));
        UI_GameCommonDialog dialog = null;
        app.RunUntil(() => (dialog = Find<UI_GameCommonDialog>()) != null);
        Assert.True(PointerInput.Click(dialog.SureButton.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }

    // G3: the quick match seats both players and the room starts; a mark through the board's pop-up and
    // the other player's mark end the round; the other leaves, the rank page shows and leaving returns to the hall.
    [Fact]
    public void MinesweeperQuickMatchPlaysARoundAndEndsOnTheRankPage()
    {
        using var app = new TestApp();
        app.ToHall("mine1");
        var (otherId, otherSession) = app.OtherPlayer();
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
        // the room's new player's figure is fetched 5 s after the join (FigureDownloadService.PreDown with delay)
        app.RunUntil(() => Singleton<FigureDownloadService>.Instance.Check(otherId, false) != ResDownloadState.Initial, 8);

        // the board is the one 8 x 8 grid the panel is made for; the app marks a mine on cell 11 (row 1, column 3)
        // through the cell's pop-up, the other on row 6, column 2: the round ends and the next starts
        var errors = TestApp.Exceptions();
        UI_MinePlayPanel panel = null;
        app.RunUntil(() => (panel = Find<UI_MinePlayPanel>()) != null && panel.transform.Find("Content/MapPanel/MapLayout/MsCell_11") != null
            && PointerInput.Click(panel.transform.Find("Content/MapPanel/MapLayout/MsCell_11").gameObject));
        Assert.Equal(64, panel.transform.Find("Content/MapPanel/MapLayout").childCount);
        Assert.True(PointerInput.Click(panel.transform.Find("Content/MapPanel/MapMask/UpPopImage(Clone)/LeftButton").gameObject));
        var mark = other.Expect("MARK")["data"];
        Assert.Equal((1, 3), (mark["location"].Value<int>("x"), mark["location"].Value<int>("y")));
        other.Send("MARK_REQUEST", new { action = 1, location = new { x = 6, y = 2 } }, 3, roomId);
        var results = other.Expect("ROUND_RESULT")["data"]["users"];
        Assert.Equal(2, other.Expect("ROUND_START")["data"].Value<int>("round"));
        app.RunUntil(() => rounds == 2);

        // the score image goes over the seats' cells from the highest seat down, and is hidden after the last
        var last = results.OrderBy(r => (int)r["position"]).First()["location"];
        var layout = panel.transform.Find("Content/MapPanel/MapLayout");
        Transform score = null;
        app.RunUntil(() => (score = layout.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == "ScoreImage(Clone)")) != null
            && !score.gameObject.activeSelf);
        Assert.Equal("MsCell_" + ((int)last["x"] * 8 + (int)last["y"]), score.parent.name);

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
        LeaveToHall(app, panel);

        // the avatar stage outlives the game's scenes: the own page opens from the hall
        Assert.True(PointerInput.Click(((UI_IMFrameworkPanel)Page).AvatarBtn.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
        app.RunUntil(() => ((UI_AvatarInfoPanel)Page).NickNameText.text != "");
        Assert.Empty(errors);
    }

    // G4: the quick match loads the billiards scene; GAME_START's table makes the balls; in two rounds the app aims
    // and shoots by a drag (the other hears both) and plays the other's aim and shot; the round passes after each
    // shot once the balls stop; leaving returns to the hall.
    [Fact]
    public void BilliardsQuickMatchShootsByADragAndPassesTheRound()
    {
        using var app = new TestApp();
        app.ToHall("pool1");
        long me = BaseModel.Instance.userId;
        var (otherId, otherSession) = app.OtherPlayer();
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme((int)GameId.Billiard));
        app.RunUntil(() => Page is UI_CommonReadyPanel && UIABConfig.GetABPathByName(UIABConfig.ABName.billiard).StartsWith(StandIn.DataFolder), 15);
        Assert.True(PointerInput.Click(((UI_CommonReadyPanel)Page).QuickBtn.gameObject));
        app.RunUntil(() => BilliardMapManager.Instance != null);
        long roomId = BaseModel.Instance.roomId;
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        other.Send("MATCH_ROOM_REQUEST", new { }, 6, 0);
        var manager = BilliardMapManager.Instance;
        app.RunUntil(() => manager.SelfPlayerControl != null && manager.OtherPlayerControlDic.Count == 1 && manager.BilliardDic.Count == 3);
        var theirs = manager.OtherPlayerControlDic[otherId.ToString()];

        long shooter = other.Expect("ROUND_START")["data"].Value<long>("currentUserId");
        for (int round = 1; round <= 2; round++)
        {
            app.RunUntil(() => Singleton<BilliardModel>.Instance.GetRound() == round && manager.CurShootUserId == shooter);
            if (shooter == me)
            {
                // the app's ball (seat 0, at z -6) is pulled back and shot up the table
                StandIn.Drag(new Vector2(540, 960), new Vector2(540, 860));
                app.RunUntil(() => Singleton<BilliardModel>.Instance.GetRound() == round + 1);
                Assert.Equal(me, other.Expect("SYNC_ROTATION_BROADCAST")["data"].Value<long>("userId"));
                Assert.True(other.Expect("DISS_BALL_BROADCAST")["data"].Value<double>("y") > 0);
                Assert.True(manager.SelfPlayerControl.transform.position.z > -6);
            }
            else
            {
                other.Send("SYNC_ROTATION", new { x = 0.6, y = -0.8 }, 6, roomId);
                app.RunUntil(() => theirs.CurDir == new Vector3(0.6f, 0, -0.8f));
                other.Send("DISS_BALL", new { round, vectorX = 0.0, vectorY = -0.5, power = 0.5 }, 6, roomId);
                app.RunUntil(() => theirs.transform.position.z < 6 && !manager.IsShoot);
                // the app's table after the shot, sent back as the shooter's: the turn passes
                var result = other.Expect("DISS_BALL_RESULT_BROADCAST")["data"];
                other.Send("DISS_BALL_RESULT", result, 6, roomId);
                app.RunUntil(() => Singleton<BilliardModel>.Instance.GetRound() == round + 1);
            }
            long next = other.Expect("ROUND_START")["data"].Value<long>("currentUserId");
            Assert.NotEqual(shooter, next);
            shooter = next;
        }

        LeaveToHall(app, Find<UI_CommonPlayingPanel>());
    }

    // G2: the app joins a waiting player through its friend room's online start; stones go where the board is tapped
    // (a tap out of turn is refused), the other's draw request is answered, a take-back agreed by the other takes the last
    // two stones back, and five in a row ends the game on both sides.
    [Fact]
    public void GobangStonesGoWhereTheBoardIsTappedAndFiveInARowEndsTheGame()
    {
        using var app = new TestApp();
        app.ToHall("gobang1");
        long me = BaseModel.Instance.userId;
        var (otherId, otherSession) = app.OtherPlayer();
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        other.Send("MATCH_ROOM_REQUEST", new { }, 2, 0);
        long roomId = other.Expect("ROOM_INFO")["data"].Value<long>("roomId");
        long current = 0;
        MsgMgr.AddListener(UIEventID.RoundStart, m => current = (long)m.Params[0]);
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme((int)GameId.Gobang));
        app.RunUntil(() => Page is UI_CommonReadyPanel && UIABConfig.GetABPathByName(UIABConfig.ABName.gobang).StartsWith(StandIn.DataFolder), 15);
        Assert.True(PointerInput.Click(((UI_CommonReadyPanel)Page).FriendBtn.gameObject));
        UI_GameCommonGroupPanel group = null;
        app.RunUntil(() => (group = Find<UI_GameCommonGroupPanel>()) != null && group.mData.RoomInfo != null);
        group.OnLineToggle.isOn = true;
        Assert.True(PointerInput.Click(group.StartBtn.gameObject));
        long first = other.Expect("GAME_START")["data"].Value<long>("firstUserId");
        UI_GobangPlayingElement board = null;
        app.RunUntil(() => (board = Find<UI_GobangPlayingElement>()) != null && current == first);

        // the room chat's mic and speaker toggles, on as the role sets them, turned off: the phone's voice channel hears both
        var calls = TestApp.PhoneCalls();
        var bar = Find<UI_CommonPlayingPanel>().transform.Find("bottomGroup");
        Assert.True(PointerInput.Click(bar.Find("MicToggle").gameObject) && PointerInput.Click(bar.Find("ReceiverToggle").gameObject));
        Assert.Equal(new[] { "enableLocalAudio(False)", "muteAllRemoteAudioStreams(False)" }, calls.Where(c => c.Contains("Audio")).Select(c => c.Substring(c.LastIndexOf('.') + 1)));

        // the other asks for a draw: the app refuses it on the dialog
        other.Send("GAME_DRAW_REQUEST", new { }, 2, roomId);
        UI_GameCommonDialog dialog = null;
        app.RunUntil(() => (dialog = Find<UI_GameCommonDialog>()) != null);
        Assert.True(PointerInput.Click(dialog.CancelButton.gameObject));
        Assert.Equal(0, other.Expect("GAME_DRAW_RESULT")["data"].Value<int>("status"));

        // screen point of board point (x, y): the board's 700 units centred on the 1080 x 1920 screen, 46.5 a line
        bool Tap(int x, int y) => PointerInput.Click(board.gameObject, new Vector2(219 + 46.5f * x, 639 + 46.5f * y));
        bool StoneAt(int x, int y) => Array.Exists(board.GetComponentsInChildren<UI_PieceImageElement>(),
            p => p.rectTransform().anchoredPosition == new Vector2(29 + 46.5f * x, 29 + 46.5f * y));
        var tip = GameObject.Find("UIRoot/MsgBox/Tooltip/Text").GetComponent<UnityEngine.UI.Text>();
        int mine = 0, theirs = 0;
        bool takenBack = false;
        while (mine < 5)
        {
            if (current == otherId)
            {
                other.Send("GAME_GO_PIECE_REQUEST", new { point = new { x = 2 * theirs, y = 9 }, type = 1 }, 2, roomId);
                app.RunUntil(() => current == me && StoneAt(2 * theirs, 9));
                theirs++;
                continue;
            }
            if (mine == 1 && !takenBack)
            {
                // the app asks a take-back (3 seated, 2 left), the other agrees: the app's stone and the other's answer go,
                // the turn stays with the app and the server counts the app's take-backs down
                takenBack = true;
                Assert.True(PointerInput.Click(board.HqButton.gameObject));
                Assert.Equal("还有2次悔棋机会", tip.text);
                other.Expect("GAME_WITHDRAW");
                other.Send("GAME_WITHDRAW_REPLY_REQUEST", new { isAgree = 1 }, 2, roomId);
                other.Expect("GAME_WITHDRAW_STEP");
                mine--;
                theirs--;
                app.RunUntil(() => !StoneAt(7, 7) && !StoneAt(2 * theirs, 9) && current == me);
                other.Send("SYNC_USERS_REQUEST", new { }, 2, roomId);
                var users = other.Expect("SYNC_USERS")["data"]["users"];
                Assert.Equal(2, users.First(u => u.Value<long>("userId") == me).Value<int>("withdrawTimes"));
                continue;
            }
            // the first tap marks the point, the second places the stone there
            Assert.True(Tap(7 + mine, 7) && Tap(7 + mine, 7) && StoneAt(7 + mine, 7));
            var step = other.Expect("ROUND_STEP_RESULT")["data"];
            Assert.Equal((me, 7 + mine, 7), (step.Value<long>("userId"), step["point"].Value<int>("x"), step["point"].Value<int>("y")));
            if (mine++ == 0)
            {
                Tap(0, 0);
                Assert.Equal("当前是对方回合", tip.text);
            }
            app.RunUntil(() => current == otherId || mine == 5);
        }

        Assert.Equal(mine + theirs, board.GetComponentsInChildren<UI_PieceImageElement>().Length);   // one stone a move

        // the app's line of five: both sides get the end, the app's rank page shows
        app.RunUntil(() => Find<UI_CommonRankPanel>() != null, 15);
        Assert.Equal(2, other.Expect("GAME_RESULT")["data"].Value<int>("result"));
    }
}
