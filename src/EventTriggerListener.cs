/*
 * Forwards Unity EventSystem pointer and selection callbacks on a GameObject to public delegate
 * fields. Get returns the object's existing listener or adds one, so callers share one listener
 * per GameObject. Each override calls its delegate only if it is set, and only onClickParam
 * receives the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{

    public delegate void VoidDelegateParam(PointerEventData eventData);
    /// <summary>
    /// Runs after onClick on the same click.
    /// </summary>
    public VoidDelegateParam onClickParam;

    public delegate void VoidDelegate();
    /// <summary>
    /// These are public fields, so assigning with = replaces any earlier handler and += chains
    /// them.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onDrag;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag();
    }


    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick();
        if (onClickParam != null) onClickParam(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter();
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp();
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect();
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect();
    }
}
