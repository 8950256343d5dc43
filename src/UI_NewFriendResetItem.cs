/*
 * Watches drags on the ScrollRect of the same object. Once the content has moved more than
 * TriggerOffset vertically since the drag began, it calls OnSwipeProgress(null) on the panel so
 * that any open swipe is reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_NewFriendResetItem : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler
{
    private const float TriggerOffset = 50;

    private float startPosition = 0;
    private ScrollRect _scrollRect;
    UI_NewFriendPanel panel;
    private void Awake()
    {
        _scrollRect = this.GetComponent<ScrollRect>();
        _scrollRect.onValueChanged.AddListener(OnValueChange);
    }
    public void Init(UI_NewFriendPanel p)
    {
        panel = p;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = _scrollRect.content.anchoredPosition.y;
    }
    void OnValueChange(Vector2 v)
    {
        if (startPosition == -1)
        {
            return;
        }
        // Example: a drag from y 200 to 260 moves 60, which is above 50, so the reset fires, and
        // it fires again on each further change.
        if (Mathf.Abs(_scrollRect.content.anchoredPosition.y - startPosition) > TriggerOffset)
        {
            if(panel!=null)panel.OnSwipeProgress(null);
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        startPosition = -1;
    }
}
