/*
 * One page-indicator dot loaded from a prefab. Selected shows or hides its child named cur.
 */
using UnityEngine;

public class PageCircleElement : MonoBehaviour
{

    private static string PATH = "Prefab/IM/ActionList/PageCircleElement";
    
    private GameObject selectedObj;
    
    [SerializeField] public GameObject cur;

    /// <summary>
    /// Selected relies on this lookup, so the dot must come from Create, which calls Init.
    /// </summary>
    void Init()
    {
        this.selectedObj = this.transform.Find("cur").gameObject;
    }

    public static PageCircleElement Create(Transform trans)
    {
        PageCircleElement item = ResLoader.LoadAndCreat(PATH,trans).GetComponent<PageCircleElement>();
        item.Init();
        return item;
    }

    public bool Selected
    {
        get
        {
            return this.selectedObj.activeSelf;
        }
        set
        {
            this.selectedObj.SetActive(value);
        }
    }
}
