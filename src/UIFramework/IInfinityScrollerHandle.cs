/*
 * Data-source contract through which InfinityScrollView asks its owner how many rows exist, how
 * tall each row is and which cell view draws each row.
 */
namespace Norrovel.InfinityScrollView
{
    /// <summary>
    /// InfinityScrollView 的数据源：给出行数、每行高度和每行的 cell。
    /// </summary>
    public interface IInfinityScrollerHandle
    {
        int GetNumberOfCells(InfinityScrollView scroller);

        float GetCellViewSize(InfinityScrollView scroller, int dataIndex);

        InfinityScrollCellView GetCellView(InfinityScrollView scroller, int dataIndex);
    }
}
