/*
 * Holds a batch of per-room state records together with the client environment header sent
 * alongside them.
 */
using System.Collections.Generic;
public class GroupRoomState
{
    public List<GroupRoomStateData> list;
    public HttpHead clientEnv;
}
public class GroupRoomStateData
{
    public int gameId;
    public long groupId;
    public string msgId;
    public long roomId;
    public int status;
    public int gameType;

}
