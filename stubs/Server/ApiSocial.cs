// Stand-in for the app's servers: friends, requests, search, blacklist, reports (HTTP API).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        private User Other(Req r, string key)
        {
            var u = State.ById(r.Long(key));
            if (u == null) throw new ApiError(7, "用户不存在");
            return u;
        }

        private JArray UserList(System.Collections.Generic.IEnumerable<User> users, User viewer)
        {
            return new JArray(users.Select(u => UserVO(u, viewer)));
        }

        private void RegisterSocial()
        {
            Route("api/fetchFriendUsers", r =>
            {
                var me = r.Me;
                var friends = UserList(me.Friends.Select(State.ById).Where(u => u != null), me);
                // the version changes whenever anything in the list changes
                var v = friends.ToString(Formatting.None).GetHashCode().ToString("x8");
                return new JObject { ["updateV"] = v, ["friends"] = friends };
            });
            routes["api/fetchFirendUsers"] = routes["api/fetchFriendUsers"];

            Route("api/friendOperate", r =>
            {
                var me = r.Me;
                var other = Other(r, "optedUserId");
                if (other == me) throw new ApiError(8, "不能对自己操作");
                switch ((int)r.Long("type"))
                {
                    case 2: // apply
                        if (me.Friends.Contains(other.Id)) throw new ApiError(20001, "已经是好友");   // UI_AddFriendPanel reads 20001
                        if (other.Blacklist.ContainsKey(me.Id)) throw new ApiError(11, "对方已将你拉黑");
                        if (other.AppliedTo.Remove(me.Id))
                        {
                            // both asked: they are friends at once
                            me.Friends.Add(other.Id);
                            other.Friends.Add(me.Id);
                            PushSystem(me, other, "AUTO_ADD_FRIEND", new JObject { ["userId"] = me.Id });
                            PushSystem(other, me, "AUTO_ADD_FRIEND", new JObject { ["userId"] = other.Id });
                            break;
                        }
                        me.AppliedTo.Add(other.Id);
                        var content = r.Json("msgContent") as JObject ?? new JObject();
                        content["uid"] = me.Id;
                        content["imId"] = me.ImId;
                        if (content["nickName"] == null) content["nickName"] = me.NickName;
                        if (content["headUrl"] == null) content["headUrl"] = me.HeadUrl;
                        if (content["validMessage"] == null) content["validMessage"] = r.Str("validMessage");
                        content["Timetag"] = State.Now;
                        PushSystem(me, other, "FRIEND_APPLY", new JObject { ["msgContent"] = content.ToString(Formatting.None) });
                        break;
                    case 3: // agree
                        if (!other.AppliedTo.Contains(me.Id) && !me.Friends.Contains(other.Id)) throw new ApiError(6, "好友申请已失效");
                        other.AppliedTo.Remove(me.Id);
                        me.AppliedTo.Remove(other.Id);
                        me.Friends.Add(other.Id);
                        other.Friends.Add(me.Id);
                        PushSystem(me, other, "FRIEND_AGREE", new JObject());
                        break;
                    case 5: // delete
                        me.Friends.Remove(other.Id);
                        other.Friends.Remove(me.Id);
                        PushSystem(me, other, "FRIEND_DELETE", new JObject());
                        break;
                    default:
                        break;
                }
                return new JObject();
            });
            routes["aip/friendOperate"] = routes["api/friendOperate"];

            Route("api/searchUsers", r =>
            {
                var me = r.Me;
                var k = r.Str("keyword").Trim();
                var found = k == "" ? Enumerable.Empty<User>() : State.Users.Where(u => u != me &&
                    (u.NickName.Contains(k, StringComparison.OrdinalIgnoreCase) || u.PlanetNo.ToString() == k
                     || u.Id.ToString() == k || u.Mobile == k || u.ImId == k));
                return new JObject { ["searchUsers"] = UserList(found.Take(50), me) };
            });

            Route("api/recommendUsers", r =>
            {
                var me = r.Me;
                return new JObject { ["historyRecommUsers"] = new JArray(), ["newRecommUsers"] = UserList(Strangers(me), me) };
            });

            Route("api/interestedUsers", r =>
            {
                var me = r.Me;
                return new JObject { ["interestUsers"] = UserList(Strangers(me), me) };
            });

            Route("api/upPhoneBooks", r =>
            {
                var me = r.Me;
                me.PhoneBook.Clear();
                if (r.Json("books") is JArray books)
                {
                    foreach (var b in books.OfType<JObject>()) me.PhoneBook.Add(b);
                }
                return new JObject();
            });

            Route("api/phoneBookUsers", r =>
            {
                var me = r.Me;
                var list = new JArray();
                foreach (var b in me.PhoneBook)
                {
                    var nums = (b["phoneNumberList"] as JArray)?.Select(x => x.ToString()).ToList() ?? new System.Collections.Generic.List<string>();
                    foreach (var num in nums)
                    {
                        var u = State.Users.FirstOrDefault(x => x.Mobile == num && x != me);
                        // a contact with no account: 1 once invited (the client sends the number without its spaces)
                        var vo = u != null ? UserVO(u, me) : new JObject { ["id"] = 0, ["imId"] = "", ["nickName"] = "", ["inviteStatus"] = me.Invited.Contains(num.Replace(" ", "")) ? 1 : 0, ["friendStatus"] = 0, ["applyStatus"] = 0 };
                        vo["phoneName"] = b.Value<string>("phoneName") ?? "";
                        vo["phoneNumber"] = num;
                        list.Add(vo);
                    }
                }
                return new JObject { ["bookUsers"] = list, ["rewardInfo"] = new JObject { ["coin"] = 0, ["score"] = 0 } };
            });

            Route("api/inviteNewUser", r =>
            {
                r.Me.Invited.Add(r.Str("phoneNumber"));
                Say($"invite sent to {r.Str("phoneNumber")}");
                return new JObject();
            });

            Route("api/accusedUser", r =>
            {
                var me = r.Me;
                var report = new JObject
                {
                    ["from"] = me.Id,
                    ["reportedUserId"] = r.Long("reportedUserId"),
                    ["reasonId"] = r.Long("reasonId"),
                    ["content"] = r.Str("content"),
                    ["imageList"] = r.Json("imageList"),
                    ["time"] = State.Now,
                };
                State.Reports.Add(report);
                Say("report " + report.ToString(Formatting.None));
                return new JObject();
            });

            Route("api/fetchStrangerGreetStatus", r =>
            {
                var me = r.Me;
                var other = Other(r, "toUserId");
                int status = other.Blacklist.ContainsKey(me.Id) ? 2 : 0;
                return new JObject { ["status"] = status };
            });

            Route("api/fetchImUserInfo", r =>
            {
                var viewer = r.User;
                var imId = r.Str("fetchImId");
                var u = imId != "" ? State.ByImId(imId) : State.ById(r.Long("fetchUserId"));
                if (u == null) throw new ApiError(7, "用户不存在");
                return new JObject { ["imUserInfo"] = UserVO(u, viewer) };
            });

            Route("api/toBlacklist", r =>
            {
                var me = r.Me;
                var other = Other(r, "userId");
                me.Blacklist[other.Id] = State.Now / 1000;   // blackTime: seconds, as UI_BlackCellElement reads it
                PushSystem(me, other, "TO_BLACKLIST", new JObject { ["userId"] = me.Id });
                return new JObject();
            });

            Route("api/cancelBlacklist", r =>
            {
                var me = r.Me;
                var other = Other(r, "userId");
                if (me.Blacklist.Remove(other.Id)) PushSystem(me, other, "CANCEL_BLACKLIST", new JObject { ["userId"] = me.Id });
                return new JObject();
            });

            Route("api/fetchUserBlackList", r =>
            {
                var me = r.Me;
                return new JObject { ["list"] = UserList(me.Blacklist.Keys.Select(State.ById).Where(u => u != null), me) };
            });

            Route("api/fetchUserBlackListed", r =>
            {
                var me = r.Me;
                return new JObject { ["list"] = new JArray(State.Users.Where(u => u.Blacklist.ContainsKey(me.Id)).Select(u => u.Id)) };
            });
        }

        private System.Collections.Generic.IEnumerable<User> Strangers(User me)
        {
            return State.Users.Where(u => u != me && !me.Friends.Contains(u.Id) && !me.Blacklist.ContainsKey(u.Id)).Take(20);
        }
    }
}
