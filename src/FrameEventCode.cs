using Google.Protobuf.Reflection;

public enum FrameEventCode
{
    /// <summary>
    /// Values are explicit, 30 and 31. Do not renumber them.
    /// </summary>
    ADD_COIN_ACTION = 30, //加认知币动作 (加点落下动作)
    
    CREATE_MONSTER_ACTION = 31 //创建怪物动作
}
