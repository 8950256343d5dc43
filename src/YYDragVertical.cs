/*
 * Accepts begin, drag and end drag events with empty handlers, so those events stop here instead
 * of reaching parent handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class YYDragVertical : MonoBehaviour, IDragHandler,IEndDragHandler, IBeginDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }
}
