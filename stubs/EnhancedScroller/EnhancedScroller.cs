// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller: EnhancedScroller, IEnhancedScrollerDelegate, EnhancedScrollerCellView and its delegates); written from the callers in src/.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    /// <summary>A cell of the list; dataIndex is the row it shows.</summary>
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;
        public int cellIndex;
        public int dataIndex;
        public bool active;
    }

    /// <summary>
    /// A list whose cells come from the delegate's GetCellView. ReloadData asks the delegate for every
    /// row and lays the cells one after another in the container (all rows are built; nothing is culled).
    /// </summary>
    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate { get; set; }
        public RectTransform container;
        public float spacing;

        public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;
        public CellViewWillRecycleDelegate cellViewWillRecycle;
        public ScrollerScrolledDelegate scrollerScrolled;

        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
        readonly List<float> offsets = new List<float>();
        float scrollPosition;

        public int NumberOfCells => Delegate == null ? 0 : Delegate.GetNumberOfCells(this);
        /// <summary>
        /// In this stub ScrollSize is the full length of all cells plus spacing, while
        /// EnhancedScroller subtracts the visible area of the scroll rect, so the last rows cannot
        /// be scrolled to the top there.
        /// </summary>
        public float ScrollSize { get; private set; }

        public float ScrollPosition
        {
            get => scrollPosition;
            set
            {
                scrollPosition = Mathf.Max(0, Mathf.Min(value, ScrollSize));
                // val is always Vector2.zero here, whereas EnhancedScroller passes the scroll
                // rect's value; setting the position here also moves no cell.
                scrollerScrolled?.Invoke(this, Vector2.zero, scrollPosition);
            }
        }

        Transform Container => container != null ? (Transform)container : transform;

        /// <summary>Makes a cell from the prefab under the container.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // This always instantiates a new cell, while EnhancedScroller first reuses a recycled
            // cell with the same cellIdentifier.
            var cell = Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
            cell.transform.SetParent(Container, false);
            cell.cellIdentifier = cellPrefab.cellIdentifier;
            return cell;
        }

        public void ReloadData(float scrollPositionFactor = 0)
        {
            foreach (var c in cells)
            {
                if (c == null) continue;
                cellViewWillRecycle?.Invoke(c);
                // Cells are destroyed here rather than kept in a pool for reuse as
                // EnhancedScroller does, so each ReloadData builds every cell anew.
                Destroy(c.gameObject);
            }
            cells.Clear();
            offsets.Clear();
            float offset = 0;
            int n = NumberOfCells;
            for (int i = 0; i < n; i++)
            {
                offsets.Add(offset);
                offset += Delegate.GetCellViewSize(this, i) + (i < n - 1 ? spacing : 0);
                var cell = Delegate.GetCellView(this, i, i);
                if (cell == null) continue;
                cell.dataIndex = i;
                cell.cellIndex = i;
                cell.active = true;
                cell.transform.SetParent(Container, false);
                cells.Add(cell);
                cellViewVisibilityChanged?.Invoke(cell);
            }
            ScrollSize = offset;
            ScrollPosition = scrollPositionFactor * ScrollSize;
        }

        public float GetScrollPositionForDataIndex(int dataIndex)
        {
            return dataIndex >= 0 && dataIndex < offsets.Count ? offsets[dataIndex] : 0;
        }

        public void JumpToDataIndex(int dataIndex)
        {
            ScrollPosition = GetScrollPositionForDataIndex(dataIndex);
        }
    }
}
