/// <summary>
/// Panel data carrying the id of the user whose medals are shown.
/// </summary>
public class UI_MedalWallPanelData : UIPanelData
{
    public long userId;
}
