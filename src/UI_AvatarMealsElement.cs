/*
 * Fills a fixed row of medal icon slots and shows how many medals are obtained. A click anywhere
 * on the element invokes OnClickAction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_AvatarMealsElement : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] public Button MealMoreBtn;
    [SerializeField] public Text MealsNumText;
    public Image[] _iconList;
    public System.Action OnClickAction;

    public void Init()
    {
    }

    public void setData(List<UserMedals> medals,bool isSelf = false)
    {
        // A null list leaves the icons, the count and the element's visibility unchanged.
        if (medals == null)
        {
            return;
        }

        // Slots beyond the medal count are hidden. With 4 slots and 2 medals, slots 0–1 show icons
        // and slots 2–3 hide; with more medals than slots, the extra medals are not drawn.
        int MAX = _iconList.Length;
        gameObject.SetActive(true);
        for (int q = 0; q < MAX; q++)
        {
            if (q < medals.Count)
            {
                ImageManagerExtension.SetImage(this, _iconList[q],medals[q].icon);
                _iconList[q].Show();
            }
            else
            {
                _iconList[q].Hide();
            }
        }

        // The count covers every medal in the list, including those without a visible slot.
        int num = 0;
        foreach (var item in medals)
        {
            if (item.obtain)
            {
                num++;
            }
        }

        MealsNumText.text = "" + num;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickAction?.InvokeSafe();
    }
}
