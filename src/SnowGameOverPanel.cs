/*
 * Game-over screen. Create loads the prefab and hides the quit button. SetPlayerData shows the
 * local team's score first, starts the next-game countdown, and fills the embedded roster. A
 * TimeControler component added on first use drives the countdown, updating the label each tick
 * and destroying the panel when it ends. Quit leaves through BaseNewGamePanel.QuitNewGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnowGameOverPanel : MonoBehaviour
{
    [SerializeField]
    public SnowBattleInfo SnowBattleInfo;

    [SerializeField]
    public Button Quit;

    [SerializeField]
    public Text team1Score;

    [SerializeField]
    public Text team2Score;

    [SerializeField]
    public Text NextCountText;

    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowGameOverPanel";

    TimeControler CurTimerResponse;

    void Init()
    {
        Quit.Hide();
        Quit.onClick.AddListener(OnQuitButtonClick);
        SnowBattleInfo.ScaleByScreenOrientation();
    }

    public void SetPlayerData(LGameOverInfo gameInfo, int mySelfRole)
    {
        if (gameInfo != null)
        {
           
            // teamScore is keyed by "1" and "2". Role 1 shows key 1 on the left, and any other
            // role shows key 2 there; for example, role 2 with scores 3 and 5 shows 5 then 3.
            if (mySelfRole == 1)
            {
                team1Score.text = gameInfo.teamScore["1"] + "";
                team2Score.text = gameInfo.teamScore["2"] + "";
            }
            else
            {
                team1Score.text = gameInfo.teamScore["2"] + "";
                team2Score.text = gameInfo.teamScore["1"] + "";
            }
            // The millisecond wait is divided by 1000 and truncated, so 5900 ms counts down from
            // 5.
            CountDownTime((int)(gameInfo.nextGameWaitDurationMs / 1000));

            SnowBattleInfo.setData(gameInfo, mySelfRole);
        }
    }

    public void CountDownTime(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            CurTimerResponse = gameObject.AddComponent<TimeControler>();
        }
        // Later calls reuse the same TimeControler, with StopCountDown called before
        // InitTotalSecond restarts it with the new total.
        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish);
    }

    private void UpdateCountDown(string time)
    {
        NextCountText.text = time + "s后开始下一局";
    }

    private void CountDownFinish()
    {
        GameObject.Destroy(this.gameObject);
    }

    void OnQuitButtonClick()
    {
        BaseNewGamePanel.QuitNewGame();
    }

    public static SnowGameOverPanel Create(Transform parent)
    {
        SnowGameOverPanel view = ResLoader.LoadAndCreat(PATH, parent).GetComponent<SnowGameOverPanel>();
        view.Init();
        return view;
    }

    void OnWaitPlayerPanelCloseClick()
    {
    }
}
