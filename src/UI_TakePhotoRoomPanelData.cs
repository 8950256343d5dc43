/// <summary>
/// Panel data for a photo room; userId defaults to -1 when not set.
/// </summary>
public class UI_TakePhotoRoomPanelData : UIPanelData
{

    public long id;
    public long roomId;
    public long userId = -1;
    public TakePhotoSceneInfo info;
    public RoomState state;
    public string bgImgUrl;
    public string from;
}
