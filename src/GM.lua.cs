/*
 * Lets the pointer drag a UI element inside panelRect and treats a release without any drag as a
 * tap that sets DebuggerLog.m_IsVisible. OnPointerDown stores the grab offset and brings the
 * element to front; OnDrag adds it to each pointer point and sets isDrag, which OnPointerUp
 * clears.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GM : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
    private DebuggerLog DebugLog;
    private RectTransform canvasRect;
    private RectTransform panelRect;
    private RectTransform selfRect;
    private bool isDrag;
    /// <summary>
    /// Position minus press point; position (100, 50) pressed at (90, 40) gives (10, 10).
    /// </summary>
    private Vector2 offset = Vector2.zero;

    private void Awake()
    {
        gameObject.SetActive(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
        Vector2 localPoint = default(Vector2);
        // With no press camera localPoint stays zero and the element jumps to offset.
        if (eventData.pressEventCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(panelRect, eventData.position, eventData.pressEventCamera, out localPoint);
        }
        localPoint += offset;
        selfRect.anchoredPosition = localPoint;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.pressEventCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(panelRect, eventData.position, eventData.pressEventCamera, out offset);
        }
        offset = selfRect.anchoredPosition - offset;
        selfRect.SetAsLastSibling();
    }

    private Vector2 ClampToWindow(PointerEventData eventData)
    {
        Vector2 localPoint = default(Vector2);
        if (eventData.pressEventCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, eventData.position, eventData.pressEventCamera, out localPoint);
        }
        Vector3[] corners = new Vector3[4];
        canvasRect.GetLocalCorners(corners);
        // Corners 0 and 2 are bottom-left and top-right.
        float clampedX = Mathf.Clamp(localPoint.x, corners[0].x, corners[2].x);
        float clampedY = Mathf.Clamp(localPoint.y, corners[0].y, corners[2].y);
        return new Vector2(clampedX, clampedY);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A drag consumes its release, so only a tap sets m_IsVisible.
        if (isDrag)
        {
            isDrag = false;
            return;
        }
        DebuggerLog.m_IsVisible = true;
    }
}
