using System.Collections.Generic;

/// <summary>
/// Pop-up notice. No JsonProperty attributes here, so the member names themselves must match the
/// incoming keys.
/// </summary>
public class BaseNotification : ParentNotification
{
	/// <summary>
	/// 业务类型
	/// </summary>
	public string bizType { set; get; }

	/// <summary>
	/// 跳转链接
	/// </summary>
	public string schemaUrl { get; set; }

	/// 展示策略
	public string showStrategy { set; get; }

	/// <summary>
	/// 展示优先级
	/// </summary>
	public int showPriority { set; get; }

	/// <summary>
	/// 自动隐藏时间
	/// </summary>
	public long showDurationMs { set; get; }

	/// <summary>
	/// 展示间隔时间
	/// </summary>
	public long showIntervalMs { set; get; }

	/// <summary>
	/// 接收消息延迟时间
	/// </summary>
	public long showDelayMs { set; get; }

	/// <summary>
	/// 消息发送时间（ 格式为 UNIX epoch ，精确到ms）
	/// </summary>
	public long sendTimestamp { set; get; }

	/// <summary>
	/// 消息过期时间
	/// </summary>
	public long expireTimestamp { set; get; }

	/// <summary>
	///<para>非允许显示场景集合，默认值为空</para>
	///<para>1. Login：登录页面</para>
	///<para>2. LobbyMainList: 大厅列表</para>
	///<para>3. LobbyGameList: 大厅游戏列表</para>
	///<para>4. LobbyMe：大厅“我的”页面，除头像以及昵称外所有处</para>
	///<para>5. RoomInGame：游戏房间</para>
	///<para>6. GameGoldLevelList: 游戏中金币等级场列表</para>
	///<para>7. GameRoomLevelList: 游戏中房间等级场列表</para>
	///<para>8. GameDiamondLevelList: 游戏中钻石等级场列表</para>
	///<para>9.	GameFriendRoom: 亲友群列表</para>
	///<para>10. GameFriendInRoom: 游戏中亲友群牌桌列表</para>
	///<para>11. RoomGaming: 游戏房间内</para>
	///<para>12. RoomAgree: 点赞页面</para>
	///<para>13. RoomResult: 结算页面</para>
	///<para>14. RankBullfight: 牛牛排行榜</para>
	///<para>16. RankUno: Uno排行榜</para>
	///<para>17. RankDouDiZhu: 斗地主排行榜</para>
	///<para>18. AchievementList: 成就列表</para>
	///<para>19. RealnameAuthentication: 一年一度防沉迷</para>
	///<para>20. HuDongBar: 互动切换区域</para>
	///<para>21. ClubManager: 俱乐部管理</para>
	///<para>22. ClubFriendList: 亲友圈列表</para>
	///<para>23. Paodekuai: 跑得快游戏</para>
	///<para>24. Uno: Uno游戏</para>
	///<para>25. Doudizhu: 斗地主游戏</para>
	///<para>26. Majiang:麻将游戏</para>
	///<para>27. 自定义任意场景之间下划线，Customize_A_B_C</para>
	///<para>28. Niuniu: 牛牛游戏</para>
	///<para>备注：数字里没有Test，所以*数字会超出接下来的代码范围</para>
	///</summary>
	public List<string> notAllowShowScenes { get; set; }

	/// <summary>
	///<para>允许显示场景集合,默认值为全部可展示</para>
	///<para>1. Login：登录页面</para>
	///<para>2. LobbyMainList: 大厅列表</para>
	///<para>3. LobbyGameList: 大厅游戏列表</para>
	///<para>4. LobbyMe：大厅“我的”页面，除头像以及昵称外所有处</para>
	///<para>5. RoomInGame：游戏房间</para>
	///<para>6. GameGoldLevelList: 游戏中金币等级场列表</para>
	///<para>7. GameRoomLevelList: 游戏中房间等级场列表</para>
	///<para>8. GameDiamondLevelList: 游戏中钻石等级场列表</para>
	///<para>9.	GameFriendRoom: 亲友群列表</para>
	///<para>10. GameFriendInRoom: 游戏中亲友群牌桌列表</para>
	///<para>11. RoomGaming: 游戏房间内</para>
	///<para>12. RoomAgree: 点赞页面</para>
	///<para>13. RoomResult: 结算页面</para>
	///<para>14. RankBullfight: 牛牛排行榜</para>
	///<para>16. RankUno: Uno排行榜</para>
	///<para>17. RankDouDiZhu: 斗地主排行榜</para>
	///<para>18. AchievementList: 成就列表</para>
	///<para>19. RealnameAuthentication: 一年一度防沉迷</para>
	///<para>20. HuDongBar: 互动切换区域</para>
	///<para>21. ClubManager: 俱乐部管理</para>
	///<para>22. ClubFriendList: 亲友圈列表</para>
	///<para>23. Paodekuai: 跑得快游戏</para>
	///<para>24. Uno: Uno游戏</para>
	///<para>25. Doudizhu: 斗地主游戏</para>
	///<para>26. Majiang:麻将游戏</para>
	///<para>27. 自定义任意场景之间下划线，Customize_A_B_C</para>
	///<para>28. Niuniu: 牛牛游戏</para>
	///<para>备注：数字里没有Test，所以*数字会超出接下来的代码范围</para>
	///</summary>
	public List<string> allowShowScenes { get; set; }
}
