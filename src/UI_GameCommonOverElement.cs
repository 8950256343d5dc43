/*
 * Shows an end-of-game countdown overlay. Create instantiates the prefab and calls Init, which
 * adds a TimeControler set to countDownNum seconds with a step of 1. Each tick writes the time
 * text; when the count ends, the stored callback runs and the overlay destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_GameCommonOverElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameCommonOverElement";

    public TimeControler CurTimer;
    private Action Callback;

    [SerializeField] public Image ImageBg;
    [SerializeField] public Text CountDown;

    private void Init(int totalTime, Action callback)
    {
        Callback = callback;

        CurTimer = gameObject.AddComponent<TimeControler>();
        // The timer is stopped before it is configured, so no tick runs with the old settings.
        CurTimer.StopCountDown();   // 先禁止倒计时
        CurTimer.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    private void UpdateCountDown(string str)
    {
        CountDown.text = str ?? "";
    }

    private void CountDownFinish()
    {
        // The callback runs before Destroy, while the overlay still exists.
        Callback.InvokeGracefully();
        GameObject.Destroy(this.gameObject);
    }

    public static UI_GameCommonOverElement Create(Transform parent, Action callback, int countDownNum = 3)
    {
        UI_GameCommonOverElement instance = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameCommonOverElement>();
        instance.Init(countDownNum, callback);
        return instance;
    }

}
