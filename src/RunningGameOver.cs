/*
 * Shows the end-of-round screen. Create loads the prefab and Init hides the panel, tips, close
 * button and background image. SetData stores the GameOver and starts a coroutine that first
 * converts frame counts from the current game config to milliseconds. It then shows the winner
 * banner, the over image and the result panel with a countdown that destroys the screen when done.
 * Finally it adds a row for each player, after an extra delay when Monsters won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RunningGameOver : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Running/AB/RunningGameOver";

    TimeControler CurTimerResponse;

    GameOver Gamedata;

    [SerializeField]
    public RectTransform Panel;

    [SerializeField]
    public Image Image;

    [SerializeField]
    public Button Close;

    [SerializeField]
    public Image Win1;

    [SerializeField]
    public Image Win2;

    [SerializeField]
    public RectTransform Tips;

    [SerializeField]
    public Image over;

    [SerializeField]
    public RectTransform List;

    [SerializeField]
    public Text NextCountText;

    private void Init()
    {
        Close.Hide();
        Close.onClick.AddListener(OnCloseClick);
        Close.ScaleByScreenOrientation();
        Image.ScaleByScreenOrientation();
        Tips.ScaleByScreenOrientation();

        Panel.Hide();
        Tips.Hide();

        GetComponent<Image>().enabled = false;
    }

    private void OnCloseClick()
    {
        Destroy(gameObject);
        Singleton<GameMananger>.Instance.ExitGame();
    }

    /// <summary>
    /// These defaults are replaced at the start of the coroutine.
    /// </summary>
    int changeVampireFrame = 3000;
    int cartoon1Ms = 1000;
    int cartoon2Ms = 1000;
    int nextGameWaitDurationMs = 5000; //下一局的等待时间
    public void SetData(GameOver overVo)
    {
        Gamedata = overVo;

        StartCoroutine(GameOver());
    }

    IEnumerator GameOver()
    {
        var config = ModelHandle.GetInstance().GetCurrentGameConfig();
        // Frames times frameMS, for example 30 frames at 100 ms gives 3000 ms.
        changeVampireFrame = config.changeVampireFrame * config.frameMS;
        cartoon1Ms = config.cartoon1Frame * config.frameMS;
        cartoon2Ms = config.cartoon2Frame * config.frameMS;
        nextGameWaitDurationMs = config.gameOverFrame * config.frameMS;

        GetComponent<Image>().enabled = true;
        Tips.Show();
        if (Gamedata.Winner == Player.Types.RoleType.Normal)
        {
            Win1.Show();
        }
        else
        {
            Win2.Show();
        }
        // Dividing by 1000.0f keeps fractions, so 1500 ms waits 1.5 seconds.
        yield return new WaitForSeconds(cartoon1Ms / 1000.0f);
        Win1.Hide();
        Win2.Hide();
        over.Show();
        yield return new WaitForSeconds(cartoon2Ms / 1000.0f);
        Tips.Hide();
        Panel.Show();

        // Integer division truncates, so 5500 ms counts down from 5 seconds.
        CountDownTime(nextGameWaitDurationMs / 1000);

        // The countdown started above is already running during this extra delay.
        if (Gamedata.Winner == Player.Types.RoleType.Monster)
        {
            yield return new WaitForSeconds(changeVampireFrame / 1000.0f);
        }

        
        var index = 0;
        foreach (var v in Gamedata.PlayerList)
        {
            index++;
            var item = RunningOverListPlayerItem.Create(List);
            item.SetData(v, index);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    public void CountDownTime(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            // The timer component is added on the first call only and reused on later calls.
            CurTimerResponse = gameObject.AddComponent<TimeControler>();
        }
        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    void UpdateCountDown(string time)
    {
        // The suffix tells the player how many seconds remain before the next round.
        this.NextCountText.text = time + "s后开始下一局";
    }

    void CountDownFinish()
    {
        // Ending the countdown only destroys the screen; unlike the close button, it does not call
        // ExitGame.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 退出按钮被点击
    /// </summary>
    private void OnQuitButtonClick()
    {
        Singleton<GameMananger>.Instance.ExitGame();
    }

    /// <summary>
    /// 创建结算面板
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static RunningGameOver Create(Transform p)
    {
        var item = ResLoader.LoadAndCreat(PATH, p).GetComponent<RunningGameOver>();
        item.Init();
        return item;
    }

}
