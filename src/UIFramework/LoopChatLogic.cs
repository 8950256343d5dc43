/*
 * Drives the chat message list on top of EnhancedScroller. The component owns the list of
 * ChatItemInfo rows, which callers mutate through GetShowChatList and then commit with
 * SetShowData. Every refresh follows the same order: the time-bar flags are recalculated, the
 * scroller is reloaded so it re-reads row heights, and then the scroll position is chosen. The
 * position is either a jump to a row, pinned to the bottom, restored, or set explicitly. The drag
 * callbacks and the scroll event work together so that pulling past the top while dragging
 * prepends an older page, and the view stays on the message that was previously at the top.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 聊天界面的消息列表（挂在 EnhancedScroller 所在的物体上）：持有当前显示的消息（GetShowChatList，
/// 聊天界面直接增删改它，然后调 SetShowData 刷新），给 scroller 提供行数、行高和 UI_IMChatElement；
/// 决定哪些消息上面显示时间、哪条上面显示“以下为新消息”；拖到顶部时加载更早的一页消息。
/// </summary>
public class LoopChatLogic : MonoBehaviour, IEnhancedScrollerDelegate, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// 和上一条消息间隔超过这么多分钟时显示时间
    /// </summary>
    private const double SHOW_TIME_MINUTES = 5;

    /// <summary>
    /// 每次向上加载的条数
    /// </summary>
    private const int PAGE_SIZE = 20;

    [SerializeField] public EnhancedScroller scroller;

    /// <summary>
    /// 消息 cell 预制体
    /// </summary>
    [SerializeField] public UI_IMChatElement chatElementPrefab;

    /// <summary>
    /// Left null until InitData runs; while it is null, LoadMore does nothing.
    /// </summary>
    private UserVO mFriend;

    /// <summary>
    /// Ordered oldest first, and row indexes equal scroller data indexes.
    /// </summary>
    private List<ChatItemInfo> mShowChatList = new List<ChatItemInfo>();

    private bool mIsDragging;

    /// <summary>
    /// Cleared by the first drag or the first SetShowData after InitData, and set again by InitData
    /// and Reset.
    /// </summary>
    private bool mIsFirstEnter = true;

    private void Awake()
    {
        scroller.Delegate = this;
        scroller.scrollerScrolled += OnScrollerScrolled;
        // cell 模板放在界面里时，换成一份不激活的拷贝：模板本身不显示消息，也不该收消息事件
        if (chatElementPrefab != null && chatElementPrefab.transform.IsChildOf(transform.root))
        {
            chatElementPrefab.gameObject.SetActive(false);
            var template = Instantiate(chatElementPrefab, transform);
            // The copy is made before the original is destroyed, so the cell pool is keyed to a
            // template that lives under this object and stays inactive.
            Destroy(chatElementPrefab.gameObject);
            chatElementPrefab = template;
        }
    }

    private void OnDestroy()
    {
        if (scroller != null)
        {
            scroller.scrollerScrolled -= OnScrollerScrolled;
        }
    }

    #region 数据

    /// <summary>
    /// 当前显示的消息（按时间从早到晚）
    /// </summary>
    public List<ChatItemInfo> GetShowChatList()
    {
        return mShowChatList;
    }

    /// <summary>
    /// 进入聊天时填入第一页消息。
    /// isJump / jumpIndex：是否跳到某一行，否则停在最后一条；
    /// isShowNewMsg / newMsgNum：是否在倒数第 newMsgNum 条上显示“以下为新消息”。
    /// </summary>
    public void InitData(UserVO friend, List<ChatItemInfo> chatList, bool isJump, int jumpIndex, bool isShowNewMsg, int newMsgNum)
    {
        mFriend = friend;
        // Copies the list but not its items, so later additions by the caller do not show up, but
        // changes to a shared ChatItemInfo do.
        mShowChatList = new List<ChatItemInfo>(chatList);
        mIsFirstEnter = true;
        if (isShowNewMsg)
        {
            // This runs before Refresh because the new-message bar changes CellSize, which
            // ReloadData reads.
            MarkNewMsg(newMsgNum);
        }
        Refresh(isJump, jumpIndex, 0, true);
    }

    /// <summary>
    /// 列表内容改变后刷新。isJump 时跳到 jumpIndex 行；否则原来停在最后就继续停在最后（行变高时也是），
    /// 不在最后时 scrollPosition 大于 0 就停在该位置，为 0 就保持原位置。
    /// </summary>
    public void SetShowData(bool isJump, int jumpIndex, float scrollPosition)
    {
        // Whether the view sits at the bottom is measured before the reload changes ScrollSize, so
        // a user who was at the bottom stays there when rows are added or grow.
        Refresh(isJump, jumpIndex, scrollPosition, IsShowLastMsg());
        mIsFirstEnter = false;
    }

    /// <summary>
    /// 清空列表
    /// </summary>
    public void Reset()
    {
        mShowChatList.Clear();
        mIsDragging = false;
        mIsFirstEnter = true;
        scroller.ScrollPosition = 0;
    }

    private void Refresh(bool isJump, int jumpIndex, float scrollPosition, bool stayAtLast)
    {
        // Captured before ReloadData so the previous position can be put back on the fallback
        // path.
        float oldPosition = scroller.ScrollPosition;
        // Must come before ReloadData, since IsShowTime feeds CellSize.
        UpdateShowTime();
        scroller.ReloadData();
        if (isJump)
        {
            scroller.JumpToDataIndex(jumpIndex);
        }
        else if (stayAtLast)
        {
            JumpToLast();
        }
        else if (scrollPosition > 0)
        {
            scroller.ScrollPosition = scrollPosition;
        }
        else
        {
            scroller.ScrollPosition = oldPosition;
        }
    }

    /// <summary>
    /// 第一条，或者和上一条间隔超过 SHOW_TIME_MINUTES 的消息显示时间
    /// </summary>
    private void UpdateShowTime()
    {
        DateTime last = DateTime.MinValue;
        for (int i = 0; i < mShowChatList.Count; i++)
        {
            ChatData chat = mShowChatList[i].CurChatData;
            DateTime time = chat == null ? DateTime.MinValue : chat.CurStartTime;
            // Example: messages at 10:00, 10:03 and 10:10 show a time on the first (index 0) and
            // on the third (a 7-minute gap), but not on the second (3 minutes). A row with null
            // ChatData counts as DateTime.MinValue, so the row after it always shows a time.
            mShowChatList[i].IsShowTime = i == 0 || (time - last).TotalMinutes > SHOW_TIME_MINUTES;
            last = time;
        }
    }

    /// <summary>
    /// 在倒数第 newMsgNum 条上显示“以下为新消息”，返回它的下标（没有时 -1）
    /// </summary>
    private int MarkNewMsg(int newMsgNum)
    {
        // Example: with 30 rows and newMsgNum 5 the index is 25. A newMsgNum of 50 clamps to 0,
        // and 0 or less gives -1, which clears the bar on every row.
        int index = newMsgNum > 0 ? Mathf.Max(0, mShowChatList.Count - newMsgNum) : -1;
        for (int i = 0; i < mShowChatList.Count; i++)
        {
            mShowChatList[i].IsShowNewMsg = i == index;
        }
        // The only non-negative index this rejects is 0 on an empty list, for example Count 0 with
        // newMsgNum 3.
        return index < mShowChatList.Count ? index : -1;
    }

    /// <summary>
    /// 拖到顶部时加载更早的一页
    /// </summary>
    private void LoadMore()
    {
        if (mFriend == null)
        {
            return;
        }
        List<ChatData> list = Singleton<SessionMessageModel>.Instance.GetPageMessageListWithFriendId(mFriend.imId, mShowChatList.Count, PAGE_SIZE);
        if (list == null || list.Count == 0)
        {
            return;
        }
        var items = new List<ChatItemInfo>(list.Count);
        foreach (var chat in list)
        {
            items.Add(new ChatItemInfo(chat));
        }
        // The older rows go in front, which shifts every existing row down by items.Count. Jumping
        // to that index keeps the old top message in place; after 20 are loaded it becomes row 20.
        mShowChatList.InsertRange(0, items);
        // 停在原来最上面那条消息上
        Refresh(true, items.Count, 0, false);
    }

    #endregion

    #region 滚动

    private float ViewportHeight
    {
        get
        {
            var rt = scroller.transform as RectTransform;
            return rt == null ? 0 : rt.rect.height;
        }
    }

    /// <summary>
    /// 跳到最后一条
    /// </summary>
    public void JumpToLast()
    {
        // Example: a ScrollSize of 2000 and a viewport of 800 give 1200. When the content is
        // shorter than the viewport the result is 0.
        scroller.ScrollPosition = Mathf.Max(0, scroller.ScrollSize - ViewportHeight);
    }

    /// <summary>
    /// 跳到第一条未读消息（倒数第 newMsgNum 条），并在它上面显示“以下为新消息”
    /// </summary>
    public void JumpToUnRead(int newMsgNum)
    {
        int index = MarkNewMsg(newMsgNum);
        if (index < 0)
        {
            Refresh(false, 0, 0, true);
            return;
        }
        Refresh(true, index, 0, false);
    }

    /// <summary>
    /// 播放动作时把列表挪 offsetY 让动作在窗口中间，isDisableScroll 时播放期间禁止拖动；
    /// 播放完再挪回来（isNewMsg 为新消息时直接回到最后一条）
    /// </summary>
    public void jumpScorllByPosY(float offsetY, bool isDisableScroll, bool isNewMsg = false)
    {
        var scrollRect = scroller.GetComponent<ScrollRect>();
        if (scrollRect != null)
        {
            scrollRect.enabled = !isDisableScroll;
        }
        if (isNewMsg)
        {
            JumpToLast();
            return;
        }
        // Adds to the current position rather than setting it, so a later call with -offsetY moves
        // the list back.
        scroller.ScrollPosition = scroller.ScrollPosition + offsetY;
    }

    public bool IsDragging()
    {
        return mIsDragging;
    }

    /// <summary>
    /// 刚进入聊天、还没拖动或刷新过列表
    /// </summary>
    public bool IsFirstEnter()
    {
        return mIsFirstEnter;
    }

    /// <summary>
    /// 最后一条消息是否在窗口里（列表停在最底部）
    /// </summary>
    public bool IsShowLastMsg()
    {
        // The 1-pixel slack absorbs float rounding. Content shorter than the viewport makes the
        // right side negative, which always counts as at the bottom.
        return scroller.ScrollPosition >= scroller.ScrollSize - ViewportHeight - 1f;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        mIsDragging = true;
        mIsFirstEnter = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        mIsDragging = false;
    }

    private void OnScrollerScrolled(EnhancedScroller enhancedScroller, Vector2 val, float scrollPosition)
    {
        // Only a user drag at or past the top loads more, so programmatic jumps to position 0 do
        // not trigger paging.
        if (mIsDragging && scrollPosition <= 0)
        {
            LoadMore();
        }
    }

    #endregion

    #region IEnhancedScrollerDelegate

    public int GetNumberOfCells(EnhancedScroller enhancedScroller)
    {
        return mShowChatList.Count;
    }

    public float GetCellViewSize(EnhancedScroller enhancedScroller, int dataIndex)
    {
        // Includes the time and new-message bars, so the flags must be current before the reload.
        return mShowChatList[dataIndex].CellSize;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller enhancedScroller, int dataIndex, int cellIndex)
    {
        // Cells come from the scroller's pool keyed by the template. Because the template is
        // inactive, fresh instances come out inactive and are switched on here.
        var cell = enhancedScroller.GetCellView(chatElementPrefab) as UI_IMChatElement;
        if (!cell.gameObject.activeSelf)
        {
            cell.gameObject.SetActive(true);
        }
        cell.dataIndex = dataIndex;
        // Recycled cells are rebound on every call, so Init must fully overwrite any state left
        // from the previous row.
        cell.Init(mShowChatList[dataIndex], mFriend);
        return cell;
    }

    #endregion
}
