/*
 * Keeps a stack of full-screen page prefabs under this transform and opens pages by type. Pages
 * are looked up by child name, so pushing a page that is already open destroys the old copy first.
 * Start registers the pages, adopts or creates StartPage, and publishes the instance. GetMgr
 * therefore returns null until then.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SimpleRoteManager : MineBaseControl
{
    static private SimpleRoteManager _roteManager;
    Dictionary<MinePageType, string> _pages = new Dictionary<MinePageType, string>();
    Stack<Transform> _pageHierarchy = new Stack<Transform>();

    static public SimpleRoteManager GetMgr()
    {
        return _roteManager;
    }

    public void PushPage(MinePageType type)
    {
        // Only StartPage and PlayPage are registered in Start, and other types are ignored.
        if(!_pages.ContainsKey(type))
        {
            return;
        }
        string path = _pages[type];

        // If the same page is in stack, destroy it before create the new one.
        Transform tra = transform.Find(path);
        if (tra != null)
        {
            Destroy(tra.gameObject);
            // Rebuilds the stack without the destroyed page. Enumeration runs from the top, and
            // the Stack constructor pushes in order, so Reverse keeps the old order: with [A, B,
            // C] on top and B removed, the result is [A, C] with C on top.
            _pageHierarchy = new Stack<Transform>(_pageHierarchy.Where(t => t != tra).Reverse());
        }

        GameObject instanceObj = LoadPrefab(this.transform, "Prefab/Game/Mine/AB/" + path);
        instanceObj.name = path;
        RectTransform rect = instanceObj.GetComponent<RectTransform>();
        // Zero offsets stretch the page to fill this parent.
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
        _pageHierarchy.Push(instanceObj.transform);
    }

    public void PopPage()
    {
        if (_pageHierarchy.Count > 0)
        {
            Destroy(_pageHierarchy.Pop().gameObject);
        }
    }

    void Start()
    {
        _pages.Add(MinePageType.StartPage, "StartPage");
        _pages.Add(MinePageType.PlayPage, "PlayPage");

        // A StartPage already in the scene is pushed as the base page instead of loading a second
        // one.
        Transform tra = transform.Find("StartPage");
        if (tra == null)
        {
            PushPage(MinePageType.StartPage);
        }
        else
        {
            _pageHierarchy.Push(tra);
        }
        _roteManager = this;
    }

    void OnDestroy()
    {
        if (_pages == null)
        {
            return;
        }

        // Every page still on the stack is destroyed together with this manager.
        foreach (var it in _pageHierarchy)
        {
            Destroy(it.gameObject);
        }

    }
}
