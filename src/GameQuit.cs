/*
 * Provides a single quit button under AlertExtension.TopConTrans that forwards clicks to a
 * caller-supplied action. Create reuses any existing instance, or instantiates the prefab and runs
 * Init once, which leaves the button hidden. Each Create call replaces the stored action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameQuit : MonoBehaviour
{
    private static string PATH = "UI/MsgBox/GameQuit";

    private Action Callback;

    private void Init() {
        transform.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/but_out");

        // Clicks are routed through EventTriggerListener to OnClick, which runs whatever Callback
        // was stored last.
        EventTriggerListener.Get(gameObject).onClick = OnClick;
        this.Hide();
    }

    public void NotchAdapter() {
        // Only x is overwritten with 60; y and the other RectTransform settings are kept.
        var pos = transform.rectTransform().anchoredPosition;
        pos.x = 60;
        transform.rectTransform().anchoredPosition = pos;
    }
    
    public void AddCallback(Action callback) {
        Callback = callback;
    }

    private void OnClick()
    {
        Callback();
    }

    public static GameQuit Create(Action callback) {
        GameQuit start = AlertExtension.TopConTrans.GetComponentInChildren<GameQuit>();
        if (start == null)
        {
            start = ResLoader.LoadAndCreat(PATH, AlertExtension.TopConTrans).GetComponent<GameQuit>(); ;
            start.Init();
        }
        start.AddCallback(callback);
        return start;
    }
}
