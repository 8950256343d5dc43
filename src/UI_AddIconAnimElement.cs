/*
 * Shows a number as a row of digit images, then moves the element up and destroys it. Create
 * instantiates the prefab under the given parent. Init splits the number into decimal digits and
 * adds one icon per digit under CoinNumList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_AddIconAnimElement : MonoBehaviour
{
    public static string PATH = "Prefab/Game/Running/AB/UI_AddIconAnimElement";

    [SerializeField]
    public GameObject CoinNumList;
    
    /// <summary>
    /// 尝试自动销毁对象
    /// </summary>
    private void Init(int num) {
        int[] numArray = GetIntArray(num);
        foreach (var item in numArray)
        {
            GameObject icon = ResLoader.LoadAndCreat("Prefab/UIPrefab/Element/CoinNumImage", CoinNumList.transform);
            icon.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/icon_" + item);
        }
        // DOLocalMoveY moves to local y = 50 over 0.5 s, not by 50; the object is destroyed when
        // the tween completes.
        transform.DOLocalMoveY(50, 0.5f).onComplete = () =>
        {
            Destroy(gameObject);
        };
    }

    private int[] GetIntArray(int num)
    {
        List<int> list = new List<int>();
        int tempnum = num;
        // Digits are taken lowest first and then reversed. Example: 305 gives 5,0,3, then [3,0,5].
        // Zero or a negative number gives an empty array, so no icons appear.
        while (tempnum > 0)
        {
            list.Add(tempnum % 10);
            tempnum /= 10;
        }
        list.Reverse();
        return list.ToArray();
    }

    public static UI_AddIconAnimElement Create(Transform parent, int num)
    {
        UI_AddIconAnimElement start = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_AddIconAnimElement>();
        start.Init(num);

        return start;
    }
}
