/*
 * Slides a row left on drag to reveal up to MAX_OFFSET_X of hidden content, and snaps it open or
 * shut on release. OnBeginDrag classifies the gesture once into _isHScroll. OnDrag and OnEndDrag
 * read that flag and pass vertical gestures by SendMessage to the nearest ScrollRect, so the list
 * still scrolls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class YYDragHorizontal : MonoBehaviour,IDragHandler,IEndDragHandler,IBeginDragHandler
{
    /// <summary>
    /// The row's local x is held between -MAX_OFFSET_X and 0.
    /// </summary>
    public float MAX_OFFSET_X = 156;

    private ScrollRect _scrollRect;

    /// <summary>
    /// 判断是否上下滑动或者是左右
    /// </summary>
    private bool _isHScroll;

    /// <summary>
    /// GetComponentInParent also matches this GameObject, and only a non-null result is cached.
    /// </summary>
    private ScrollRect parentScrollRect {
        get
        {
            if(_scrollRect == null)
            {
                _scrollRect = GetComponentInParent<ScrollRect>();
            }
            return _scrollRect;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.LogFormat("<color=orange>{0}</color>", eventData.pointerDrag.transform.localPosition);
        _isHScroll = Mathf.Abs(eventData.delta.x) >= Mathf.Abs(eventData.delta.y);
        //如果是上下滑动交给父级
        if (!_isHScroll && parentScrollRect != null)
        {
            parentScrollRect.gameObject.SendMessage("OnBeginDrag", eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Moves along local right by delta.x*4/Screen.width, so a -27 pixel drag on a 1080-pixel
        // screen moves -0.1 units; this runs for vertical gestures too.
        eventData.pointerDrag.transform.Translate(Vector3.right * eventData.delta.x * 4 / Screen.width);
        Vector3 curLocalPos = eventData.pointerDrag.transform.localPosition;
        //滑动超过目标距离
        if (-curLocalPos.x > MAX_OFFSET_X)
        {
            eventData.pointerDrag.transform.localPosition = new Vector3(-MAX_OFFSET_X, curLocalPos.y, curLocalPos.z);
        }
        //往右侧滑动则复位
        else if (curLocalPos.x > 0)
        {
            eventData.pointerDrag.transform.localPosition = Vector3.zero;
        }
        //如果是上下滑动交给父级
        if (!_isHScroll && parentScrollRect!=null)
        {
            parentScrollRect.gameObject.SendMessage("OnDrag", eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Vector3 curLocalPos = eventData.pointerDrag.transform.localPosition;
        //左侧滑动超过目标一般则直接到打标准位置
        if (-curLocalPos.x >= MAX_OFFSET_X/2)
        {
            eventData.pointerDrag.transform.localPosition = new Vector3(-MAX_OFFSET_X, curLocalPos.y, curLocalPos.z);
        }
        //左侧滑动没到一半则弹回去
        else
        {
            eventData.pointerDrag.transform.localPosition = Vector3.zero;
        }
        //如果是上下滑动交给父级
        if (!_isHScroll && parentScrollRect != null)
        {
            parentScrollRect.gameObject.SendMessage("OnEndDrag", eventData);
        }
    }
}
