/*
 * Shows the pre-game countdown overlay. Create instantiates the prefab and calls Init, which
 * starts a TimeControler for countDownNum seconds with a step of 1 and sets a background for the
 * current game. Each tick writes the remaining time, and when the count ends the overlay destroys
 * itself without notifying anyone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameCommonStartElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameCommonStartElement";

    public TimeControler CurTimer;

    [SerializeField] public Image ImageBg;
    [SerializeField] public Text CountDown;

    private void Init(int totalTime)
    {
        CurTimer = gameObject.AddComponent<TimeControler>();
        CurTimer.StopCountDown();   // 先禁止倒计时
        CurTimer.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
        // This local named GameId hides the enum type of the same name, so the next line reaches
        // the enum through global::.
        int GameId = Singleton<BaseModel>.Instance.gameId;
        if (GameId == (int)global::GameId.Gobang)
        {
           // For Gobang the background is hidden and no sprite is loaded; other games load a
           // per-game image.
           ImageBg.enabled = false;
        }
        else
        {
            ImageBg.sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/GameStart/Game_Start_Time_" + Singleton<BaseModel>.Instance.gameId);
        }
    }

    private void UpdateCountDown(string str)
    {
        CountDown.text = str ?? "";
    }

    private void CountDownFinish()
    {
        GameObject.Destroy(this.gameObject);
    }

    public static UI_GameCommonStartElement Create(Transform parent, int countDownNum = 3)
    {
        UI_GameCommonStartElement instance = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameCommonStartElement>();
        instance.Init(countDownNum);
        return instance;
    }

}
