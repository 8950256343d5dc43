// Stand-in for the app's servers: hall (banners, categories, game list), game side HTTP calls.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        // the mini games the client has code for: id, name, min/max players
        public static readonly (int id, string name, int min, int max)[] Games =
        {
            (1, "斗兽棋", 2, 2), (2, "五子棋", 2, 2), (3, "扫雷", 2, 4), (6, "台球", 2, 2), (8, "追逐跑", 2, 5), (9, "雪球大战", 2, 6),
        };

        public static string GameScheme(int gId) => "zenraro://activity/game?gId=" + gId + "&roomId=0&groupId=0&gameType=0";

        private JObject GameData(int gId)
        {
            var g = Games.FirstOrDefault(x => x.id == gId);
            if (g.id == 0) throw new ApiError(12, "游戏不存在");
            // the packs DownLoadDataExtend.GetDownLoadData reads: placeholder zips (Placeholders.cs); sizes let the client skip a HEAD request
            JObject Res(string prefix) => new JObject
            {
                ["baseResourceUrl"] = FileUrl($"game/{gId}/{prefix}base.zip"), ["dataResourceUrl"] = "", ["mapUrl"] = FileUrl($"game/{gId}/{prefix}map.zip"),
                ["uiResourceUrl"] = FileUrl($"game/{gId}/ui.zip"), ["commonUIResourceUrl"] = FileUrl("game/commonui.zip"),
                ["baseResourceUrlSize"] = FileSize($"game/{gId}/{prefix}base.zip"), ["dataResourceUrlSize"] = 0, ["mapUrlSize"] = FileSize($"game/{gId}/{prefix}map.zip"),
                ["uiResourceUrlSize"] = FileSize($"game/{gId}/ui.zip"), ["commonUIResourceUrlSize"] = FileSize("game/commonui.zip"),
            };
            int online = State.GameRooms.Values.Where(r => r.GameId == gId).Sum(r => r.Players);
            return new JObject
            {
                ["gId"] = g.id,
                ["coverUrl"] = Blank,
                ["baseResourceUrl"] = "",
                ["dataResourceUrl"] = "",
                ["mapUrl"] = "",
                ["gamePrepareResource"] = Res("ready"),
                ["gameResource"] = Res(""),
                ["gameSegment"] = Segment(),
                ["gameType"] = 0,
                ["onlineCount"] = online,
                ["resourceUrl"] = "",
                ["schemaUrl"] = GameScheme(g.id),
                ["walkAspectUrl"] = "",
                ["ruleDesc"] = g.name,
                ["preDesc"] = g.name,
                ["max"] = g.max,
                ["min"] = g.min,
            };
        }

        internal static JObject Segment()
        {
            return new JObject
            {
                ["level"] = 1, ["levelImgaeUrl"] = "", ["levelImageUrl"] = "", ["maxStarCount"] = 3, ["segment"] = 1,
                ["segmentName"] = "青铜", ["starCount"] = 0, ["starImageUrl"] = new JArray(), ["subLevel"] = 1,
            };
        }

        private void RegisterHall()
        {
            Route("api/getHomeBannerList", r => new JObject
            {
                ["list"] = new JArray(Games.Take(3).Select(g => new JObject
                {
                    ["coverUrl"] = Blank, ["id"] = g.id, ["name"] = g.name, ["schema"] = GameScheme(g.id),
                })),
            });

            Route("api/getHomeCategoryList", r => new JObject
            {
                ["focusList"] = new JArray(new JObject { ["iconUrl"] = Blank, ["id"] = 1, ["name"] = "每日任务", ["redirectUrl"] = "zenraro://activity/task/dailyTask" }),
                ["list"] = new JArray(
                    new JObject
                    {
                        ["categoryId"] = 1, ["iconUrl"] = Blank, ["name"] = "小游戏", ["schema"] = "zenraro://activity/home/gamelist",
                        ["itemList"] = new JArray(Games.Select(g => new JObject
                        {
                            ["videoUrl"] = FileUrl($"video/{g.id}.mp4"), ["coverUrl"] = Blank, ["id"] = g.id, ["name"] = g.name, ["schema"] = GameScheme(g.id),
                        })),
                    },
                    new JObject
                    {
                        ["categoryId"] = 2, ["iconUrl"] = Blank, ["name"] = "拍照", ["schema"] = "zenraro://activity/avatar/takeSceneList",
                        ["itemList"] = new JArray(Scenes.Where(s => s.type != 3).Select(s => new JObject
                        {
                            ["videoUrl"] = FileUrl($"video/scene{s.id}.mp4"), ["coverUrl"] = Blank, ["id"] = s.id, ["name"] = s.name,
                            ["schema"] = $"zenraro://activity/avatar/takePhotoScene?sceneId={s.id}&userId={r.User?.Id ?? -1}&type={s.type}",
                        })),
                    }),
                ["nextCollarTime"] = Math.Max(0, ((r.User?.NextLotteryTime ?? 0) - State.Now) / 1000),   // seconds to the next draw
            });

            Route("gameCommon/fetchGameList", r => new JObject { ["list"] = new JArray(Games.Select(g => GameData(g.id))) });

            Route("gameCommon/getGameInfoById", r => new JObject { ["infoData"] = GameData((int)r.Long("gameId")) });

            Route("gameCommon/getGameConfig", r => new JObject
            {
                ["gamingMS"] = 120000, ["frameMS"] = 55, ["max"] = 5, ["min"] = 2, ["mapId"] = 1, ["preMapId"] = 1,
                ["index"] = (int)(r.Long("roomId") % 100000), ["frameLog"] = false, ["initGoldNums"] = 25,
                // the client picks spawn slots and coins by index modulo these lists: they must not be empty
                ["goldNums"] = new JArray(1, 2, 5), ["goldPositions"] = new JArray(Enumerable.Range(0, 25).Select(i => new JArray(i % 5 * 3f, 0f, i / 5 * 3f))),
                ["playerPositions"] = new JArray(Enumerable.Range(0, 5).Select(i => new JArray(i * 2f, 0f, 0f))),
                ["playerRotations"] = new JArray(Enumerable.Range(0, 5).Select(i => new JArray(0f, 0f, 0f))),
                // the running game's tables (Placeholders.cs), which UI_LoadingMapPanel downloads
                ["preMapConfigJsonUrl"] = FileUrl("game/8/readyconfig.zip"), ["preMapConfigJsonUrlSize"] = FileSize("game/8/readyconfig.zip"),
                ["mapConfigJsonUrl"] = FileUrl("game/8/config.zip"), ["mapConfigJsonUrlSize"] = FileSize("game/8/config.zip"),
                ["animationConfigUrl"] = FileUrl("game/8/animconfig.zip"), ["animationConfigSize"] = FileSize("game/8/animconfig.zip"),
            });

            Route("gameCommon/getEmojiList", r => new JObject
            {
                ["version"] = 1,
                // a client that has version 1 gets an empty list: it keeps what it has
                ["list"] = r.Long("version") == 1 ? new JArray() : new JArray(new[] { "微笑", "大笑", "哭", "生气", "点赞" }.Select((n, i) => new JObject { ["id"] = i + 1, ["url"] = Blank, ["name"] = n })),
            });

            Route("gameCommon/fetchUserSegment", r => new JObject { ["gameSegment"] = Segment() });

            Route("gameCommon/fetchMedalList", r => new JObject
            {
                ["list"] = new JArray(Games.Select(g => new JObject
                {
                    ["gameSegment"] = Segment(), ["imgUrl"] = Blank, ["obtain"] = false, ["medalId"] = g.id, ["medalName"] = g.name,
                })),
                ["obtainCount"] = 0,
                ["sumCount"] = Games.Length,
            });

            Route("gameCommon/joinLastRoom", r =>
            {
                var me = r.Me;
                if (!State.LastRoom.TryGetValue(me.Id, out var room) || room.Closed) throw new ApiError(1, "没有可返回的房间");
                return new JObject
                {
                    ["shareUserId"] = 0, ["id"] = room.RoomId, ["roomId"] = room.RoomId, ["groupId"] = room.GroupId,
                    ["gId"] = room.GameId, ["roomType"] = room.RoomType, ["shareToken"] = "",
                };
            });

            Route("gameCommon/fetchGroupRoomStatus", r =>
            {
                var list = new JArray();
                foreach (var item in (r.Json("list") as JArray ?? new JArray()).OfType<JObject>())
                {
                    var o = (JObject)item.DeepClone();
                    long id = o.Value<long?>("groupId") is long g && g > 0 ? g : o.Value<long?>("roomId") ?? 0;
                    // as the chat card reads it: 0 open, 1 full, 2 started, any other (-1) closed
                    int status = -1;
                    if (State.GameRooms.TryGetValue(id, out var room) && !room.Closed)
                        status = room.Playing ? 2 : room.Players >= room.Max ? 1 : 0;
                    o["status"] = status;
                    list.Add(o);
                }
                return new JObject { ["list"] = list };
            });

            Route("minesweeping/matchRoom", r =>
            {
                // the minesweeper rooms live on the TCP game server; this hands out a room id to join there
                var id = ++State.LastRoomIds;
                return new JObject { ["roomId"] = id };
            });
        }
    }
}
