/*
 * Shows a preview of up to four cloth groups as one clickable card. SetupClothGroupData fills four
 * slots. Each slot gets a cover image loaded from the group's cover URL, plus either a coin price
 * or an owned marker. The first slot shows the given selected item, or the list's first item when
 * none is given; slots two to four take list items 1 to 3. A click anywhere on the card raises
 * OpenAction. Create must be used so the prefab is loaded before data is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_AvatarClothGroup : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] public Image Forth;      // 重叠图4
    [SerializeField] public Image Image_1;    // 图整颜色
    [SerializeField] public Image First;      // 第1张图
    [SerializeField] public Image Image_2;    // 图整颜色
    [SerializeField] public Image Second;     // 第2张图
    [SerializeField] public Image Image_3;    // 图整颜色
    [SerializeField] public Image Image_4;    // 图整颜色
    [SerializeField] public Image Third;      // 第3张图
    [SerializeField] public RectTransform PriceGroup_3;   // 价格组
    [SerializeField] public RectTransform PriceGroup_4;   // 价格组
    [SerializeField] public RectTransform PriceGroup_1;   // 价格组
    [SerializeField] public RectTransform PriceGroup_2;   // 价格组
    [SerializeField] public Text HaveGot_3;    // 已拥有图片
    [SerializeField] public Text HaveGot_1;    // 已拥有图片
    [SerializeField] public Text HaveGot_4;    // 已拥有图片
    [SerializeField] public Text Price_4;      // 价格
    [SerializeField] public Text Price_2;      // 价格
    [SerializeField] public Text HaveGot_2;    // 已拥有图片
    [SerializeField] public Text Price_1;      // 价格
    [SerializeField] public Text Price_3;      // 价格
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarClothGroup";
    private void Init()
    {
    }

    public static UI_AvatarClothGroup Create()
    {
        var view = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarClothGroup>();

        view.Init();

        return view;
    }
    
    // 刷新
    public void SetupClothGroupData(UI_AvatarClothItemData selectItemData, List<UI_AvatarClothItemData> list)
    {
        // An empty list leaves every slot as it was, even when a selected item is passed.
        if (list.Count == 0)
        {
            return;
        }

        if (selectItemData == null)
        {
            if (list.Count < 1)
            {
                return;
            }
            selectItemData = list[0];
        }
        
        // 第一个
        SetData(selectItemData, Image_1, PriceGroup_1, HaveGot_1, Price_1);
        if (list.Count < 1)
        {
            return;
        }
        
        // When the list is short, the last item reached is repeated. With two items, slot 2 shows
        // list[1] and slots 3 and 4 also show list[1]. With one item, slots 2 to 4 all show
        // list[0].
        var data = list[0];
        // 第二个
        if (list.Count > 1)
        {
            data = list[1];
        }
        SetData(data, Image_2, PriceGroup_2, HaveGot_2, Price_2);
        // 第三个
        if (list.Count > 2)
        {
            data = list[2];
        }
        SetData(data, Image_3, PriceGroup_3, HaveGot_3, Price_3);
        // 第四个
        if (list.Count > 3)
        {
            data = list[3];
        }
        SetData(data, Image_4, PriceGroup_4, HaveGot_4, Price_4);
    }

    private void SetData(UI_AvatarClothItemData data, Image image, RectTransform priceGroup, Text haveGot, Text price)
    {
        // The cover is loaded asynchronously and assigned to the given image only when the load
        // completes, so the old sprite stays visible until then.
        this.Load(data.materialGroupData.coverUrl, x => image.sprite = ImageManagerExtension.ToSprite(x), LRUCacheGCLevel.High);
        
        // Owned groups hide the price and show the owned text; unowned groups show the coin price
        // and hide the owned text.
        if (data.materialGroupData.buyed)
        {
            priceGroup.gameObject.SetActive(false);
            haveGot.gameObject.SetActive(true);
        }
        else
        {
            priceGroup.gameObject.SetActive(true);
            haveGot.gameObject.SetActive(false);
            price.text = data.materialGroupData.coin.ToString();
        }
    }

    public System.Action OpenAction;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Nothing happens when no OpenAction is assigned.
        OpenAction?.InvokeSafe();
    }
}
