/// <summary>
/// Keep UI event ids below GameEventID so the two ranges do not overlap.
/// </summary>
public static class EventID
{
    /// <summary>
    /// UI事件，开始为0
    /// </summary>
   public const int UIEventID = 0;

    /// <summary>
    /// 场景事件，开始为1000
    /// </summary>
    public const int GameEventID = 1000;
}
