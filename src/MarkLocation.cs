/// <summary>
/// 坐标信息
/// </summary>
public class MarkLocation
{
    public int x { get; set; }
    public int y { get; set; }

    public MarkLocation()
    {
    }

    public MarkLocation(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// 按阶级顺序获得坐标位置
    /// </summary>
    /// <param name="gridRowCount"></param>
    /// <returns></returns>
    public int GetPosWithHierarchy(int gridRowCount)
    {
        var posX = x + 1;
        var posY = y + 1;

        // Simplifies to x * gridRowCount + y, a zero-based row-major index; e.g. gridRowCount 5, x
        // 2, y 3 gives 3*5 - (5-4) - 1 = 13.
        var pos = posX * gridRowCount - (gridRowCount - posY) - 1;
        return pos;
    }
}
