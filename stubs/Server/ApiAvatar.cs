// Stand-in for the app's servers: avatar figures, face photos, materials, home page (HTTP API).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        // the material catalogue: groups priced so that buying moves coins, each of items (id, key of a part the body
        // wears: AvatarHelper.BelongPart Body), a part package each (Placeholders.cs)
        private static readonly (long id, string name, int coin, (long id, string key)[] items)[] MaterialGroups =
        {
            (101, "休闲套装", 300, new[] { (10101L, "coat"), (10102L, "bottoms"), (10103L, "shoes") }),
            (102, "星空礼服", 5000, new[] { (10201L, "dress"), (10202L, "shoes") }),
        };

        // an item as a group's materialIds list it and a figure's materialList carries it
        private JObject MaterialItem(long id)
        {
            var url = FileUrl($"material/{id}.zip");
            return new JObject
            {
                ["id"] = id, ["key"] = MaterialGroups.SelectMany(g => g.items).First(i => i.id == id).key, ["categoryId"] = 0, ["sourceUrl"] = url,
                ["androidZipUrl"] = url, ["iosZipUrl"] = url, ["fileSize"] = FileSize($"material/{id}.zip"), ["lastUpdateTime"] = 1,
            };
        }

        // the face editor's categories: face parts (makeupFlag 0) and makeup (1); cateType 1 is a grid of two items
        // (ids id*100+1, +2), each a texture file (Placeholders.cs) of a part the head wears (AvatarHelper.BelongPart:
        // Head, GeneratePart), 2 a slider moving the bone of its key
        private static readonly (int id, string name, string key, int cateType, int makeupFlag)[] HeadCategories =
        {
            (1, "眉毛", "eyeBrow", 1, 0), (2, "瞳孔", "pupil", 1, 0), (3, "睫毛", "eyelash", 1, 0), (4, "脸宽", "faceWidth", 2, 0),
            (5, "腮红", "blusher", 1, 1), (6, "唇彩", "lipstick", 1, 1),
        };

        // a grid item as listHeadMaterial lists it and a figure's makeup carries it
        private JObject HeadItem(long id)
        {
            var c = HeadCategories.First(x => x.id == id / 100);
            return new JObject
            {
                ["id"] = id, ["categoryId"] = c.id, ["key"] = c.key, ["name"] = "款式" + id % 100, ["coverUrl"] = Blank,
                ["textureUrl"] = FileUrl($"head/{id}.png"), ["lastUpdateTime"] = 1,
            };
        }

        private string StoreImage(Req r, string fileField, string base64Field, string name)
        {
            byte[] data = null;
            if (r.Files.TryGetValue(fileField, out var f)) data = f;
            else if (base64Field != null && r.Str(base64Field) != "")
            {
                try { data = Convert.FromBase64String(r.Str(base64Field)); } catch (FormatException) { }
            }
            if (data == null) return "";
            var key = "u" + (r.User?.Id ?? 0) + "/" + name + "-" + State.Now + ".png";
            return StoreFile(key, "image/png", data);
        }

        private static JArray IdList(JToken t)
        {
            return t as JArray ?? new JArray();
        }

        private void RegisterAvatar()
        {
            Route("api/pinchFigure", r =>
            {
                var me = r.Me;
                var fig = (JObject)me.Figure.DeepClone();
                if (r.Body["gender"] != null) { me.Gender = (int)r.Long("gender", me.Gender); fig["gender"] = me.Gender; }
                fig["userId"] = me.Id;
                fig["groupId"] = r.Long("groupId");
                fig["headFigureNum"] = r.Long("headFigureNum");
                fig["materialSetting"] = r.Str("materialSetting");
                fig["skeletonParams"] = r.Str("skeletonParams");
                fig["extraParams"] = r.Str("extraParams", "{}");
                // the makeup the catalogue knows (listHeadMaterial's items) is kept, other material ids are not
                fig["makeup"] = new JArray(IdList(r.Json("makeup")).Select(t => (long)t).Where(id => State.Files.ContainsKey($"head/{id}.png")).Select(HeadItem));
                // the outfit: the saved group's items and the other items the catalogue knows that are sent (worn before)
                var items = MaterialGroups.FirstOrDefault(g => g.id == r.Long("groupId")).items ?? new (long, string)[0];
                fig["materialList"] = new JArray(items.Select(i => i.id).Concat(IdList(r.Json("materialIdList")).Select(t => (long)t))
                    .Where(id => State.Files.ContainsKey($"material/{id}.zip")).Distinct().Select(MaterialItem));
                fig["groupMaterialIdList"] = new JArray(items.Select(i => i.id));
                // a figure rebuilt from a photo (pinchFlag 1) keeps the face made from that photo
                if (r.Long("pinchFlag") == 1 && lastFacePhoto.TryGetValue(me.Id, out var photo)) fig["textureUrl"] = photo.url;
                var full = StoreImage(r, "fullBodyImgBytes", "fullBodyImg", "full");
                var half = StoreImage(r, "halfBodyImgBytes", "halfBodyImg", "half");
                if (full != "") fig["fullBodyImg"] = full;
                if (half != "") { fig["halfBodyImg"] = half; fig["headBodyImg"] = half; }
                fig["lastUpdateTime"] = State.Now;
                me.Figure = fig;
                me.FigureUpdateV = fig.Value<long>("lastUpdateTime");   // the client sends the figure's lastUpdateTime as updateV
                me.HasFigure = true;
                me.NewUser = false;
                Say($"user {me.Id} saved a figure");
                return fig.DeepClone();
            });

            Route("api/fetchUserFigureV2", r =>
            {
                var uid = r.Long("userId");
                var u = uid == 0 ? r.Me : State.ById(uid);
                if (u == null) throw new ApiError(7, "用户不存在");
                if (r.Long("updateV") == u.FigureUpdateV && u.FigureUpdateV != 0) return new JObject { ["updateV"] = u.FigureUpdateV };
                return new JObject { ["figure"] = u.Figure.DeepClone(), ["updateV"] = u.FigureUpdateV };
            });

            Route("api/uploadFacePhotoV3", r =>
            {
                var me = r.Me;
                var url = StoreImage(r, "photoFileBytes", "photoFile", "face");
                if (url == "") throw new ApiError(13, "没有收到照片");
                me.Figure["textureUrl"] = "";
                var photo = (timestamp: State.Now, url, gender: (int)r.Long("gender", me.Gender));
                lastFacePhoto[me.Id] = photo;
                return new JObject { ["timestamp"] = photo.timestamp };
            });

            Route("api/fetchUploadFacePhotoResult", r =>
            {
                var me = r.Me;
                // the figure made from the photo of that timestamp: the user's figure in the photo's gender, the photo its face texture
                if (!lastFacePhoto.TryGetValue(me.Id, out var photo) || photo.timestamp != r.Long("timestamp"))
                    return new JObject { ["list"] = new JArray(), ["beautifyImgUrl"] = "" };
                var fig = (JObject)me.Figure.DeepClone();
                fig["gender"] = photo.gender;
                fig["textureUrl"] = photo.url;
                fig["coverUrl"] = photo.url;
                return new JObject { ["list"] = new JArray(fig), ["beautifyImgUrl"] = photo.url };
            });

            // the face editor's lists; the recommended figure wears the first blusher
            Route("api/listRecommendHeadFigure", r => new JObject
            {
                ["list"] = new JArray(new JObject { ["id"] = 1, ["coverUrl"] = Blank, ["gender"] = r.User?.Gender ?? 1, ["makeup"] = new JArray(HeadItem(501)) }),
            });

            Route("api/listHeadCategorysV2", r => new JObject
            {
                ["showRecommend"] = 1,
                ["list"] = new JArray(HeadCategories.Select(c => new JObject
                {
                    ["id"] = c.id, ["name"] = c.name, ["key"] = c.key, ["cateType"] = c.cateType, ["makeupFlag"] = c.makeupFlag, ["weight"] = c.id,
                    ["selectedIconUrl"] = Blank, ["unselectedIconUrl"] = Blank, ["colorList"] = new JArray(),
                })),
            });

            Route("api/listHeadMaterial", r =>
            {
                var c = HeadCategories.FirstOrDefault(x => x.id == r.Long("categoryId"));
                return new JObject
                {
                    ["list"] = new JArray(c.cateType != 1 ? new JObject[0] : new[] { HeadItem(c.id * 100 + 1), HeadItem(c.id * 100 + 2) }),
                    ["slideList"] = new JArray(c.cateType != 2 ? new JObject[0] : new[] { new JObject
                    {
                        ["id"] = c.id * 100 + 1, ["categoryId"] = c.id, ["name"] = c.name, ["key"] = c.key, ["minValue"] = -0.01, ["maxValue"] = 0.01, ["icon"] = Blank,
                    } }),
                };
            });

            Route("api/listMaterialGroup", r => new JObject
            {
                ["hasLocked"] = false,
                ["list"] = new JArray(MaterialGroups.Select(g => new JObject
                {
                    ["id"] = g.id, ["name"] = g.name, ["coin"] = g.coin, ["buyed"] = r.User != null && r.User.BoughtGroups.Contains(g.id),
                    ["categoryId"] = 0, ["coverUrl"] = "", ["locked"] = false, ["materialIds"] = new JArray(g.items.Select(i => MaterialItem(i.id))), ["unlockLevel"] = 0, ["list"] = new JArray(),
                })),
            });

            Route("api/getMaterialByIds", r => new JObject { ["list"] = new JArray() });

            Route("api/purchaseMaterialGroup", r =>
            {
                var me = r.Me;
                var gid = r.Long("groupId");
                var g = MaterialGroups.FirstOrDefault(x => x.id == gid);
                if (g.id == 0) throw new ApiError(12, "商品不存在");
                if (me.BoughtGroups.Contains(gid)) throw new ApiError(14, "已购买");
                if (me.Coins < g.coin) throw new ApiError(15, "金币不足");
                me.Coins -= g.coin;
                me.BoughtGroups.Add(gid);
                // the client takes bizStatus 1 as a good purchase
                throw new ApiError(1, "购买成功");
            });

            Route("api/fetchUserHomePage", r =>
            {
                var viewer = r.User;
                var uid = r.Long("userId");
                var u = uid == 0 ? r.Me : State.ById(uid);
                if (u == null) throw new ApiError(7, "用户不存在");
                return new JObject
                {
                    ["desc"] = u.Desc,
                    ["imId"] = u.ImId,
                    ["blacklisted"] = viewer != null && viewer.Blacklist.ContainsKey(u.Id),
                    ["coinNum"] = u.Coins,
                    ["coinNumView"] = u.Coins.ToString(),
                    ["figure"] = u.Figure.DeepClone(),
                    ["headUrl"] = u.HeadUrl,
                    ["level"] = LevelModel(u),
                    ["medals"] = new JArray(),
                    ["friends"] = UserList(u.Friends.Select(State.ById).Where(x => x != null), viewer),
                    ["nickName"] = u.NickName,
                    ["showNewUserGuide"] = false,
                    ["planetNo"] = u.PlanetNo,
                };
            });

            Route("api/generatePersonalImage", r =>
            {
                var me = r.Me;
                // the card picture is the figure's full-body image
                var url = me.Figure.Value<string>("fullBodyImg") ?? "";
                string b64 = "";
                var key = url.Contains("/files/") ? url.Substring(url.IndexOf("/files/") + 7) : null;
                if (key != null && State.Files.TryGetValue(key, out var f)) b64 = Convert.ToBase64String(f.Data);
                return new JObject { ["personalImage"] = b64, ["showText"] = me.NickName };
            });
        }

        private readonly System.Collections.Generic.Dictionary<int, (long timestamp, string url, int gender)> lastFacePhoto = new System.Collections.Generic.Dictionary<int, (long, string, int)>();
    }
}
