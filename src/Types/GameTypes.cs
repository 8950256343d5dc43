namespace Game.Beast
{
    /// <summary>
    /// 斗兽棋的阵营颜色：先手为红方
    /// </summary>
    public enum ColorType
    {
        Red = 0,
        Blue = 1
    }

    /// <summary>
    /// 动物，从小到大排列：序号大的吃序号小的（鼠吃象除外），也是 BeastHelper.Animals 的下标
    /// </summary>
    public enum AnimalType
    {
        Mouse = 0,
        Rat = Mouse,
        Cat = 1,
        Dog = 2,
        Wolf = 3,
        Leopard = 4,
        Tiger = 5,
        Lion = 6,
        Elephant = 7
    }

    /// <summary>
    /// 行动类型：翻牌、移动
    /// </summary>
    public enum JungleActionType
    {
        Flip = 1,
        Move = 2
    }

    /// <summary>
    /// 行动结果：翻牌；吃子、被吃、同归于尽
    /// </summary>
    public enum JungleStatus
    {
        Flip = 0,
        Kill = 1,
        Killed = 2,
        Tie = 3
    }

    /// <summary>
    /// 棋局结果
    /// </summary>
    public enum GameResult
    {
        None,
        RedWin,
        BlueWin,
        Tie
    }

    /// <summary>
    /// 结束方式：正常结束、认输
    /// </summary>
    public enum GameOverType
    {
        Normal,
        GiveUp
    }
}

namespace HotFix
{
    /// <summary>
    /// 补丁与当前应用版本比对的结果：版本一致才使用，否则删除
    /// </summary>
    public enum PatchState
    {
        Use,
        Delete
    }
}

/// <summary>
/// 新游戏房间状态（RoomInfo.status，同 RoomState.GameReady、GameStart）：准备中、游戏开始
/// </summary>
public enum NewGameState
{
    PrepareGame = 2,
    StartGame = 3
}

/// <summary>
/// BaseModel.gameType 的取值
/// </summary>
public static class GameTypeDefine
{
    /// <summary>
    /// 快速匹配（吸血鬼跑酷）；好友约战为 2
    /// </summary>
    public const int MatchVampire = 1;
}

/// <summary>
/// 跑酷角色 Animator 的层：下半身为基础层，上半身叠在上面
/// </summary>
public enum SkeletonAnimationLayer
{
    LowerBody = 0,
    UpperBody = 1
}

/// <summary>
/// 动画帧事件配置
/// </summary>
public class AnimationEventConfig
{
    /// <summary>
    /// RunningAnimationEventConfig.Paramtype：1 int，2 float，3 string
    /// </summary>
    public enum ParamType
    {
        Int = 1,
        Float = 2,
        String = 3
    }
}
