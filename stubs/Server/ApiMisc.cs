// Stand-in for the app's servers: tasks, gifts, actions, lottery, shares, stats, uploads, photo rooms (HTTP API).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        // plain config values
        private static readonly (long id, string key, string name, int times, int coin, int exp)[] DailyTasks =
        {
            (1, "share", "分享一次", 1, 10, 10), (2, "gift", "送出一次礼物", 1, 10, 10), (3, "action", "发送一个动作", 1, 5, 5), (4, "game", "玩一局游戏", 3, 20, 20),
        };

        private static readonly (long id, string name, int price)[] Gifts = { (1, "玫瑰", 1), (2, "蛋糕", 10), (3, "火箭", 100) };

        private static readonly (long id, string name, int type)[] Actions = { (1, "挥手", 1), (2, "跳舞", 1), (3, "拥抱", 2), (4, "击掌", 2) };

        // type: TakePhotoType (1 one person, 2 two, 3 a group room: the scene list opens it as a room, the hall has no tile of it);
        // room: the group scene a one-person scene leads to (its RoomButton); a room lasts RoomSeconds from its making
        public static readonly (long id, string name, int type, int people, long room)[] Scenes = { (1, "海边", 1, 1, 4), (2, "公园", 2, 4, 0), (3, "星空", 2, 6, 0), (4, "派对", 3, 4, 0) };

        public const int RoomSeconds = 24 * 3600;

        private static long SecondsLeft(PhotoRoom room) => Math.Max(0, (room.Created + RoomSeconds * 1000L - State.Now) / 1000);

        private JObject ActionInfo(long id, User me)
        {
            var a = Actions.FirstOrDefault(x => x.id == id);
            if (a.id == 0) throw new ApiError(12, "动作不存在");
            return new JObject
            {
                ["id"] = a.id, ["lastUpdateTime"] = 0, ["zipSize"] = 0, ["applyGender"] = 0, ["oppositeGender"] = 0,
                ["unlockLevel"] = 0, ["locked"] = false, ["showName"] = a.name, ["showText"] = a.name, ["actionType"] = a.type,
                // an action's asset is the file kept as action/<id>.zip (a placeholder from the start)
                ["resourceUrl"] = FileUrl($"action/{a.id}.zip"),
            };
        }

        /// <summary>A game started for this user (the daily game task); call under lock (State).</summary>
        public void TaskEventFromGame(User u) => TaskEvent(u, "game");

        private void TaskEvent(User me, string key)
        {
            var t = DailyTasks.FirstOrDefault(x => x.key == key);
            if (t.id == 0) return;
            me.TaskDone.TryGetValue(t.id, out var n);
            me.TaskDone[t.id] = n + 1;
            if (n + 1 == t.times)
            {
                me.Coins += t.coin;
                me.Experience += t.exp;
                Say($"user {me.Id} finished task '{t.name}' (+{t.coin} coins)");
                // the top bar NotificationCenter shows over the hall
                PushNotice(me, "SYS_NOTICE_TOP_BAR", "任务完成", $"完成{t.name} +{t.coin} 金币", "userCoinTaskFinished", "zenraro://activity/task/dailyTask");
            }
        }

        private JObject SceneInfo(long id)
        {
            var s = Scenes.FirstOrDefault(x => x.id == id);
            if (s.id == 0) throw new ApiError(12, "场景不存在");
            return new JObject
            {
                ["audioBytes"] = FileSize("scene/music.aac"), ["audioUrl"] = FileUrl("scene/music.aac"), ["bgImgBytes"] = 0, ["bgImgUrl"] = "", ["countDownSec"] = RoomSeconds, ["description"] = s.name,
                ["id"] = s.id, ["personNumLimit"] = s.people, ["shareDesc"] = s.name, ["type"] = s.type, ["updateTime"] = 0, ["zipBytes"] = FileSize($"scene/{id}.zip"),
                ["zipUrl"] = FileUrl($"scene/{id}.zip"), ["actionId"] = 0, ["actionType"] = s.type == 2 ? 2 : 1, ["applyGender"] = 0, ["associatedSceneId"] = s.room,
                ["shareImgUrl"] = "", ["androidCoverEtcFileUrl"] = "", ["iosCoverEtcFileUrl"] = "",
            };
        }

        private PhotoRoom Room(Req r)
        {
            if (!State.PhotoRooms.TryGetValue(r.Long("roomId"), out var room)) throw new ApiError(17, "房间不存在");
            return room;
        }

        private JObject UploadDetail(string key)
        {
            // the token names where to put the file: the Qiniu stand-in posts to it
            return new JObject { ["key"] = key, ["token"] = "stub-upload|" + HttpUrl + "upload", ["finalUrl"] = HttpUrl + "files/" + key };
        }

        private void RegisterMisc()
        {
            // ---------------------------------------------------------------- tasks
            Route("api/fetchCoinTaskData", r =>
            {
                var me = r.Me;
                return new JObject
                {
                    ["activityList"] = new JArray(),
                    ["dailyTaskList"] = new JArray(DailyTasks.Select(t =>
                    {
                        me.TaskDone.TryGetValue(t.id, out var n);
                        return new JObject
                        {
                            ["icon"] = "", ["completeConditionNum"] = t.times, ["completedNum"] = Math.Min(n, t.times), ["id"] = t.id, ["name"] = t.name,
                            ["rewardCoin"] = t.coin, ["rewardExperience"] = t.exp, ["showConditionNum"] = t.times > 1, ["status"] = n >= t.times ? 1 : 0,
                            ["taskSchema"] = t.key == "game" ? "zenraro://activity/home/gamelist" : "",
                        };
                    })),
                    ["dailyTaskRereshTime"] = "每日0点刷新",
                    ["growTaskList"] = new JArray(),
                    ["userLevelInfo"] = new JObject
                    {
                        ["currentExperience"] = me.Experience % 100, ["totalExperience"] = me.Experience, ["totalCoin"] = me.Coins,
                        ["currentLevel"] = me.Level, ["nextLevel"] = me.Level + 1, ["nextLevelExperience"] = 100,
                    },
                };
            });

            Route("api/recordTaskEvent", r =>
            {
                TaskEvent(r.Me, r.Str("taskKey"));
                return new JObject();
            });

            Route("api/fetchUserTask", r => new JObject
            {
                ["list"] = new JArray(DailyTasks.Select(t => new JObject
                {
                    ["taskId"] = t.id, ["taskName"] = t.name, ["scoreDesc"] = "+" + t.exp, ["coinDesc"] = "+" + t.coin, ["key"] = t.key,
                })),
            });

            Route("api/fetchCompletedUserTask", r =>
            {
                var me = r.Me;
                return new JObject
                {
                    ["list"] = new JArray(DailyTasks.Where(t => me.TaskDone.TryGetValue(t.id, out var n) && n >= t.times).Select(t => new JObject
                    {
                        ["taskId"] = t.id, ["taskName"] = t.name, ["scoreDesc"] = "+" + t.exp, ["coinDesc"] = "+" + t.coin, ["key"] = t.key,
                    })),
                };
            });

            Route("api/updateCompletedUserTask", r =>
            {
                var me = r.Me;
                int coin = 0, score = 0;
                foreach (var t in DailyTasks.Where(t => me.TaskDone.TryGetValue(t.id, out var n) && n >= t.times))
                {
                    coin += t.coin;
                    score += t.exp;
                }
                return new JObject { ["score"] = score, ["coin"] = coin };
            });

            // ---------------------------------------------------------------- gifts and actions
            Route("api/fetchInteractConfig", r => new JObject
            {
                ["updateV"] = "1",
                ["giftList"] = new JArray(Gifts.Select(g => new JObject
                {
                    ["id"] = g.id, ["lastUpdateTime"] = 0, ["coinPrice"] = g.price, ["iconUrl"] = Blank, ["name"] = g.name,
                    // a gift's asset is the file kept as gift/<id>.zip (a placeholder from the start)
                    ["sourceUrl"] = FileUrl($"gift/{g.id}.zip"),
                })),
                ["gameList"] = new JArray(Games.Select(g => new JObject
                {
                    ["id"] = g.id, ["name"] = g.name, ["path"] = GameScheme(g.id), ["gameType"] = 0, ["iconUrl"] = Blank,
                })),
            });

            Route("gift/sendGift", r =>
            {
                var me = r.Me;
                var g = Gifts.FirstOrDefault(x => x.id == r.Long("giftId"));
                if (g.id == 0) throw new ApiError(12, "礼物不存在");
                long count = Math.Max(1, r.Long("count", 1));
                long pay = g.price * count;
                if (me.Coins < pay) throw new ApiError(15, "金币不足");
                me.Coins -= pay;
                var to = r.Str("receiveImId");
                // from 1: a chat gift to a user; from 0: a gift in a game team chat
                ImCustom(me.ImId, to, r.Long("from") == 1 ? "p2p" : "team", r.Str("attachment"), r.Str("ext"), null);
                TaskEvent(me, "gift");
                return new JObject { ["payCoin"] = pay };
            });

            Route("api/fetchActionsByType", r =>
            {
                int type = (int)r.Long("actionType", 1);
                var me = r.User;
                var list = new JArray(Actions.Where(a => a.type == type).Select(a => ActionInfo(a.id, me)));
                var collected = new JArray(Actions.Where(a => a.type == type && me != null && me.CollectedActions.Contains(a.id)).Select(a => ActionInfo(a.id, me)));
                return new JObject
                {
                    ["updateV"] = "1-" + (me?.CollectedActions.Count ?? 0),
                    ["defaultCheckedTagId"] = 1,
                    ["tags"] = new JArray(
                        new JObject { ["id"] = -1, ["name"] = "收藏", ["hasLocked"] = false, ["actionList"] = collected },
                        new JObject { ["id"] = 1, ["name"] = type == 1 ? "单人" : "双人", ["hasLocked"] = false, ["actionList"] = list }),
                };
            });

            Route("api/sendAction", r =>
            {
                var me = r.Me;
                var teamId = r.Str("teamId");
                string to = teamId;
                if (to == "")
                {
                    var u = State.ById(r.Long("toUserId"));
                    if (u == null) throw new ApiError(7, "用户不存在");
                    to = u.ImId;
                }
                ImCustom(me.ImId, to, teamId == "" ? "p2p" : "team", r.Str("messageBody"), r.Str("ext"), r.Str("msgId"));
                TaskEvent(me, "action");
                return new JObject();
            });

            Route("api/collectAction", r =>
            {
                var me = r.Me;
                var info = ActionInfo(r.Long("actionId"), me);
                me.CollectedActions.Add(r.Long("actionId"));
                if (r.Str("showText") != "") info["showText"] = r.Str("showText");
                return info;
            });

            Route("api/fetchActionInfoById", r => ActionInfo(r.Long("actionId"), r.User));

            // ---------------------------------------------------------------- lottery
            Route("api/lottery", r =>
            {
                var me = r.Me;
                if (State.Now < me.NextLotteryTime) throw new ApiError(16, "今天已经领过了");
                int prize = 10 + (int)(State.Now % 41);
                me.Coins += prize;
                me.NextLotteryTime = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();
                return new JObject
                {
                    ["title"] = "恭喜获得", ["desc"] = prize + "金币", ["nextCollarTime"] = (me.NextLotteryTime - State.Now) / 1000, ["prizeCount"] = prize,
                    ["prizeId"] = "coin", ["prizeType"] = 1,
                };
            });

            // ---------------------------------------------------------------- shares
            Route("api/recordShareInfo", r =>
            {
                var me = r.Me;
                var token = "s" + State.Now.ToString("x") + me.Id;
                var data = r.Json("data") as JObject ?? new JObject();
                var rec = new JObject { ["source"] = r.Str("source"), ["shareUserId"] = me.Id, ["toChannel"] = r.Long("toChannel"), ["data"] = data };
                State.Shares[token] = rec;
                TaskEvent(me, "share");
                var url = HttpUrl + "share/" + token;
                return new JObject
                {
                    ["desc"] = data.Value<string>("shareContent") ?? "", ["icon"] = me.HeadUrl, ["qrCodeData"] = url,
                    ["title"] = me.NickName, ["url"] = url, ["token"] = token,
                };
            });

            Route("api/fetchShareInfo", r =>
            {
                if (!State.Shares.TryGetValue(r.Str("token"), out var rec)) throw new ApiError(18, "分享已失效");
                var d = (JObject)rec["data"];
                long uid = rec.Value<long>("shareUserId");
                var card = rec.Value<string>("card");
                if (card != null)
                {
                    // an operator's card (Operator.cs): no jump, the app shows the planet sign, whose button opens the
                    // two-person photo scene with that user (a link kind UI_PlanetSignElement follows without a room)
                    var u = State.ById(uid);
                    return new JObject
                    {
                        ["schema"] = "", ["shareUserId"] = uid, ["planetSign"] = new JObject
                        {
                            ["headUrl"] = u.HeadUrl, ["imgUrl"] = Blank, ["nickName"] = u.NickName, ["showText"] = card, ["buttonTitle"] = "去看看",
                            ["schema"] = $"zenraro://activity/avatar/takePhotoScene?sceneId=2&userId=-1&photoTogetherUserId={uid}&type=2&shareUserId={uid}", ["shareUserId"] = uid,
                        },
                    };
                }
                string schema;
                if (d.Value<long?>("gId") is long g && g > 0)
                    schema = $"zenraro://activity/game?gId={g}&roomId={d.Value<long?>("roomId") ?? 0}&groupId={d.Value<long?>("groupId") ?? 0}&gameType={d.Value<long?>("gameType") ?? 0}&shareUserId={uid}";
                else if (d.Value<long?>("houseId") is long h && h > 0)
                    schema = $"zenraro://activity/avatar/takePhotoRoom?sceneId={d.Value<long?>("sceneId") ?? 0}&roomId={h}&userId={uid}&iconUrl={Blank}&shareUserId={uid}";
                else schema = $"zenraro://activity/avatar/info?id={uid}&shareUserId={uid}";
                return new JObject { ["schema"] = schema, ["shareUserId"] = uid, ["planetSign"] = null };
            });

            // ---------------------------------------------------------------- stats, checks
            Route("api/commonStats", r =>
            {
                State.Stats.Add(r.Body);
                return new JObject();
            });

            Route("api/batchCommonStats", r =>
            {
                State.Stats.Add(r.Body);
                return new JObject();
            });

            Route("api/fetchCheckToken", r => new JObject { ["token"] = "check-" + State.Now });

            Route("api/textCheck", r => new JObject());

            // ---------------------------------------------------------------- upload tokens
            Route("api/getUploadInfo", r =>
            {
                var me = r.Me;
                var suffixes = r.Str("suffixes", "png").Split(',', StringSplitOptions.RemoveEmptyEntries);
                if (suffixes.Length == 0) suffixes = new[] { "png" };
                var list = new JArray(suffixes.Select((s, i) => UploadDetail($"u{me.Id}/{State.Now}-{i}.{s.Trim().TrimStart('.')}")));
                return new JObject { ["mimeType"] = r.Str("mimeType"), ["uploadInfoList"] = list };
            });

            Route("api/getFrameLogUploadInfo", r => UploadDetail($"framelog/{r.Long("gid")}-{r.Long("roomId")}-{r.Long("userId")}-{State.Now}.log"));

            // ---------------------------------------------------------------- photo scenes and rooms
            Route("takePhotoScene/fetchTakePhotoLabelList", r => new JObject
            {
                ["list"] = new JArray(new JObject { ["id"] = 1, ["name"] = "单人" }, new JObject { ["id"] = 2, ["name"] = "合照" }),
            });

            Route("takePhotoScene/fetchTakePhotoSceneList", r =>
            {
                long label = r.Long("labelId");
                return new JObject
                {
                    ["list"] = new JArray(Scenes.Where(s => label == 0 || s.type == label).Select(s => new JObject
                    {
                        ["coverUrl"] = Blank, ["bgImgUrl"] = Blank, ["id"] = s.id, ["type"] = s.type, ["iconUrl"] = Blank, ["roomId"] = 0,
                    })),
                    ["nextPageRecord"] = "",
                };
            });

            Route("takePhotoScene/fetchMyRoomList", r =>
            {
                var me = r.Me;
                return new JObject
                {
                    ["list"] = new JArray(State.PhotoRooms.Values.Where(x => x.Owner == me.Id).Select(x => new JObject
                    {
                        ["countDownSec"] = SecondsLeft(x), ["coverUrl"] = Blank, ["peopleCount"] = x.Members.Count, ["roomId"] = x.RoomId,
                    })),
                    ["nextPageRecord"] = "",
                };
            });

            Route("takePhotoScene/fetchTakePhotoSceneInfo", r => SceneInfo(r.Long("id")));

            Route("takePhotoScene/fetchRoomInfo", r =>
            {
                var room = Room(r);
                var info = SceneInfo(room.SceneId);
                info["description"] = room.Description;
                info["countDownSec"] = SecondsLeft(room);
                return info;
            });

            Route("takePhotoScene/fetchRoomUserList", r => new JObject
            {
                ["list"] = new JArray(Room(r).Members.Select(State.ById).Where(u => u != null).Select(u => u.Figure.DeepClone())),
            });

            Route("takePhotoScene/createRoom", r =>
            {
                var me = r.Me;
                SceneInfo(r.Long("sceneId"));
                var room = new PhotoRoom { RoomId = ++State.LastRoomIds, SceneId = r.Long("sceneId"), Owner = me.Id, Created = State.Now };
                room.Members.Add(me.Id);
                State.PhotoRooms[room.RoomId] = room;
                return new JObject { ["roomId"] = room.RoomId };
            });

            Route("takePhotoScene/joinRoom", r =>
            {
                var me = r.Me;
                var room = Room(r);
                var limit = Scenes.First(s => s.id == room.SceneId).people;
                if (!room.Members.Contains(me.Id))
                {
                    if (room.Members.Count >= limit) throw new ApiError(19, "房间已满");
                    if (SecondsLeft(room) == 0) throw new ApiError(17, "房间已过期");
                    room.Members.Add(me.Id);
                    // the owner's room page reloads its members on an important notice
                    var owner = State.ById(room.Owner);
                    if (owner != null) PushNotice(owner, "IMPORTANT_NOTICE", "群拍", me.NickName + " 加入了你的群拍", "", $"zenraro://activity/avatar/takePhotoRoom?sceneId={room.SceneId}&roomId={room.RoomId}&userId={owner.Id}&iconUrl={Blank}", me);
                }
                return new JObject();
            });

            Route("takePhotoScene/joinVideo", r =>
            {
                r.Me.ToString();
                SceneInfo(r.Long("sceneId"));
                return new JObject();
            });

            Route("takePhotoScene/modifyRoomDescription", r =>
            {
                var room = Room(r);
                if (room.Owner != r.Me.Id) throw new ApiError(20, "只有房主可以修改");
                room.Description = r.Str("description");
                return new JObject();
            });

            Route("takePhotoScene/setRoomToShow", r =>
            {
                var room = Room(r);
                if (room.Owner != r.Me.Id) throw new ApiError(20, "只有房主可以修改");
                room.Show = true;
                return new JObject();
            });
        }
    }
}
