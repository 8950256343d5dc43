using UnityEngine;

/// <summary>
/// 游戏的常量
/// </summary>
public class GameConst
{
    /// <summary>
    /// 地图格子宽度
    /// </summary>
    public const int TILE_WIDTH = 128;

    /// <summary>
    /// 地图格子高度
    /// </summary>
    public const int TILE_HEIGHT = 128;

    /// <summary>
    /// 玩家初始经验值数
    /// </summary>
    public const int PLAYER_INIT_EXP = 0;

    /// <summary>
    /// 玩家初始金币数
    /// </summary>
    public const int PLAYER_INIT_COINS = 0;

    /// <summary>
    /// 玩家初始钻石数
    /// </summary>
    public const int PLAYER_INIT_DIAMOND = 0;

    /// <summary>
    /// 升级所需经验值
    /// </summary>
    public const int UPGRADE_NEED_EXP = 50;
}
