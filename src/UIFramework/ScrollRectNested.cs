/*
 * A ScrollRect that can sit inside another one. At the start of each drag it compares the
 * horizontal and vertical size of the first movement with the axes it can scroll itself. If it
 * cannot scroll along the dominant axis, the begin, drag and end calls for that whole drag are
 * forwarded to parentScrollRect; otherwise it handles them itself. routeToParent carries that
 * decision from OnBeginDrag through OnDrag to OnEndDrag. The two events fire on every drag start
 * and end, whichever list did the scrolling.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 嵌套在另一个 ScrollRect 里的滚动列表：拖动方向和自己的滚动方向不一致时把拖动交给 parentScrollRect，
/// 开始/结束拖动时发出 OnBeginDragHandler / OnEndDragHandler。
/// </summary>
public class ScrollRectNested : ScrollRect
{
    [HideInInspector]
    public ScrollRect parentScrollRect;

    public event Action OnBeginDragHandler;

    public event Action OnEndDragHandler;

    /// <summary>
    /// 本次拖动是否交给父列表
    /// </summary>
    private bool routeToParent;

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (parentScrollRect != null)
        {
            // Both lists are initialized because the route is not yet known at this point.
            parentScrollRect.OnInitializePotentialDrag(eventData);
        }
        base.OnInitializePotentialDrag(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Decided once from the first delta. Example: delta (5, 2) on a vertical-only list gives
        // moveX true and horizontal false, so the drag goes to the parent.
        bool moveX = Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y);
        routeToParent = (!horizontal && moveX) || (!vertical && !moveX);
        if (routeToParent && parentScrollRect != null)
        {
            parentScrollRect.OnBeginDrag(eventData);
        }
        else
        {
            base.OnBeginDrag(eventData);
        }
        OnBeginDragHandler?.Invoke();
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (routeToParent && parentScrollRect != null)
        {
            parentScrollRect.OnDrag(eventData);
        }
        else
        {
            base.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (routeToParent && parentScrollRect != null)
        {
            parentScrollRect.OnEndDrag(eventData);
        }
        else
        {
            base.OnEndDrag(eventData);
        }
        // Cleared so the next drag decides its route again.
        routeToParent = false;
        OnEndDragHandler?.Invoke();
    }
}
