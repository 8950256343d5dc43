// Stand-in for the UI extension components src uses under UnityEngine.UI (HorizontalScrollSnap); written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A paged strip: pages are LayoutElements pushed into the content; a move lands at once and raises onRelease (the page) and onLerpComplete.</summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable]
        public class SelectionChangeEndEvent : UnityEvent<int> { }

        public SelectionChangeEndEvent onRelease = new SelectionChangeEndEvent();
        public UnityEvent onLerpComplete = new UnityEvent();

        readonly List<LayoutElement> elements = new List<LayoutElement>();

        public int CurrentIndex { get; private set; }

        Transform Content
        {
            get
            {
                var sr = GetComponent<ScrollRect>();
                return sr != null && sr.content != null ? sr.content : transform;
            }
        }

        public int LayoutElementCount()
        {
            elements.RemoveAll(e => e == null);
            return elements.Count;
        }

        public void PushLayoutElement(LayoutElement element)
        {
            if (element == null) return;
            element.transform.SetParent(Content, false);
            elements.Add(element);
        }

        /// <summary>Destroys the pages and goes back to the first.</summary>
        public void ClearAndReset()
        {
            foreach (var e in elements)
            {
                if (e != null) Destroy(e.gameObject);
            }
            elements.Clear();
            CurrentIndex = 0;
        }

        public void MoveToIndex(int index)
        {
            int count = LayoutElementCount();
            CurrentIndex = count == 0 ? 0 : Mathf.Clamp(index, 0, count - 1);
            onRelease.Invoke(CurrentIndex);
            onLerpComplete.Invoke();
        }

        public void SnapToNext() => MoveToIndex(CurrentIndex + 1);
    }
}
