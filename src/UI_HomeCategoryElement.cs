/*
 * A home category row. Create instantiates the prefab under a transform, and Init fills the title,
 * the icon and one item element per entry, adding a more button when there are eight or more
 * entries. It hooks a ScrollRectNested so that the start and end of a drag are raised again as its
 * own events. The end event carries the indexes of children lying mostly inside the visible
 * container. Both the more button and AllBtn jump to the category's schema unless the data is fake
 * or has no schema.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Core.Tool;

public class UI_HomeCategoryElement : MonoBehaviour
{
    private static string PATH = "Prefab/Home/UI_HomeCategoryElement";

    private HomeCategoryModel data;

    [SerializeField] public Button AllBtn;
    [SerializeField] public Image Icon;
    [SerializeField] public RectTransform ItemContent;
    
    public GameObject morePrefab;
    
    [SerializeField] public Text TitleText;
    [SerializeField] public ScrollRectNested ScrollRectNested;

    public event Action<UI_HomeCategoryElement> BeginDragHandler;
    public event Action<UI_HomeCategoryElement, List<int>> EndDragHandler;

    void Init(HomeCategoryModel _data)
    {
        data = _data;

        TitleText.text = data.name;
        this.Load(data.iconUrl, x =>
        {
            Icon.sprite = x.ToSprite();
        },LRUCacheGCLevel.High);

        // Removing the handlers first stops a repeated Init from subscribing them twice. Old
        // children are destroyed before the new ones are created.
        ScrollRectNested.OnEndDragHandler -= OnEndDragHandler;
        ScrollRectNested.OnBeginDragHandler -= OnBeginDragHandler;
        ItemContent.DestroyAllChild();
        foreach (HomeCategoryItemModel itemData in data.itemList)
        {
            UI_HomeCategoryItemElement.Create(itemData, ItemContent, "");
        }

        // For example, seven items add no more button, while eight or more add one as the last
        // child.
        if (data.itemList.Count >= 8)
        {
            GameObject moreBtn = Instantiate(morePrefab);
            moreBtn.transform.SetParent(ItemContent, false);
            moreBtn.GetComponent<Button>().onClick.AddListener(OnAllBtnClick);
        }

        ScrollRectNested.parentScrollRect = GetComponentInParent<ScrollRect>();
        ScrollRectNested.OnBeginDragHandler += OnBeginDragHandler;
        ScrollRectNested.OnEndDragHandler += OnEndDragHandler;
        AllBtn.onClick.AddListener(OnAllBtnClick);
    }

    public static UI_HomeCategoryElement Create(HomeCategoryModel _data, Transform trans)
    {
        UI_HomeCategoryElement script = ResLoader.LoadAndCreat(PATH, trans).GetComponent<UI_HomeCategoryElement>();
        script.Init(_data);
        return script;
    }

    private void OnAllBtnClick()
    {
        if (data != null && !data.schema.IsNullOrEmpty() && !data.IsFake)
        {
            UIAdapter.JumpByScheme(data.schema);
        }
    }

    void OnEndDragHandler()
    {
        // After 0.25 s, each child is kept whose x position in the container's space lies between
        // -0.3 and (container width - 0.7) times its own width. For example, with a 1000-wide
        // container and 200-wide children, x from -60 to 860 is kept.
        UIAdapter.Delay(0.25f, () =>
        {
            var list = new List<int>();
            RectTransform container = ItemContent.parent.rectTransform();
            Rect containerRect = container.rect;
            for (int i = 0; i < ItemContent.childCount; i++)
            {
                Transform child = ItemContent.GetChild(i);
                float width = child.rectTransform().rect.size.x;
                Vector2 pos = AppUtils.InverseRectTransformPoint(child, container);
                if (pos.x < -width*0.3f)
                {
                    continue;
                }

                if (pos.x > containerRect.size.x - width*0.7f)
                {
                    continue;
                }
                list.Add(i);
            }
            // The indexes count every child of ItemContent, including the more button when it is
            // present, and the list may be empty.
            EndDragHandler?.CanInvoke()?.Invoke(this, list);
        });
    }

    void OnBeginDragHandler()
    {
        BeginDragHandler?.CanInvoke()?.Invoke(this);
    }
}
