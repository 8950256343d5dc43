/// <summary>
/// Empty panel-data type that derives from UIPanelData and adds no members.
/// </summary>
public class BaseNewGameSceneUIData : UIPanelData
{
}
