/*
 * Displays one medal's name and image from a MedalList entry, in a prefab created under a given
 * parent.
 */
using Core.Tool;
using UnityEngine;
using UnityEngine.UI;

public class UI_MedalItemData
{
}

public class UI_MedalItem : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_MedalItem";

    [SerializeField]
    public Image Image;
    [SerializeField]
    public Text Name;

    private void Init()
    {
    }

    public static UI_MedalItem Create(Transform parent)
    {
        var ui = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_MedalItem>();
        ui.Init();
        return ui;
    }

    public void UpdateData(MedalList data)
    {
        // Null data leaves the item unchanged; the image is assigned when the load callback runs.
        if (null != data)
        {
            Name.text = data.medalName;
            this.Load(data.imgUrl, (x) => { Image.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);
        }
    }
}
