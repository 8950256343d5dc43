/// <summary>
/// Panel data that carries face data as a string.
/// </summary>
public class UI_AvatarDetectPanelData : UIPanelData
{
    public string faceData;
}
