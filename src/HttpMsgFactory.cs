/// <summary>
/// Builds the room-join JSON body by string concatenation; roomid defaults to 0.
/// </summary>
public class HttpMsgFactory
{
    public static string JoinRoomMsg(long groupId, int roomType, long roomid = 0)
    {
        return "{\"groupId\":" + groupId + ",\"roomType\":" + roomType + ",\"roomId\":" + roomid + "}";
    }
}
