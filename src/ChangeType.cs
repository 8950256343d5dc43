/*
 * Protobuf enum whose OriginalName attributes give each member's name as written in the proto
 * definition.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

public enum ChangeType //操作类型
{
    [OriginalName("MOVE")] //位移
    Move = 1,

    //战斗
    [OriginalName("ATTACK")] //攻击
    Attack = 2,

    [OriginalName("BE_ATTACKED")] //被击
    BeAttacked = 3,

    [OriginalName("ADD_COIN")] //添加金币
    AddCoin = 4,

    [OriginalName("PICK_COIN")] //检取金币
    PickCoin = 5
}
