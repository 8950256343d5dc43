/*
 * Keeps the client-side cache of user records and friend relationships for the chat feature, along
 * with the HTTP requests and server pushes that fill it. Fetched UserVO records are merged into
 * allUserInfo through the string indexer keyed by imId. Separate lists hold friends, interest,
 * recommended, phone-book and say-hi entries. UpdSortFriendList rebuilds the grouped FriendListDic
 * from friendsList after the list is loaded from the IMCacheModel cache or from the server. Pushes
 * arrive through NimMgr.ServerPushMsgCallback, registered in the constructor, and update the block
 * list, notifications, friend applications and friend state, while DoLogout clears every cached
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tool;
using UnityEngine;

public class FriendModel : Singleton<FriendModel>, IFriendsModel
{
	#region 枚举

	/// <summary>
	/// Kind of answer CanChat reports: BlackList when the uid is in BlackUserListed, Friend when
	/// the local record has friendStatus 1, otherwise Hello after a server check.
	/// </summary>
	public enum CanChatType
	{
		Friend,
		BlackList,
		Hello
	}

	/// <summary>
	/// The 0–2 values are cast straight from the server's "status" field in CanChat. Invalid is
	/// used when no server check was made or it failed, and only Limitted makes CanChat report
	/// false.
	/// </summary>
	public enum HelloStatus
	{
		Invalid = -1,
		LessThanLimit = 0,
		Unlimited = 1,
		Limitted = 2
	}

	#endregion 枚举

	#region 属性

	#region 数据存储

	/// <summary>
	/// Keyed by imId and written through the indexer. An existing entry is updated in place with
	/// UpdData, so the stored object stays the first one added for that imId. Lists filled in the
	/// same loop keep the newly parsed object, which can then be a different instance from the one
	/// in this dictionary.
	/// </summary>
	public Dictionary<string, UserVO> allUserInfo { get; private set; }

	/// <summary>
	/// Raw friend records in server order, including entries with friendStatus 0 that
	/// UpdSortFriendList leaves out of FriendListDic.
	/// </summary>
	public List<UserVO> friendsList;

	/// <summary>
	/// 兴趣相关列表
	/// </summary>
	public List<UserVO> interestList { get; private set; }

	/// <summary>
	/// 为你推荐新同事列表
	/// </summary>
	public List<UserVO> recommendNewList { get; private set; }

	/// <summary>
	/// 为你推荐老同事列表
	/// </summary>
	public List<UserVO> recommendOldList { get; private set; }

	/// <summary>
	/// Filled by PhoneBookUsers and patched by UpdatePhoneList; unlike the other lists, its entries
	/// are not merged into allUserInfo.
	/// </summary>
	public List<UserVO> phoneList { get; private set; }

	/// <summary>
	/// Holds the JSON text of rewardInfo.coin from the phone book response, not a parsed number, so
	/// a string value keeps its quotes.
	/// </summary>
	public string rewardCoinNum { get; private set; }

	public string rewardScoreNum { get; private set; }

	/// <summary>
	/// Filled by FetchBlackListed and kept current by TO_BLACKLIST and CANCEL_BLACKLIST pushes;
	/// CanChat refuses any user id found here.
	/// </summary>
	public List<long> BlackUserListed { get; private set; }

	/// <summary>
	/// AddSayHiChat keeps at most one entry per otherId in this list.
	/// </summary>
	public List<ChatData> SayHiChatList;

	/// <summary>
	/// Friends grouped by initial, each group sorted by pinyin, keys in ascending order; replaced
	/// wholesale by UpdSortFriendList, so read the property each time instead of keeping the
	/// dictionary.
	/// </summary>
	public Dictionary<char, List<UserVO>> FriendListDic { get; private set; }

	/// <summary>
	/// Sent with every friend-list request and compared with the server's updateV to decide whether
	/// to rebuild.
	/// </summary>
	public string friendListVersion => Singleton<IMCacheModel>.Instance.FriendListVersion;

	public bool NewFriendSign => Singleton<IMCacheModel>.Instance.NewFriendSign;

	#endregion 数据存储

	/// <summary>
	/// Becomes true only after a successful interest response; DoLogout resets it.
	/// </summary>
	public bool isRequestInterestOk { get; private set; }

	public bool isRequestRecommendOk { get; private set; }

	#endregion 属性

	#region 初始化

	private NetMain netMain;
	private NimMgr nimMgr;

	/// <summary>
	/// Creates every collection up front so the other members can use them without null checks, and
	/// subscribes ServerMsgNotification to server pushes for the life of this singleton.
	/// </summary>
	public FriendModel()
	{
		isRequestInterestOk = false;
		isRequestRecommendOk = false;

		netMain = MonoSingleton<NetMain>.Instance;
		friendsList = new List<UserVO>();
		interestList = new List<UserVO>();
		recommendNewList = new List<UserVO>();
		recommendOldList = new List<UserVO>();
		phoneList = new List<UserVO>();

		allUserInfo = new Dictionary<string, UserVO>();
		FriendListDic = new Dictionary<char, List<UserVO>>();
		chatListBgColor = new Dictionary<string, UnityEngine.Color>();

		// 黑名单
		BlackUserListed = new List<long>();

		// 打招呼列表
		SayHiChatList = new List<ChatData>();

		// 云信
		nimMgr = MonoSingleton<NimMgr>.Instance;
		NorrovelDebug.InfoWhite("注册云信事件");
		nimMgr.ServerPushMsgCallback += ServerMsgNotification;
	}

	#region 用户信息字典

	/// <summary>
	/// Get returns null for a null or empty id or an unknown one. Set ignores null or empty keys,
	/// merges into an existing entry, and otherwise adds the value as given, even null.
	/// </summary>
	public UserVO this[string arg]
	{
		get
		{
			if (arg.IsNotNullAndEmpty() && allUserInfo.ContainsKey(arg))
			{
				return allUserInfo[arg];
			}
			return null;
		}

		set
		{
			if (string.IsNullOrEmpty(arg))
			{
				return;
			}
			if (allUserInfo.ContainsKey(arg))
			{
				allUserInfo[arg].UpdData(value);
			}
			else
			{
				allUserInfo.Add(arg, value);
			}
		}
	}

	#endregion 用户信息字典

	/// <summary>
	/// 初始化好友列表
	/// </summary>
	public void InitLocalFriendList()
	{
		// Rebuilds friendsList from the JSON cached in IMCacheModel; when no cache exists, the
		// list stays empty and FriendListDic is rebuilt empty.
		friendsList.Clear();
		JSONObject jSONObject = Singleton<IMCacheModel>.Instance.GetFriendList();
		if (jSONObject != null)
		{
			for (int i = 0; i < jSONObject.Count; i++)
			{
				var userVo = LitJson.JsonMapper.ToObject<UserVO>(jSONObject[i].ToString());
				friendsList.Add(userVo);
				this[userVo.imId] = userVo;
			}
		}
		UpdSortFriendList();
	}

	/// <summary>
	/// Counts the grouped entries, so friends with friendStatus 0 are excluded: three friends with
	/// one at status 0 gives 2.
	/// </summary>
	public int FriendNumber
	{
		get
		{
			int friendNum = 0;
			foreach (List<UserVO> list in this.FriendListDic.Values)
			{
				friendNum += list.Count;
			}
			return friendNum;
		}
	}

	public bool IsShowFriendList => FriendNumber > 0;

	/// <summary>
	/// FriendListDic.Count counts initials, including ones whose group is empty. For example, 11
	/// friends under 3 initials shows the bar; 11 under 2 does not.
	/// </summary>
	public bool isShowCharBar => FriendNumber > 10 && FriendListDic.Count >= 3;


	public bool isShowChatPhone
	{
		get
		{
			NorrovelDebug.InfoWhite("isShowChatPhone");
			// True when the account's session list has three or fewer entries.
			return Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(false).Count <= 3;
		}
	}

	public bool isShowChatInterest => FriendNumber < 50 && interestList.Count > 0;

	/// <summary>
	/// 获取兴趣推荐用户
	/// </summary>
	public void InterestUserList(Action<int> callback)
	{
		// On success the interest list is cleared and refilled, and each user is merged into
		// allUserInfo. A failed request keeps the previous list. The callback receives the code
		// either way.
		netMain.Send(IMHttpMsgFactory.InterestUserMsg(Singleton<BaseModel>.Instance.userId),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_INTEREST_USERS_URI, (LitJson.JsonData json, int code) =>
			{
				if (code == 0 && json != null)
				{
					interestList.Clear();
					LitJson.JsonData interestArr = json["interestUsers"];
					foreach (var v in interestArr)
					{
						UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
						this.interestList.Add(userVo);
						this[userVo.imId] = userVo;
					}

					isRequestInterestOk = true;
				}
				callback?.CanInvoke()?.Invoke(code);
			});
	}

	/// <summary>
	/// 操作好友（取消关注不可用）
	/// </summary>
	public void OptFriends(string optMsg, Action<int> callback)
	{
		// optMsg is both the request body and, after success, reparsed to find the target user and
		// operation type. Only a user already in allUserInfo is changed: type 2 sets friendStatus
		// 0 and applyStatus 2, type 3 sets 1, type 5 sets 2. FriendListDic is not rebuilt here.
		netMain.Send(optMsg, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_OPERATE_USERS_URI,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					LitJson.JsonData optUserInfo = LitJson.JsonMapper.ToObject(optMsg);
					long optedUserId = long.Parse(optUserInfo["optedUserId"].ToString());
					var userInfo = GetUserDataById(optedUserId);
					if (userInfo != null)
					{
						switch (int.Parse(optUserInfo["type"].ToString()))
						{
							case 2:
								userInfo.friendStatus = 0;
								userInfo.applyStatus = 2;
								break;

							case 3:
								userInfo.friendStatus = 1;
								break;

							case 5:
								userInfo.friendStatus = 2;
								break;
						}
					}
				}
				callback?.CanInvoke()?.Invoke(code);
			});
	}

	/// <summary>
	/// 上传并查询通讯录中的云聊用户
	/// </summary>
	public void PhoneBookUsers(Action<int> callback)
	{
		// A success replaces phoneList and the reward values; the users are not added to
		// allUserInfo.
		netMain.Send(IMHttpMsgFactory.PhoneUserMsg(),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_PHONE_USERS_URI,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0 && json != null)
				{
					phoneList.Clear();
					LitJson.JsonData listJdata = json["bookUsers"];
					rewardCoinNum = json["rewardInfo"]?["coin"].ToJson();
					rewardScoreNum = json["rewardInfo"]?["score"].ToJson();
					if (listJdata != null)
					{
						foreach (var v in listJdata)
						{
							UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
							phoneList.Add(userVo);
						}
					}
				}
				callback?.CanInvoke()?.Invoke(code);
			});
	}

	/// <summary>
	/// 为你推荐
	/// </summary>
	public void RecommendUsers(Action<int> callback)
	{
		// Code 0 clears both recommendation lists and sets isRequestRecommendOk, even when the
		// body is null and nothing is refilled.
		netMain.Send(IMHttpMsgFactory.RecommendUserMsg(Singleton<BaseModel>.Instance.userId),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_RECOMMEND_USERS_URI,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					recommendNewList.Clear();
					recommendOldList.Clear();
					if (json != null)
					{
						LitJson.JsonData historyArr = json["historyRecommUsers"];
						LitJson.JsonData newArr = json["newRecommUsers"];
						foreach (var v in historyArr)
						{
							UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
							recommendOldList.Add(userVo);
							this[userVo.imId] = userVo;
						}

						foreach (var v in newArr)
						{
							UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
							recommendNewList.Add(userVo);
							this[userVo.imId] = userVo;
						}
					}

					isRequestRecommendOk = true;
				}
				callback?.CanInvoke()?.Invoke(code);
			});
	}

	/// <summary>
	/// 搜索用户
	/// </summary>
	public void SearchUsers(string keyword, Action<List<UserVO>, int> callback)
	{
		// Results go only to the callback and are not cached. The callback gets (users, 0) on
		// success and (null, code) otherwise, so code 0 with a null body reports (null, 0).
		netMain.Send(IMHttpMsgFactory.SearchUserMsg(keyword),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEARCH_USERS_URI,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0 && json != null)
				{
					LitJson.JsonData listJdata = json["searchUsers"];
					var users = new List<UserVO>(listJdata.Count);
					foreach (var v in listJdata)
					{
						UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
						users.Add(userVo);
					}

					callback?.CanInvoke()?.Invoke(users, 0);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(null, code);
				}
			});
	}

	/// <summary>
	/// 获取好友列表
	/// </summary>
	public void UpdFriendsList(Action<int> callback)
	{
		// Sends the local list version. Only a different updateV rewrites the cache and rebuilds
		// the lists; for example, local "5" and server "6" rebuild, while "6" and "6" do not.
		// FriendDataChanged is raised on every successful response.
		netMain.Send(IMHttpMsgFactory.FriendsListMsg(friendListVersion),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FRIENDS_USERS_URI,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0 && json != null)
				{
					var newVersion = json["updateV"].ToString();
					Debug.Log($"[ 好友关系 ] 服务器联系人版本号 : {newVersion} , 本地版本号 : {friendListVersion}");
					if (newVersion != friendListVersion)
					{
						Singleton<IMCacheModel>.Instance.UpdFriendList(LitJson.JsonMapper.ToJson(json));
						friendsList.Clear();
						foreach (var v in json["friends"])
						{
							UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(LitJson.JsonMapper.ToJson(v));
							friendsList.Add(userVo);
							this[userVo.imId] = userVo;
						}

						UpdSortFriendList();
					}

					MsgMgr.SendMessage(UIEventID.FriendDataChanged);
				}

				callback?.CanInvoke()?.Invoke(code);
			});
	}

	/// <summary>
	/// 举报用户
	/// </summary>
	public void AccusedUser(int rId, long uid, string content, List<string> imageList, Action<int> callback)
	{
		// Reports the current user as reporter; only the result code is passed back.
		netMain.Send(
			IMHttpMsgFactory.AccusedUserMsg(Singleton<BaseModel>.Instance.userId, uid, rId, content, imageList),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_ACCUSED_USERS_URI,
			(LitJson.JsonData json, int code) => { callback?.CanInvoke()?.Invoke(code); });
	}

	/// <summary>
	/// 更新好友列表-排序
	/// </summary>
	private void UpdSortFriendList()
	{
		// A key is created before the status check, so an initial whose friends all have
		// friendStatus 0 still appears with an empty list. Groups are sorted with string.Compare,
		// which is culture-sensitive. The result is copied into a fresh dictionary built in
		// ascending char order of initials.
		FriendListDic.Clear();
		foreach (UserVO item in friendsList)
		{
			char initial = item.initial;
			if (!this.FriendListDic.ContainsKey(initial))
			{
				this.FriendListDic.Add(initial, new List<UserVO>());
			}

			if (item.friendStatus != 0)
			{
				FriendListDic[initial].Add(item);
			}
		}

		foreach (List<UserVO> list in this.FriendListDic.Values)
		{
			list.Sort((UserVO x, UserVO y) => string.Compare(x.pinyin, y.pinyin));
		}

		this.FriendListDic = (from o in this.FriendListDic
			orderby o.Key
			select o).ToDictionary((KeyValuePair<char, List<UserVO>> o) => o.Key,
			(KeyValuePair<char, List<UserVO>> p) => p.Value);
	}

	/// <summary>
	/// 上传通讯录
	/// </summary>
	public void UpPhoneBook(string data, Action<int> callback = null)
	{
		// Fire-and-report upload; no local state changes.
		netMain.Send(IMHttpMsgFactory.PhoneListMsg(data), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_UP_PHONE_BOOKS,
			(LitJson.JsonData json, int code) => { callback?.CanInvoke()?.Invoke(code); });
	}

	/// <summary>
	/// 获取用户包间形象信息
	/// </summary>
	public void FetchUserFigure(long uId, bool isGame, Action<int> callback)
	{
		// Works only for users already cached. An unknown uid answers -1 at once without a
		// request. The current figure is passed in and replaced by the returned one. FigureUpdate
		// is raised only when the fetch reports an update, and a null figure answers -1.
		UserVO uvo = GetUserDataById(uId);
		if (uvo != null)
		{
			Singleton<UserModelCtrl>.Instance.FetchUserFigure(uId, isGame, uvo.figure,
				(UserFigureVO ufVO, int code, string msg, bool updated) =>
				{
					if (ufVO != null)
					{
						uvo.figure = ufVO;
						if (updated)
						{
							MsgMgr.SendMessage(UIEventID.FigureUpdate, uvo);
						}

						callback?.CanInvoke()?.Invoke(code);
					}
					else
					{
						if (!string.IsNullOrEmpty(msg))
						{
							NorrovelDebug.WarningRed(msg);
						}

						callback?.CanInvoke()?.Invoke(-1);
					}
				});
			return;
		}

		callback?.CanInvoke()?.Invoke(-1);
	}

	#endregion 初始化

	#region 获取用户信息

	/// <summary>
	/// 获取用户信息
	/// </summary>
	public void FetchUserInfo(string imid, Action<bool> callback)
	{
		// The record is stored under the requested imid, not under the imId in the response, so a
		// later lookup by the same imid finds it.
		netMain.Send(IMHttpMsgFactory.FetchUserInfoMsg(imid, -1L),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_IMINFO,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(json["imUserInfo"].ToJson());
					this[imid] = userVo;
					callback?.CanInvoke()?.Invoke(true);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(false);
				}
			});
	}

	/// <summary>
	/// 获取用户信息
	/// </summary>
	public void FetchUserInfo(long uid, Action<bool> callback)
	{
		// Sends an empty imid with the numeric id, and keys the result by the imId the server
		// returns.
		netMain.Send(IMHttpMsgFactory.FetchUserInfoMsg("", uid),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_IMINFO,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(json["imUserInfo"].ToJson());
					this[userVo.imId] = userVo;
					callback?.CanInvoke()?.Invoke(true);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(false);
				}
			});
	}

	#endregion 获取用户信息

	#region 推荐邀请

	/// <summary>
	/// 邀请新用户
	/// </summary>
	public void InviteNewUser(string phoneNumber, Action<bool> callback)
	{
		// Maps the result code to a bool; nothing is cached.
		netMain.Send(IMHttpMsgFactory.InviteNewUserMsg(phoneNumber),
			AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_INVITE_NEW_USER,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					callback?.CanInvoke()?.Invoke(true);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(false);
				}
			});
	}

	#endregion 推荐邀请

	#region 黑名单

	/// <summary>
	/// 获取会话状态
	/// </summary>
	public void CanChat(long uId, Action<bool, CanChatType, HelloStatus> callback)
	{
		// Checks run in order and stop at the first match. Block list first, then the local friend
		// record, which does no server request because the callback is null, then the server.
		// Example: server status 0 gives (true, Hello, LessThanLimit), status 2 gives (false,
		// Hello, Limitted).
		if (BlackUserListed.Contains(uId))
		{
			callback?.CanInvoke()?.Invoke(false, CanChatType.BlackList, HelloStatus.Invalid);
			return;
		}

		if (IsFriend(uId, null))
		{
			callback?.CanInvoke()?.Invoke(true, CanChatType.Friend, HelloStatus.Invalid);
			return;
		}

		netMain.Send(IMHttpMsgFactory.CanChatMsg(uId), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_CANCHAT,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					int status = int.Parse(json["status"].ToString());
					bool result = status != (int)HelloStatus.Limitted;
					callback?.CanInvoke()?.Invoke(result, CanChatType.Hello, (HelloStatus)status);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(false, CanChatType.Hello, HelloStatus.Invalid);
				}
			});
	}

	/// <summary>
	/// 添加拉黑联系人
	/// </summary>
	public void OptBlackUser(int optCode, long uId, Action<bool> callback)
	{
		// optCode 0 adds and 1 cancels, using the same message on different endpoints; any other
		// value sends nothing and never calls back. On success the callback runs before the friend
		// list refresh starts. BlackUserListed is not touched here.
		if (optCode == 0)
		{
			netMain.Send(IMHttpMsgFactory.OptBlackUserMsg(uId), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_TO_BLACK_LIST,
				(LitJson.JsonData json, int code) =>
				{
					if (code == 0)
					{
						callback?.CanInvoke()?.Invoke(true);
						UpdFriendsList(null);
					}
					else
					{
						callback?.CanInvoke()?.Invoke(false);
					}
				});
		}
		else if (optCode == 1)
		{
			netMain.Send(IMHttpMsgFactory.OptBlackUserMsg(uId), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_CANCEL_BLACK_LIST,
				(LitJson.JsonData json, int code) =>
				{
					if (code == 0)
					{
						callback?.CanInvoke()?.Invoke(true);
						UpdFriendsList(null);
					}
					else
					{
						callback?.CanInvoke()?.Invoke(false);
					}
				});
		}
	}

	/// <summary>
	/// 获取黑名单列表
	/// </summary>
	public void FetchUserBlackList(Action<List<UserVO>> callback)
	{
		// Builds a new list on each call, empty when the request fails; the result is not cached.
		netMain.Send(IMHttpMsgFactory.FetchBlackListMsg(), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_BLACK_LIST,
			(LitJson.JsonData json, int code) =>
			{
				var blackList = new List<UserVO>();
				if (code == 0)
				{
					foreach (var v in json["list"])
					{
						UserVO userVo = LitJson.JsonMapper.ToObject<UserVO>(((LitJson.JsonData)v).ToJson());
						blackList.Add(userVo);
					}
				}

				callback?.CanInvoke()?.Invoke(blackList);
			});
	}

	/// <summary>
	/// 获取黑名单列表
	/// </summary>
	public void FetchBlackListed(Action<bool> callback)
	{
		// Replaces BlackUserListed with a new list object on success, so earlier references to the
		// old list stop reflecting changes.
		netMain.Send(IMHttpMsgFactory.FetchBlackListMsg(), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USER_BLACK_LISTED,
			(LitJson.JsonData json, int code) =>
			{
				if (code == 0)
				{
					BlackUserListed = LitJson.JsonMapper.ToObject<List<long>>(json["list"].ToJson());
					callback?.CanInvoke()?.Invoke(true);
				}
				else
				{
					callback?.CanInvoke()?.Invoke(false);
				}
			});
	}

	#endregion 黑名单

	#region 云信消息

	/// <summary>
	/// 处理服务器推送消息
	/// </summary>
	private void ServerMsgNotification(NIM.SysMessage.NIMSysMessageContent content)
	{
		//1. 系统推送
		LitJson.JsonData attachment = LitJson.JsonMapper.ToObject(content.Attachment);
		NorrovelDebug.InfoWhite("收到通知  " + attachment.ToJson());

		// Dispatches on the attachment's "type"; an unknown type or a missing key only logs a
		// warning.
		if (attachment.HasKey("type"))
		{
			switch (attachment["type"].ToString())
			{
				// 被拉黑
				case "TO_BLACKLIST":
					{
						// The Contains check keeps the id from being added twice when the same
						// push repeats.
						long uid = long.Parse(attachment["userId"].ToString());
						if (!BlackUserListed.Contains(uid))
						{
							BlackUserListed.Add(uid);
							Debug.Log("~~有人把你拉黑了~~" + uid);
						}
						break;
					}
				// 被移除黑名单
				case "CANCEL_BLACKLIST":
					{
						long uid = long.Parse(attachment["userId"].ToString());
						if (BlackUserListed.Contains(uid))
						{
							BlackUserListed.Remove(uid);
							Debug.Log("~~有人把你移除黑名单了~~" + uid);
						}
						break;
					}
				case "AUTO_ADD_FRIEND":
					{
						long uid = long.Parse(attachment["userId"].ToString());
						// Refreshes by the sender's imId with isSendMsg false so no outgoing
						// message is sent. The shared new-friend ChatData is then filled with the
						// own imId and the sender and handed to ReceiveNewMessage as an incoming
						// message.
						UpdateFriendListAndState(content.SenderId, false);

						ChatData friendChatData = NewFriendChatData();
						friendChatData.CurBaseInfo.imId = Singleton<BaseModel>.Instance.imId;
						friendChatData.CurBaseInfo.otherId = content.SenderId;
						Singleton<SessionMessageModel>.Instance.ReceiveNewMessage(friendChatData);
						break;
					}
				// 全屏通知
				case "SYS_NOTICE_FULL_SCREEN":
					{
						Debug.Log("收到全屏通知 " + attachment.ToJson());
						FullScreenNotification fsn = LitJson.JsonMapper.ToObject<FullScreenNotification>(attachment.ToJson());
						if (fsn != null)
						{
							Debug.Log("全屏通知解析成功");
							Singleton<IMCacheModel>.Instance.InsertNotification(fsn);
						}
						else
						{
							Debug.Log("解析全屏通知失败");
						}

						break;
					}
				// 顶部通知
				case "SYS_NOTICE_TOP_BAR":
					{
						Debug.Log("收到顶部通知 " + attachment.ToJson());
						TopBarNotification tbn = LitJson.JsonMapper.ToObject<TopBarNotification>(attachment.ToJson());
						if (tbn != null)
						{
							Debug.Log("顶部通知解析成功");
							Singleton<IMCacheModel>.Instance.InsertNotification(tbn);
						}
						else
						{
							Debug.Log("解析顶部通知失败");
						}

						break;
					}
				// 重要通知
				case "IMPORTANT_NOTICE":
					{
						NorrovelDebug.InfoWhite("收到重要通知  " + attachment.ToJson());
						ImportantNotification ian = LitJson.JsonMapper.ToObject<ImportantNotification>(attachment.ToJson());
						if (ian != null)
						{
							NorrovelDebug.InfoWhite("解析重要通知成功");
							Debug.Log("noticeId = " + ian.noticeId);
							// Converts the numeric timestamp and marks the notice unread before
							// caching it. The two UI events that follow can then show it and
							// update the unread count.
							ian.CurStartTime = Util.ConvertIntDateTime(ian.timestamp);
							ian.IsRead = false;

							Singleton<IMCacheModel>.Instance.InsertNotification(ian);
							MsgMgr.SendMessage(UIEventID.ImReceiveImportantNotice, ian);
							MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);
						}
						else
						{
							NorrovelDebug.InfoWhite("解析通知失败");
						}

						break;
					}
				// 好友申请消息
				case "FRIEND_APPLY":
					{
						if (attachment.HasKey("msgContent"))
						{
							// msgContent is itself a JSON string and is parsed separately. state
							// is set to 2, and imId is overwritten with the push sender.
							NewFriendVO vo = LitJson.JsonMapper.ToObject<NewFriendVO>(attachment["msgContent"].ToString());
							vo.state = 2;
							vo.IsReaded = false;
							vo.imId = content.SenderId;
							Debug.Log($"[ 云信 ] 好友申请 : {content.SenderId}");
							Singleton<IMCacheModel>.Instance.PushNewFriendMsg(vo);
						}
						else
						{
							Debug.LogWarning("【好友申请】 信息为空");
						}

						break;
					}
				//同意添加好友
				case "FRIEND_AGREE":
					{
						// The refresh is asynchronous, so the friend list changes only when
						// UpdFriendsList's response arrives.
						UpdateFriendListAndState(content.SenderId, false);
						Debug.Log($"[ 云信 ] 同意添加好友 : {content.SenderId}");
						break;
					}
				//被好友删除
				case "FRIEND_DELETE":
					{
						// The local record is marked friendStatus 2 before the refresh, and only
						// when the sender is cached; an uncached sender triggers no refresh.
						string imid = content.SenderId;
						UserVO userInfo = GetUserDataByImid(imid);
						if (userInfo != null)
						{
							userInfo.friendStatus = 2;
							UpdFriendsList(null);
						}

						Debug.Log($"[ 云信 ] 被好友删除了 : {content.SenderId}");
						break;
					}
				default:
					{
						NorrovelDebug.WarningRed("服务器推送数据错误2 : " + content.Attachment);
						break;
					}
			}
		}
		else
		{
			NorrovelDebug.WarningRed("服务器推送数据错误 : " + content.Attachment);
		}
	}

	/// <summary>
	/// 更新好友状态（主要是好友列表）
	/// </summary>
	/// <param name="imid">好友云信ID</param>
	public void UpdateFriendListAndState(string imid, bool isSendMsg = true)
	{
		// Starts an asynchronous friend list refresh and immediately marks the matching interest
		// entry, if any, as friendStatus 2. With isSendMsg true, which is the default, it also
		// sends a First-type chat to the other user.
		UpdFriendsList(null);
		foreach (UserVO item in interestList)
		{
			if (item.imId == imid)
			{
				item.friendStatus = 2;
				break;
			}
		}

		if (isSendMsg)
		{
			ChatData newFriendSej = NewFriendChatData();
			newFriendSej.CurBaseInfo.imId = Singleton<BaseModel>.Instance.imId;
			newFriendSej.CurBaseInfo.otherId = imid;
			Singleton<SessionMessageModel>.Instance.SendMessage(newFriendSej, true, false);
		}
	}

	/// <summary>
	/// One shared ChatData reused by every call, so a caller holding an earlier result sees its
	/// time and Uuid change on the next call.
	/// </summary>
	private static ChatData newFriendMsg;

	public static ChatData NewFriendChatData()
	{
		if (newFriendMsg == null)
		{
			newFriendMsg = new ChatData();
			newFriendMsg.CurType = ChatType.First;
			BaseInfo baseInfo = new BaseInfo();
			newFriendMsg.CurBaseInfo = baseInfo;
		}

		// A fresh time and Uuid on each call make every use of the shared object look like a new
		// message.
		newFriendMsg.CurStartTime = System.DateTime.Now;
		newFriendMsg.CurBaseInfo.Uuid = System.Guid.NewGuid().ToString();
		return newFriendMsg;
	}

	#endregion 云信消息

	#region 获取用户信息

	public UserVO GetUserDataByImid(string _id)
	{
		if (_id.IsNullOrEmpty())
		{
			return null;
		}

		return this[_id];
	}

	/// <summary>
	/// Linear scan over all cached users, returning the first one with a matching numeric id.
	/// </summary>
	public UserVO GetUserDataById(long _id)
	{
		foreach (UserVO value in allUserInfo.Values)
		{
			if (value.id == _id)
			{
				return value;
			}
		}

		return null;
	}

	#endregion 获取用户信息

	#region 判断好友状态

	/// <summary>
	/// 判断用户是否在好友列表中
	/// </summary>
	/// <param name="imid">云信ID</param>
	public bool IsFriend(string imid, Action cb)
	{
		// The local answer is returned at once. When cb is given, a server fetch follows, and cb
		// runs only if the fetched status disagrees with that answer.
		bool isFriend = false;
		UserVO userVo = this[imid];
		if (userVo != null && userVo.friendStatus == 1)
		{
			isFriend = true;
		}

		if (cb != null)
		{
			CheckFriendStatusFromServer(imid, cb, isFriend);
		}

		return isFriend;
	}

	/// <summary>
	/// 判断用户是否在好友列表中
	/// </summary>
	public bool IsFriend(long uid, Action cb)
	{
		bool isFriend = false;
		UserVO userVo = GetUserDataById(uid);
		if (userVo != null && userVo.friendStatus == 1)
		{
			isFriend = true;
		}

		if (cb != null)
		{
			CheckFriendStatusFromServer(uid, cb, isFriend);
		}

		return isFriend;
	}

	/// <summary>
	/// 根据云信ID 检查用户状态 - 主要是取消关注、删除好友 功能 在别的地方操作了。
	/// </summary>
	/// <param name="imid"></param>
	private void CheckFriendStatusFromServer(string imid, Action cb, bool firstRs)
	{
		FetchUserInfo(imid,
			(bool x) =>
			{
				// FetchUserInfo(string) stores the result under the requested imid, which is why
				// this[imid] is read here. Example: local true and fetched friendStatus 2 differ,
				// so cb runs.
				if (x && ((this[imid].friendStatus == 1) != firstRs))
				{
					Debug.LogError($"[ 好友关系 ]本地好友关系 与服务器不一致 ，云信ID 是 {imid}，本地好友列表版本是： {friendListVersion}");
					cb?.InvokeSafe();
				}
			});
	}

	/// <summary>
	/// 根据用户ID 检查用户状态 - 主要是取消关注、删除好友 功能 在别的地方操作了。
	/// </summary>
	/// <param name="uid"></param>
	private void CheckFriendStatusFromServer(long uid, Action cb, bool firstRs)
	{
		FetchUserInfo(uid,
			(bool x) =>
			{
				if (x)
				{
					// Looks the user up again by id after the fetch; if no cached record matches,
					// it returns without calling cb.
					UserVO v = GetUserDataById(uid);
					if (v == null)
					{
						return;
					}

					if (((v.friendStatus == 1) != firstRs))
					{
						Debug.LogError($"[ 好友关系 ]本地好友关系 与服务器不一致 ，用户ID 是 {uid}，本地好友列表版本是： {friendListVersion}");
						cb?.CanInvoke()?.Invoke();
					}
				}
			});
	}

	#endregion 判断好友状态

	#region 获取聊天列表背景颜色

	/// <summary>
	/// Fills lazily, one color per imid, so a conversation keeps the color it got first until
	/// DoLogout clears the map.
	/// </summary>
	private Dictionary<string, UnityEngine.Color> chatListBgColor;

	public UnityEngine.Color GetChatListBgColor(string imid)
	{
		if (!chatListBgColor.ContainsKey(imid))
		{
			chatListBgColor.Add(imid, AppUtils.AvatarBgColor);
		}

		return chatListBgColor[imid];
	}

	#endregion 获取聊天列表背景颜色

	#region 是否在好友列表

	/// <summary>
	/// Counts friendStatus 1 or 2 as in the list, while IsFriend accepts only 1.
	/// </summary>
	public bool IsInFriendList(string imid)
	{
		UserVO userVo = this[imid];
		if (userVo == null)
		{
			return false;
		}

		return userVo.friendStatus == 1 || userVo.friendStatus == 2;
	}

	#endregion 是否在好友列表

	#region 本地查询

	public List<UserVO> SearchLocalFriends(string keyword)
	{
		// Substring match on nickName with string.Contains, which is ordinal and case-sensitive.
		// It scans all of friendsList, including friendStatus 0 entries; a null keyword throws.
		return friendsList.Where(x => x.nickName.Contains(keyword)).ToList();
	}

	#endregion 本地查询

	#region 他们刚打过招呼

	/// <summary>
	/// 添加消息至打招呼消息列表
	/// </summary>
	/// <param name="chatData"></param>
	public void AddSayHiChat(ChatData chatData)
	{
		if (chatData == null)
		{
			return;
		}

		// Marks the chat as say-hi before storing it.
		chatData.IsSayHi = true;

		bool IsSame = false;
		for (int i = 0; i < SayHiChatList.Count; i++)
		{
			// An existing entry for the same user is replaced at its position, so list order
			// follows first arrival.
			if (SayHiChatList[i].CurBaseInfo.otherId == chatData.CurBaseInfo.otherId)
			{
				SayHiChatList.RemoveAt(i);
				SayHiChatList.Insert(i, chatData);
				IsSame = true;
				break;
			}
		}

		if (!IsSame)
		{
			SayHiChatList.Add(chatData);
		}
	}

	/// <summary>
	/// 从打招呼消息列表里移除
	/// </summary>
	/// <param name="chatData"></param>
	public void RemoveSayHiChat(ChatData chatData)
	{
		if (chatData == null)
		{
			return;
		}

		for (int i = 0; i < SayHiChatList.Count; i++)
		{
			// A matching otherId also clears that user's cached message history through
			// RemoveChat.
			if (SayHiChatList[i].CurBaseInfo.otherId == chatData.CurBaseInfo.otherId)
			{
				SayHiChatList.Remove(chatData);
				RemoveChat(chatData.CurBaseInfo.otherId);
				break;
			}
		}
	}

	/// <summary>
	/// 获取未读的打招呼对话数
	/// </summary>
	/// <returns></returns>
	public int SayHiUnreadChatNumber()
	{
		int unreadCount = 0;
		foreach (ChatData chatData in SayHiChatList)
		{
			if (chatData.IsUnreadChat == true)
			{
				unreadCount++;
			}
		}

		return unreadCount;
	}

	public int SayHiUnreadMessageNumber()
	{
		int unreadCount = 0;
		foreach (ChatData chatData in SayHiChatList)
		{
			// Sums the cached new-message counts of every say-hi conversation, while
			// SayHiUnreadChatNumber counts conversations.
			unreadCount += Singleton<IMCacheModel>.Instance.NewMsgNumber(chatData.CurBaseInfo.otherId);
		}

		return unreadCount;
	}

	public void ClearSayHiUnreadChatNumber()
	{
		foreach (ChatData chatData in SayHiChatList)
		{
			if (chatData.IsUnreadChat == true)
			{
				// Each change is written back through RewriteChatListMsg so the cache matches the
				// list.
				chatData.IsUnreadChat = false;
				Singleton<IMCacheModel>.Instance.RewriteChatListMsg(chatData);
			}
		}
	}

	public void ResetSayHiUnreadChatNumber()
	{
		foreach (ChatData chatData in SayHiChatList)
		{
			// Sets the unread flag again only on conversations that still have new messages in the
			// cache.
			if (chatData.IsUnreadChat == false && Singleton<IMCacheModel>.Instance.NewMsgNumber(chatData.CurBaseInfo.otherId) > 0)
			{
				chatData.IsUnreadChat = true;
				Singleton<IMCacheModel>.Instance.RewriteChatListMsg(chatData);
			}
		}
	}

	/// <summary>
	/// 用户是否是打招呼对话用户
	/// </summary>
	/// <param name="imId"></param>
	/// <returns></returns>
	public bool IsSayHiChat(string imId)
	{
		foreach (ChatData chatData in SayHiChatList)
		{
			if (chatData.CurBaseInfo.otherId.Equals(imId)) return true;
		}

		return false;
	}

	public List<ChatData> FetchSayHiChat()
	{
		// Merges say-hi sessions from the account's session list. It skips entries without base
		// info and important notices, and adds only items flagged IsSayHi whose imId differs from
		// the current user's. It returns the live list, not a copy.
		var sessionList = Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(true);
		var count = sessionList.Count;

		if (count <= 0)
		{
			return SayHiChatList;
		}

		for (int i = 0; i < count; ++i)
		{
			var item = sessionList[i];

			if (item?.CurBaseInfo == null)
			{
				Debug.Log("消息类型 :" + item?.CurType);
				continue;
			}

			if (item.CurType == ChatType.ImportantNotice)
			{
				continue;
			}

			if (item.CurBaseInfo?.imId != null && Singleton<BaseModel>.Instance.imId != null && !item.CurBaseInfo.imId.Equals(Singleton<BaseModel>.Instance.imId) && item.IsSayHi)
			{
				AddSayHiChat(item);
			}
		}

		return SayHiChatList;
	}

	#endregion 他们刚打过招呼

	#region 拉取用户信息

	/// <summary>
	/// 根据imId 从字典获取数据
	/// 没有数据则向服务器拉取
	/// </summary>
	/// <param name="imId"></param>
	public void AsynFetchUserInfo(string imId, Action<UserVO> callback)
	{
		// Cache first. On a miss it fetches from the server and answers with the cached record, or
		// null when the fetch fails.
		var userInfo = GetUserDataByImid(imId);
		if (userInfo != null)
		{
			callback?.CanInvoke()?.Invoke(userInfo);
			return;
		}

		FetchUserInfo(imId, (bool x) =>
		{
			if (x)
			{
				userInfo = GetUserDataByImid(imId);
			}

			callback?.CanInvoke()?.Invoke(userInfo);
		});
	}

	#endregion 拉取用户信息

	#region 对话

	/// <summary>
	/// 删除对话记录
	/// </summary>
	/// <param name="imId"></param>
	public void RemoveChat(string imId)
	{
		// Clears the user's message history held in IMCacheModel.
		Singleton<IMCacheModel>.Instance.ClearOneMsgHistory(imId);
	}

	public void RemoveAllSayHiChat()
	{
		// Clears each conversation's history before emptying the list, since the ids come from the
		// list entries.
		for (int i = 0; i < SayHiChatList.Count; ++i)
		{
			RemoveChat(SayHiChatList[i].CurBaseInfo.otherId);
		}

		SayHiChatList.Clear();
	}

	#endregion 对话

	#region 注销


	public void DoLogout()
	{
		// Collections are cleared rather than replaced, so references held elsewhere stay valid
		// but empty.
		isRequestInterestOk = false;
		isRequestRecommendOk = false;
		friendsList.Clear();
		interestList.Clear();
		recommendNewList.Clear();
		recommendOldList.Clear();
		phoneList.Clear();

		allUserInfo.Clear();
		FriendListDic.Clear();
		BlackUserListed.Clear();
		SayHiChatList.Clear();
		chatListBgColor.Clear();
		NorrovelDebug.InfoWhite("取消注册云信事件");
	}

	#endregion 注销

	#region 刷新通讯录好友

	public void UpdatePhoneList(UserVO newData)
	{
		// Replaces the entry with the same numeric id; a user not already in phoneList is not
		// added.
		int index = phoneList.FindIndex(0, phoneList.Count,
			vo => vo.id == newData.id);
		if (index != -1)
		{
			phoneList[index] = newData;
		}
	}

	#endregion 刷新通讯录好友
}
