// Stand-in for the app's servers: the in-memory state (sessions, accounts, friends, IM queues, files).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    /// <summary>A device session, named by the jcnuserid handed out by api/startConfig.</summary>
    public class Session
    {
        public string Id;
        public User User;
    }

    public class User
    {
        public int Id;
        public string ImId;
        public string ImToken;
        public string NickName = "";
        public string UserSign;
        public string Password;
        public string Mobile;
        public string Desc = "";
        public int Gender = 1;
        public int Status;
        public bool NewUser = true;
        public bool HasFigure;
        public JObject Figure;
        public long FigureUpdateV;
        public long Coins = 1000;
        public long Experience;
        public long PlanetNo => 100000 + Id;
        public HashSet<int> Friends = new HashSet<int>();
        public long FriendsVersion = 1;
        public Dictionary<int, long> Blacklist = new Dictionary<int, long>();   // user id -> time
        public HashSet<int> AppliedTo = new HashSet<int>();                      // requests I sent, pending
        public HashSet<long> BoughtGroups = new HashSet<long>();
        public List<JObject> PhoneBook = new List<JObject>();
        public HashSet<string> Invited = new HashSet<string>();                  // phone numbers invited (inviteNewUser)
        public long NextLotteryTime;
        public Dictionary<long, int> TaskDone = new Dictionary<long, int>();     // task id -> times done
        public HashSet<long> CollectedActions = new HashSet<long>();

        public int Level => (int)(Experience / 100) + 1;

        public string HeadUrl => Figure?.Value<string>("headBodyImg") ?? "";
    }

    public class State
    {
        public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        public readonly List<User> Users = new List<User>();
        public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();   // tel -> code
        public readonly Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>();
        public readonly Dictionary<string, ImAccount> Im = new Dictionary<string, ImAccount>();
        public readonly Dictionary<string, HashSet<string>> Teams = new Dictionary<string, HashSet<string>>();   // IM team id -> accounts
        public readonly List<JObject> Reports = new List<JObject>();
        public readonly List<JObject> Stats = new List<JObject>();
        public readonly Dictionary<string, JObject> Shares = new Dictionary<string, JObject>();  // token -> record
        public readonly Dictionary<long, PhotoRoom> PhotoRooms = new Dictionary<long, PhotoRoom>();
        public readonly Dictionary<long, GameRoomRef> GameRooms = new Dictionary<long, GameRoomRef>();   // room or group id
        public readonly Dictionary<int, GameRoomRef> LastRoom = new Dictionary<int, GameRoomRef>();      // user id -> room
        public long LastRoomIds = 1000;
        public long ImMessageIds;
        private int nextUserId = 10001;
        private long nextSession = 1;
        private readonly Random random = new Random();

        public Session GetSession(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            if (!Sessions.TryGetValue(id, out var s))
            {
                // a client that kept its id across a server restart gets a fresh session under it
                s = new Session { Id = id };
                Sessions[id] = s;
            }
            return s;
        }

        public Session NewSession()
        {
            var id = "sess" + (nextSession++) + "-" + random.Next(100000, 999999);
            var s = new Session { Id = id };
            Sessions[id] = s;
            return s;
        }

        public User NewUser()
        {
            var u = new User { Id = nextUserId++ };
            u.ImId = "im" + u.Id;
            u.ImToken = "tok" + random.Next(100000000, 999999999);
            u.NickName = "user" + u.Id;
            u.Figure = DefaultFigure(u);
            Users.Add(u);
            return u;
        }

        public User ById(long id) => Users.FirstOrDefault(u => u.Id == id);
        public User ById(int id) => Users.FirstOrDefault(u => u.Id == id);
        public User ByImId(string imId) => Users.FirstOrDefault(u => u.ImId == imId);

        public string NewCode() => random.Next(100000, 999999).ToString();

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static JObject DefaultFigure(User u)
        {
            return new JObject
            {
                ["userId"] = u.Id,
                ["gender"] = u.Gender,
                ["fullBodyImg"] = "",
                ["halfBodyImg"] = "",
                ["headBodyImg"] = "",
                ["groupId"] = 0,
                ["makeup"] = new JArray(),
                ["materialList"] = new JArray(),
                ["skeletonParams"] = "",
                ["extraParams"] = "{}",
                ["textureUrl"] = "",
                ["eyebrowTextureUrl"] = "",
                ["initNickName"] = u.NickName,
                ["materialSetting"] = "",
                ["headFigureNum"] = 0,
                ["lastUpdateTime"] = 0,
                ["groupMaterialIdList"] = new JArray(),
            };
        }
    }

    public class StoredFile
    {
        public string Key;
        public string ContentType;
        public byte[] Data;
    }

    public class PhotoRoom
    {
        public long RoomId;
        public long SceneId;
        public int Owner;
        public string Description = "";
        public bool Show;
        public long Created;
        public List<int> Members = new List<int>();
    }

    /// <summary>An IM relay account: its login token and the messages waiting for it.</summary>
    public class ImAccount
    {
        public string Account;
        public string Token;
        public bool Online;
        public string Session;
        public HashSet<string> KickedSessions = new HashSet<string>();
        public List<JObject> Queue = new List<JObject>();
    }
}

namespace StubServer
{
    /// <summary>A game room or group as the game servers keep it, for the HTTP side (room status, last room).</summary>
    public class GameRoomRef
    {
        public int GameId;
        public long RoomId;
        public long GroupId;
        public int Max = 2;
        public int Players;
        public bool Playing;
        public bool Closed;
        public int RoomType;
    }
}
