/*
 * Shows a long list inside a Unity ScrollRect while keeping only the visible cells as live
 * objects. A handle supplies the cell count, each cell's size and its view; _Resize turns the
 * sizes into running end offsets and sizes the container, and _ResetVisibleCellViews
 * binary-searches those offsets for the range on screen, recycling cells that left it and adding
 * cells that entered. Two padder elements at the ends of the layout group stand in for the hidden
 * cells so the content keeps its full length. Awake must run before ReloadData, which rebuilds
 * everything and returns to the start.
 */
namespace Norrovel.InfinityScrollView
{
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;

    [RequireComponent(typeof(ScrollRect))]
    public class InfinityScrollView : MonoBehaviour
    {
        #region Public Properties
        /// <summary>
        /// While this is null the list counts as empty, and ReloadData only recycles cells.
        /// </summary>
        public IInfinityScrollerHandle handle { get; set; }
        public float spacing;
        public RectOffset padding;
        public RectTransform Container;
        /// <summary>
        /// Raised on every ScrollRect value change with the raw normalized value and the clamped
        /// pixel position, before the visible cells are refreshed.
        /// </summary>
        public event System.Action<InfinityScrollView, Vector2, float> scrollerScrolled;
		public ScrollRect ScrollRect
		{
			get
			{
				return _scrollRect;
			}
		}
		public float ScrollRectSize
		{
			get 
			{
				if (_scrollRect.vertical)
					return _viewportRect.rect.height;
				return _viewportRect.rect.width;
			}
		}
        public int NumberOfCells
        {
            get 
            {
                if (handle == null) return 0;
                return handle.GetNumberOfCells(this);
            }
        }
		public float ScrollPosition
		{
			get
			{
				return _scrollPosition;
			}
			set
			{
				// The upper bound is where the last cell starts, not where the content ends: with
				// three cells of 100, spacing 10 and no padding the offsets are 100, 210, 320 and
				// the bound is 210 + 10 = 220.
				value = Mathf.Clamp(value, 0, GetScrollPositionForCellViewIndex(_cellViewSizeArray.Count - 1,true));
				if ( _scrollPosition != value )
				{
					_scrollPosition = value;

					// Vertical normalized position is 1 at the top, so it is inverted; horizontal
					// starts at 0 on the left.
					if (_scrollRect.vertical)
						_scrollRect.verticalNormalizedPosition = 1 -  _scrollPosition / ScrollSize;
					else
						_scrollRect.horizontalNormalizedPosition = _scrollPosition / ScrollSize;
				}
			}
		}

        /// <summary>
        /// How far the content can move: content length minus viewport length, floored at 0 when
        /// everything fits.
        /// </summary>
        public float ScrollSize
        {
            get 
            {
                if (_scrollRect.vertical)
                    return  Mathf.Max(_scrollRect.content.rect.height - _viewportRect.rect.height , 0);
                return Mathf.Max(_scrollRect.content.rect.width -  _viewportRect.rect.width , 0);
            }
        }

		public int StartCellDataIndex { get { return _activeCellViewsStartIndex; } }
		public int EndCellDataIndex { get { return _activeCellViewsEndIndex; } }


        #endregion Public Properties

        #region Mono

        /// <summary>
        /// Builds the layout once: a container with a layout group for the scroll direction, two
        /// padders as its first and last children, and a hidden parent for pooled cells. Cells are
        /// later placed between the padders by sibling index, so that child order must be kept.
        /// </summary>
        private void Awake()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _viewportRect = _scrollRect.viewport.GetComponent<RectTransform>();

			GameObject go;

			// container
			if (Container == null)
			{
                go = new GameObject("Scroll Area", typeof(RectTransform));

                go.transform.SetParent(_scrollRect.content != null ? _scrollRect.content : _viewportRect);
                Container = go.GetComponent<RectTransform>();
			}
			else
			{
				Container.name = "Scroll Area";
			}

            // 滑动方向
            if (_scrollRect.vertical)
            {
                Container.gameObject.AddComponent<VerticalLayoutGroup>();
                Container.anchorMin = new Vector2(0f, 1);
                Container.anchorMax = new Vector2(1, 1);
                Container.pivot = new Vector2(0.5f, 1);
            }
            else if (_scrollRect.horizontal)
            {
                Container.gameObject.AddComponent<HorizontalLayoutGroup>();
                Container.anchorMin = new Vector2(0, 0);
                Container.anchorMax = new Vector2(0, 1);
                Container.pivot = new Vector2(0, 0.5f);
            }
            else
            {
                // Without a direction no layout group is added, and returning here leaves the
                // padders, pool and scroll listener unset.
                Debug.LogError("滑动方向未设置,请在 ScrollRect 中 确认");
                return;
            }

            // 滑动块
            Container.offsetMax = Vector2.zero;
			Container.offsetMin = Vector2.zero;
			Container.localPosition = Vector3.zero;
			Container.localRotation = Quaternion.identity;
			Container.localScale = Vector3.one;


			// Otherwise the container sits inside the existing content, and its local offset is
			// accounted for in JumpToDataIndex and the range calculation.
			if (_scrollRect.content == null)
            {
                _scrollRect.content = Container;
			}
						
			// The layout group's spacing is what separates cells on screen; the size arrays add
			// the same spacing so the offsets match the layout.
			_layoutGroup = Container.GetComponent<HorizontalOrVerticalLayoutGroup>();
			_layoutGroup.spacing = spacing;
			_layoutGroup.padding = padding;
			_layoutGroup.childAlignment = TextAnchor.UpperLeft;
			_layoutGroup.childForceExpandHeight = true;
			_layoutGroup.childForceExpandWidth = true;
			
			// First Padder
			go = new GameObject("First Padder", typeof(RectTransform), typeof(LayoutElement));
			go.transform.SetParent(Container, false);
			_firstPadder = go.GetComponent<LayoutElement>();

			// last Padder
			go = new GameObject("Last Padder", typeof(RectTransform), typeof(LayoutElement));
			go.transform.SetParent(Container, false);
			_lastPadder = go.GetComponent<LayoutElement>();
			
			// Recycled cells container
			go = new GameObject("Recycled Cells", typeof(RectTransform));
			go.transform.SetParent(_scrollRect.transform, false);
			_recycledCellViewContainer = go.GetComponent<RectTransform>();
			// The pool parent is inactive, so recycled cells moved under it are hidden without
			// being destroyed.
			_recycledCellViewContainer.gameObject.SetActive( false);

            _scrollRect.onValueChanged.AddListener(_ScrollRect_OnValueChanged);
        }

        /// <summary>
        /// Converts the normalized value to pixels, e.g. vertical with ScrollSize 500 and y 0.7
        /// gives 150, clamps it like the setter, notifies listeners, then refreshes which cells
        /// exist.
        /// </summary>
        private void _ScrollRect_OnValueChanged(Vector2 val)
        {

            
            if (_scrollRect.vertical)
                _scrollPosition = (1f - val.y) * ScrollSize;
            else
                _scrollPosition = val.x * ScrollSize;

            _scrollPosition = Mathf.Clamp(_scrollPosition, 0, GetScrollPositionForCellViewIndex(_cellViewSizeArray.Count - 1, true));

            if (scrollerScrolled != null)
                scrollerScrolled(this, val , _scrollPosition);

            _ResetVisibleCellViews();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a pixel position along the scroll axis, leading padding included: with isBefore
        /// the start of the cell after its spacing, otherwise its end. An index past the offsets
        /// gives -1, an empty list 0.
        /// </summary>
        public float GetScrollPositionForCellViewIndex(int cellViewIndex, bool isBefore)
        {
            if (NumberOfCells == 0)
                return 0;

            if (cellViewIndex < 0)
                cellViewIndex = 0;
            if (cellViewIndex == 0 & isBefore )
                return 0;
            if (cellViewIndex < _cellViewOffsetArray.Count)
            {
                if (isBefore)
                   return _cellViewOffsetArray[cellViewIndex - 1] + spacing + (_scrollRect.vertical ? padding.top : padding.left);
                return _cellViewOffsetArray[cellViewIndex] + (_scrollRect.vertical ? padding.top : padding.left);
            }
            return -1f;
        }

		public void ReloadData()
		{
			// recycle all cell views
			_RecycleAllCells();	
			if (handle != null)
				_Resize(false);

		}


		/// <summary>
		/// Reuses a pooled view with the same cellIdentifier if there is one, else makes a copy of
		/// the prefab parented to the container.
		/// </summary>
		public InfinityScrollCellView GetCellView(InfinityScrollCellView cellPrefab)
        {
			InfinityScrollCellView cellView = _GetRecycledCellView(cellPrefab);
			if (cellView == null)
			{
                cellView = Instantiate<GameObject>(cellPrefab.gameObject).GetComponent<InfinityScrollCellView>();
                cellView.transform.SetParent( Container);
                cellView.transform.localPosition = Vector3.zero;
                cellView.transform.localRotation = Quaternion.identity;
            }
			return cellView;
		}
		/// <summary>
		/// Scrolls so the given cell's start is at the top or left edge; with useSpacing the
		/// spacing before it shows too. The callback runs at once, whether or not the position
		/// changed.
		/// </summary>
		public void JumpToDataIndex(int dataIndex, bool useSpacing = true, System.Action jumpComplete = null)
		{
			float pos = GetScrollPositionForCellViewIndex(dataIndex,true);
			if (useSpacing)
				pos = Mathf.Clamp(pos - spacing,0, GetScrollPositionForCellViewIndex(_cellViewSizeArray.Count - 1, true));

			if (!_ScrollContentIsContainer)
				pos -= _scrollRect.vertical ? Container.localPosition.y : Container.localPosition.x; 

			if (pos == _scrollPosition)
			{
                if(jumpComplete!=null)
                jumpComplete();

                return;
			}

            ScrollPosition = pos;
            if (jumpComplete != null)
                jumpComplete();
		}
		#endregion

		#region Private Methods

        /// <summary>
        /// Takes the first pooled view with a matching identifier out of the pool, so one view is
        /// not handed out twice.
        /// </summary>
        private InfinityScrollCellView _GetRecycledCellView(InfinityScrollCellView cellPrefab)
        {
            for (int i = 0; i < _recycledCellViews.Count; i++)
            {
                if (_recycledCellViews[i].cellIdentifier == cellPrefab.cellIdentifier)
                {
                    return _recycledCellViews.RemoveAt(i);
                }
            }

            return null;
        }

        /// <summary>
        /// Order matters: sizes feed the offsets, the offsets give the container length (last
        /// offset plus both paddings) and the visible range, and only then is the scroll position
        /// set, since the setter clamps against the new offsets.
        /// </summary>
        private void _Resize(bool keepPosition)
        {
			float pos = _scrollPosition;

			// recalculate cell view sizes
			_cellViewSizeArray.Clear();
			_AddCellViewSizes();

			// recalculate our cell view offsets
			_CalculateCellViewOffsets();

			// update scroll area width/height
			if (_scrollRect.vertical)
				// update the vertical scroll area height
				Container.sizeDelta = new Vector2(Container.sizeDelta.x, (_cellViewOffsetArray.Count > 0 ? _cellViewOffsetArray.Last : 0.0f) + padding.top + padding.bottom);
			else
				// update the horizontal scroll area width
				Container.sizeDelta = new Vector2((_cellViewOffsetArray.Count > 0 ? _cellViewOffsetArray.Last : 0.0f) + padding.left + padding.right, Container.sizeDelta.y);

			// jump to the correct position
			_ResetVisibleCellViews();

			if (keepPosition)
				ScrollPosition = pos;
			else
				ScrollPosition = 0 ;

		}

		// 更新可见 cell view
		private void _ResetVisibleCellViews()
		{
			// Recycles active cells outside the new range, adds missing cells before the first
			// survivor and after the last, then stores the range and resizes the padders.
			int startIndex, endIndex;
			_CalculateCurrentActiveCellRange(out startIndex, out endIndex);

			// recycle the cells that fall outside this range
			int i = 0;
			remainingCellIndices.Clear();

			// The index only advances when a cell stays, because recycling removes the current
			// cell and shifts the rest down.
			while (i < _activeCellViews.Count)
			{
				if (_activeCellViews[i].dataIndex < startIndex || _activeCellViews[i].dataIndex > endIndex)
				{
					// this cell fell outside of our new range, recycle it
					_RecycleCell(_activeCellViews[i]);
				}
				else
				{
					// remember which cells survived
					remainingCellIndices.Add(_activeCellViews[i].dataIndex);
					i++;
				}
			}
		
			// add any new cells that were added to our range
			if (remainingCellIndices.Count == 0)
			{
				for (i = startIndex; i <= endIndex; ++i)
				{
					_AddCellView(i, true);
				}
			}
			else
			{
				// Walking down while inserting at the front keeps the active list in ascending
				// data order. Example: survivors 4 to 6 and new range 2 to 7 add 3 then 2 at the
				// front and 7 at the back.
				for (i = endIndex; i >= startIndex; --i)
				{
					if (i < remainingCellIndices.First)
					{
						_AddCellView(i, false);
					}
				}
				for (i = startIndex; i <= endIndex; ++i)
				{
					if (i > remainingCellIndices.Last )
					{
						_AddCellView(i, true);
					}
				}
			}

			_activeCellViewsStartIndex = startIndex;
			_activeCellViewsEndIndex = endIndex;

			// adjust padders if needed
			_SetPadders();
		}
		
		private void _SetPadders()
		{
			// dont touch if theres no cell views
			if(NumberOfCells ==0)
                return;
			
			// adjust first padder to preserve correct spacing, sizing, and scroll area bounds
			float firstPadderSize =  _cellViewOffsetArray[_activeCellViewsStartIndex] - _cellViewSizeArray[_activeCellViewsStartIndex];
			// The first padder fills the space before the first active cell, the last the space
			// after the last one. With offsets 100, 210, 320 and only cell 1 active: 210 - 110 =
			// 100 and 320 - 210 = 110; a size of 0 hides the padder.
			float lastPadderSize = _cellViewOffsetArray.Last - _cellViewOffsetArray[_activeCellViewsEndIndex];
			
			if (_scrollRect.vertical)
			{
				_firstPadder.minHeight = firstPadderSize;
				_firstPadder.gameObject.SetActive(_firstPadder.minHeight > 0);
				_lastPadder.minHeight = lastPadderSize;
				_lastPadder.gameObject.SetActive(_lastPadder.minHeight > 0);
			}
			else
			{
				_firstPadder.minWidth = firstPadderSize;
				_firstPadder.gameObject.SetActive(_firstPadder.minWidth > 0);
				_lastPadder.minWidth = lastPadderSize;
				_lastPadder.gameObject.SetActive(_lastPadder.minWidth > 0);
			}
		}
	        
		// add a cell view to the beginning or end of the active cell view list
		private void _AddCellView(int dataIndex, bool isLast)
		{
			if(NumberOfCells ==0)
                return;

			InfinityScrollCellView cellView = handle.GetCellView( this, dataIndex);
			cellView.dataIndex = dataIndex;
			cellView.active = true;

            cellView.transform.SetParent(Container, false);
            // make sure scale is 1
            cellView.transform.localScale = Vector3.one;

			// Each size after the first includes the spacing before it, which the layout group
			// adds itself, so it is taken off: size 110 with spacing 10 gives a layout size of
			// 100.
			LayoutElement le = cellView.GetComponent<LayoutElement>();
			if(le == null)
				le = cellView.gameObject.AddComponent<LayoutElement>();
						
			// Set the cell view's size in the layout element
			if(_scrollRect.vertical)
				le.minHeight = (_cellViewSizeArray[dataIndex] - (dataIndex > 0 ? _layoutGroup.spacing : 0));
			else
				le.minWidth = (_cellViewSizeArray[dataIndex] - (dataIndex > 0 ? _layoutGroup.spacing : 0));

			// After SetParent the cell is the last child, so childCount - 2 puts it just before
			// the last padder, and index 1 just after the first padder.
			if ( isLast )
				_activeCellViews.Add(cellView);
			else
				_activeCellViews.AddStart(cellView);

			// put it at the end if its our last cell view, else put it after the first padder
			if(isLast)
				cellView.transform.SetSiblingIndex(Container.childCount - 2);
			else
				cellView.transform.SetSiblingIndex(1);
		}

		/// <summary>
		/// Example: position 150 and a 200 high viewport with offsets 100, 210, 320 give start 1
		/// and end 2, since 350 lies past every offset and maps to the last index.
		/// </summary>
		private void _CalculateCurrentActiveCellRange(out int startIndex, out int endIndex)
		{
			startIndex = 0;
			endIndex = 0;
			
			// calculate our start position for our cells based on our scrolling position
			float startPosition = _scrollPosition;
			
			// adjust if our layout group is not our scroll rect content;
			if (!_ScrollContentIsContainer)
				startPosition += _scrollRect.vertical ? Container.localPosition.y : Container.localPosition.x;
			
			// calculate our end position
			float endPosition = _scrollPosition + (_scrollRect.vertical ? _viewportRect.rect.height : _viewportRect.rect.width);
			
			// calculate our start and end indices within the cell view array
			startIndex = GetCellViewIndexAtPosition(startPosition );
			endIndex   = GetCellViewIndexAtPosition(endPosition );
		}


		public int GetCellViewIndexAtPosition(float position)
		{
			return _GetCellIndexAtPosition( position, 0, _cellViewOffsetArray.Count - 1);
		}

		// perform a binary search on the cell view offset array
		private int _GetCellIndexAtPosition(float position, int startIndex, int endIndex)
		{
			// Finds the first index whose end offset plus leading padding reaches the position; a
			// position past all offsets yields the last index, and an empty array yields 0.
			if (startIndex >= endIndex)
                return startIndex;

            int mid = (startIndex + endIndex) / 2;
			if (_cellViewOffsetArray[mid] + (_scrollRect.vertical ? padding.top : padding.left) >= position)
				return _GetCellIndexAtPosition(position, startIndex, mid);
			else
				return _GetCellIndexAtPosition(position, mid + 1, endIndex);
		}
		
		// add a cell view to the end and grab its size
		private float _AddCellViewSizes()
		{
			// With three cells of 100 and spacing 10 the sizes are 100, 110, 110 and the total is
			// 320.
			float size = 0;
			for (int i = 0; i < NumberOfCells; ++i)
			{
				_cellViewSizeArray.Add(handle.GetCellViewSize(this , i)+ (i == 0 ? 0 : _layoutGroup.spacing));
				size += _cellViewSizeArray[_cellViewSizeArray.Count - 1];
			}
			return size;
		}
		
		/// <summary>
		/// Each entry is the running sum, i.e. where that cell ends: sizes 100, 110, 110 give 100,
		/// 210, 320.
		/// </summary>
		private void _CalculateCellViewOffsets()
		{
			_cellViewOffsetArray.Clear();
			float offset = 0;
			for (int i = 0; i < _cellViewSizeArray.Count; ++i)
			{
				offset += _cellViewSizeArray[i];
				_cellViewOffsetArray.Add(offset);
			}
		}

		// recycle all active cells
		private void _RecycleAllCells()
		{
			// Loops on Count because each recycle removes the front cell.
			while (_activeCellViews.Count > 0)
			{
				_RecycleCell(_activeCellViews[0]);
			}
			
			_activeCellViewsStartIndex = 0;
			_activeCellViewsEndIndex = 0;
		}
		
		/// <summary>
		/// The view stays alive under the inactive pool parent and is reset, ready to be handed out
		/// again.
		/// </summary>
		private void _RecycleCell(InfinityScrollCellView cellView)
		{
			// remove cell view from from active list
			_activeCellViews.Remove(cellView);
			
			// add the cell view to our recycled cell view list
			_recycledCellViews.Add(cellView);
			
			// move cell view to our recyled cell view container, so we can
			// recycle it later in the same parent
			cellView.transform.SetParent(_recycledCellViewContainer);
			
			// tell our cell view that it is being recycled
			cellView.Reset();
		}

        private bool _ScrollContentIsContainer { get { return _scrollRect.content == Container; } }
        #endregion Private Methods

        #region Private Members

        private ScrollRect _scrollRect;
        private RectTransform _viewportRect;

		// other member variables
		private HorizontalOrVerticalLayoutGroup _layoutGroup;
		private LayoutElement _firstPadder;
		private LayoutElement _lastPadder;
		private RectTransform _recycledCellViewContainer;

        // cell view lists
        private ScrollListDS<InfinityScrollCellView> _recycledCellViews = new ScrollListDS<InfinityScrollCellView>();
        /// <summary>
        /// Kept in ascending dataIndex order; _ResetVisibleCellViews relies on the first and last
        /// entries being the lowest and highest.
        /// </summary>
        private ScrollListDS<InfinityScrollCellView> _activeCellViews = new ScrollListDS<InfinityScrollCellView>();

        //array containing the size (width/height) of all cell views
        private ScrollListDS<float> _cellViewSizeArray = new ScrollListDS<float>();

        // array containing the end offset of all cell views
        private ScrollListDS<float> _cellViewOffsetArray = new ScrollListDS<float>();

        //array containing the remaining cell 
        private ScrollListDS<int> remainingCellIndices = new ScrollListDS<int>();

        // first and last active cell view indices
        private int _activeCellViewsStartIndex;
        private int _activeCellViewsEndIndex;

        private float _scrollPosition;
        #endregion Private Members

    }
}
