/// <summary>
/// 标记的数据
/// </summary>
public class MarkData : BaseData
{
    /// <summary>
    /// 动作
    /// </summary>
    public MineData.RoundMarkAction action { get; set; }

    /// <summary>
    /// 标记的位置
    /// </summary>
    public MarkLocation location { get; set; }

    /// <summary>
    /// Leaves location null and action at its enum default.
    /// </summary>
    public MarkData()
    {
    }

    /// <summary>
    /// Calls BaseData's parameterless constructor, so no id is passed to the base.
    /// </summary>
    public MarkData(MineData.RoundMarkAction action, MarkLocation location)
    {
        this.action = action;
        this.location = location;
    }

    /// <summary>
    /// Same as the two-argument form, but also forwards id to the BaseData constructor.
    /// </summary>
    public MarkData(int id, MineData.RoundMarkAction action, MarkLocation location) : base(id)
    {
        this.action = action;
        this.location = location;
    }

    /// <summary>
    /// 判断当前是否已标雷
    /// </summary>
    /// <returns></returns>
    public bool IsMarked()
    {
        // Only MarkMine counts as marked; None and every other action give false.
        if (action == MineData.RoundMarkAction.None)
        {
            return false;
        }

        if (action == MineData.RoundMarkAction.MarkMine)
        {
            return true;
        }

        return false;
    }
}
