/// <summary>
/// Carries the complaint reason id and the reported user into the complaint panel.
/// </summary>
public class UI_ComplaintPanelData : UIPanelData
{
    public int reasonId;
    public UserVO reportUserData;
    public bool NeedClear = true;
}
