/*
 * Creates an alert element by loading its prefab, taking the UI_AlertElement component and putting
 * the given tip into the message text through Init.
 */
using UnityEngine;
using Core;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_AlertElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_AlertElement";

    [SerializeField]
    public Text message;

    private void Init(string tip)
    {
        this.message.text = tip;
    }

    public static UI_AlertElement Create(string tip)
    {
        UI_AlertElement view = ResLoader.LoadAndCreat(PATH).GetComponent<UI_AlertElement>();
        view.Init(tip);
        return view;
    }

}
