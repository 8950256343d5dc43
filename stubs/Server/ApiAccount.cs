// Stand-in for the app's servers: start config, accounts, login, profile (HTTP API).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        private void RegisterApi()
        {
            RegisterAccount();
            RegisterSocial();
            RegisterHall();
            RegisterAvatar();
            RegisterMisc();
        }

        // ------------------------------------------------------------ shapes the client parses

        /// <summary>BaseUserModel</summary>
        public JObject UserModel(User u)
        {
            return new JObject
            {
                ["id"] = u.Id,
                ["nickName"] = u.NickName,
                ["imId"] = u.ImId,
                ["imToken"] = u.ImToken,
                ["status"] = u.Status,
                ["statusDesc"] = u.Status == 0 ? "" : "账号已被封禁",
                ["needGenFace"] = Options.NeedGenFace && !u.HasFigure,
                ["newUser"] = u.NewUser,
                ["figure"] = u.Figure.DeepClone(),
                ["userDetailInfo"] = Detail(u),
                ["planetNo"] = u.PlanetNo,
            };
        }

        /// <summary>DetailUserModel (also the reply of api/fetchUserData)</summary>
        public JObject Detail(User u)
        {
            return new JObject
            {
                ["coinNum"] = u.Coins,
                ["coinNumView"] = u.Coins.ToString(),
                ["level"] = LevelModel(u),
                ["medals"] = new JArray(),
                ["planetNo"] = u.PlanetNo,
            };
        }

        /// <summary>UserLevel</summary>
        public static JObject LevelModel(User u)
        {
            return new JObject
            {
                ["curPercent"] = (int)(u.Experience % 100),
                ["iconHighs"] = new JArray(),
                ["iconLows"] = new JArray(),
                ["level"] = u.Level,
            };
        }

        /// <summary>UserVO as seen by viewer (friend and apply state are the viewer's)</summary>
        public JObject UserVO(User u, User viewer)
        {
            int friendStatus = viewer != null && viewer.Friends.Contains(u.Id) ? 1 : 0;
            int applyStatus = viewer != null && viewer.AppliedTo.Contains(u.Id) ? 2 : 0;
            long blackTime = viewer != null && viewer.Blacklist.TryGetValue(u.Id, out var t) ? t : -1;
            return new JObject
            {
                ["id"] = u.Id,
                ["imId"] = u.ImId,
                ["nickName"] = u.NickName,
                ["type"] = 0,
                ["headUrl"] = u.HeadUrl,
                ["desc"] = u.Desc,
                ["applyStatus"] = applyStatus,
                ["friendStatus"] = friendStatus,
                ["gender"] = u.Gender,
                ["chatBackground"] = "",
                ["phoneName"] = "",
                ["phoneNumber"] = u.Mobile ?? "",
                ["figure"] = u.Figure.DeepClone(),
                ["planetNo"] = u.PlanetNo,
                ["blackTime"] = blackTime,
                ["inviteStatus"] = -1,
            };
        }

        private JObject LoginReply(Req r, User u)
        {
            if (r.Session == null)
            {
                // a login without start config: the session is made here and named in the reply
                r.Session = State.NewSession();
            }
            r.Session.User = u;
            ImAccountFor(u);
            Say($"login user {u.Id} ({u.NickName}) session {r.Session.Id}");
            return new JObject { ["user"] = UserModel(u), ["jcnuserid"] = r.Session.Id };
        }

        // ------------------------------------------------------------ endpoints

        private void RegisterAccount()
        {
            Route("api/startConfig", r =>
            {
                if (r.Session == null || r.Long("i") == 1 && r.User == null) r.Session = State.NewSession();
                var u = r.User;
                return new JObject
                {
                    ["allowImGames"] = true,
                    ["banHttpDNS"] = true,
                    ["allowReg"] = true,
                    ["jcnuserid"] = r.Session.Id,
                    ["latestDownUrl"] = "",
                    ["user"] = u == null ? null : UserModel(u),
                    ["verUpdate"] = Options.VerUpdate?.DeepClone() ?? new JObject { ["describe"] = "", ["downUrl"] = "", ["newVersion"] = 0.0, ["title"] = "", ["updateType"] = 0 },
                    ["k0"] = "",
                    ["statisticsReportIntervalTimeSS"] = 60,
                    ["statisticsReportItemNum"] = 20,
                    ["currTimestampMS"] = State.Now,
                    ["hotFixZipUrl"] = Options.HotfixKey == null ? "" : FileUrl(Options.HotfixKey),
                };
            });

            Route("api/accountLogin", r =>
            {
                var sign = r.Str("userSign").Trim();
                var pass = r.Str("passWord");
                if (sign == "") throw new ApiError(2, "请输入账号");
                var u = State.Users.FirstOrDefault(x => x.UserSign == sign);
                if (u == null)
                {
                    u = State.NewUser();
                    u.UserSign = sign;
                    u.Password = pass;
                    Say($"account '{sign}' made as user {u.Id}");
                }
                else if (u.Password == null) u.Password = pass;   // an account an operator named first
                else if (u.Password != pass) throw new ApiError(3, "账号或密码错误");
                return LoginReply(r, u);
            });

            Route("api/accountReg", r =>
            {
                var sign = r.Str("userSign").Trim();
                if (sign == "") throw new ApiError(2, "请输入账号");
                if (State.Users.Any(x => x.UserSign == sign)) throw new ApiError(5, "账号已存在");
                var u = State.NewUser();
                u.UserSign = sign;
                u.Password = r.Str("passWord");
                return LoginReply(r, u);
            });

            Route("api/platformLinkIn", r =>
            {
                // a third-party sign is known once it was bound to a mobile (api/bindMobile)
                var sign = "p" + r.Str("platform") + ":" + r.Str("userSign");
                var u = State.Users.FirstOrDefault(x => x.UserSign == sign);
                if (u == null) return new JObject { ["user"] = null };
                return LoginReply(r, u);
            });

            Route("api/checkMobileAndSendCode", r =>
            {
                var tel = r.Str("telNum");
                if (tel == "") throw new ApiError(2, "请输入手机号");
                var owner = State.Users.FirstOrDefault(x => x.Mobile == tel);
                if (owner != null && owner.UserSign != null && owner.UserSign.StartsWith("p")) return new JObject { ["remainingTime"] = 0, ["status"] = 2 };
                if (owner != null) return new JObject { ["remainingTime"] = 0, ["status"] = 1 };
                SendCode(tel);
                return new JObject { ["remainingTime"] = 60, ["status"] = 0 };
            });

            Route("api/sendIdentifyCode", r =>
            {
                var tel = r.Str("telNum");
                if (tel == "") throw new ApiError(2, "请输入手机号");
                SendCode(tel);
                return new JObject { ["remainingTime"] = 60 };
            });

            Route("api/mobileLinkIn", r =>
            {
                var tel = CheckCode(r);
                var u = State.Users.FirstOrDefault(x => x.Mobile == tel);
                if (u == null)
                {
                    u = State.NewUser();
                    u.Mobile = tel;
                    Say($"mobile {tel} registered as user {u.Id}");
                }
                return LoginReply(r, u);
            });

            Route("api/bindMobile", r =>
            {
                var tel = CheckCode(r);
                var sign = "p" + r.Str("platform") + ":" + r.Str("userSign");
                var u = State.Users.FirstOrDefault(x => x.Mobile == tel);
                if (u == null)
                {
                    u = State.NewUser();
                    u.Mobile = tel;
                }
                if (u.UserSign == null) u.UserSign = sign;
                return LoginReply(r, u);
            });

            Route("api/accountLogout", r =>
            {
                if (r.Session != null && r.Session.User != null)
                {
                    Say($"logout user {r.Session.User.Id}");
                    r.Session.User = null;
                }
                return new JObject();
            });

            Route("api/accountFullInfo", r =>
            {
                var u = r.Me;
                var name = r.Str("nickName").Trim();
                if (name == "") throw new ApiError(2, "昵称不能为空");
                if (name.Length > 20) throw new ApiError(2, "昵称太长");
                u.NickName = name;
                u.FriendsVersion++;
                return new JObject { ["user"] = UserModel(u) };
            });

            Route("api/fetchUserData", r => Detail(r.Me));

            // This stub builds the token as plain text from the channel name and account. A token
            // issued for the Agora service is signed with the project's certificate, so Agora
            // itself would not accept this string.
            Route("api/fetchAgoraToken", r => new JObject { ["token"] = "voice-" + r.Str("channelName") + "-" + r.Str("userAccount") });

            Route("api/imeiRecord", r => new JObject());

            Route("api/switchBackGround", r => new JObject());
        }

        /// <summary>
        /// No SMS is sent in this stub. The code is only stored for CheckCode and written to the
        /// log by Say, whereas a real verification service delivers it to the phone.
        /// </summary>
        private void SendCode(string tel)
        {
            var code = State.NewCode();
            State.SmsCodes[tel] = code;
            Say($"SMS code for {tel}: {code}");
        }

        private string CheckCode(Req r)
        {
            var tel = r.Str("telNum");
            var code = r.Str("identifyCode");
            if (!State.SmsCodes.TryGetValue(tel, out var sent) || sent != code) throw new ApiError(4, "验证码错误");
            State.SmsCodes.Remove(tel);
            return tel;
        }
    }
}
