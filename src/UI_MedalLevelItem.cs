/*
 * Displays a medal's name, image, segment name and a row of star images from a MedalList entry.
 */
using Core.Tool;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_MedalLevelItemData
{
}

public class UI_MedalLevelItem : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_MedalLevelItem";

    [SerializeField]
    public Image Image;
    [SerializeField]
    public Text Name;
    [SerializeField]
    public Image[] Stars;
    [SerializeField]
    public Text Level;

    private void Init()
    {
    }

    public static UI_MedalLevelItem Create(Transform parent)
    {
        var ui = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_MedalLevelItem>();
        ui.Init();
        return ui;
    }

    public void UpdateData(MedalList data)
    {
        if (null != data)
        {
            Name.text = data.medalName;
            this.Load(data.imgUrl, (x) => { Image.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);
            
            Level.text = data.gameSegment.segmentName;
            var starImage = "";
            // Stars past maxStarCount are hidden. Each shown star uses its own entry in
            // starImageUrl when there is one, otherwise the starImage fallback. Example: five
            // Stars, maxStarCount 3 and two URLs show stars 0 and 1 with their URLs and star 2
            // with the fallback, and hide stars 3 and 4.
            for (int i = 0; i < Stars.Length; i++)
            {
                var url = starImage;
                if (i < data.gameSegment.maxStarCount)
                {
                    Stars[i].gameObject.SetActive(true);
                }
                else
                {
                    Stars[i].gameObject.SetActive(false);
                    continue;
                }
                if (i < data.gameSegment.starImageUrl.Count)
                {
                    url = data.gameSegment.starImageUrl[i];
                }
                // Declared inside the loop, so each load callback captures and sets its own star.
                var star = Stars[i];
                this.Load(url, (x) => { star.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);
            }
        }
    }
}
