/*
 * Defines a message whose payload carries only a user ID; TestInstance fills that ID from
 * MineData.Me.
 */
using UnityEngine;

public class DefaultMessage : MessageData<DefaultData>
{
    public DefaultMessage(string type, ExtendData extend, DefaultData data) : base(type, extend, data)
    {
        
    }
}

public class DefaultData
{
    public int userId { get; set; }

    public static DefaultData TestInstance()
    {
        var defaultData = new DefaultData
        {
            userId = MineData.Me.userId
        };
        return defaultData;
    }
}
