/*
 * Team roster view. Create loads it from a prefab and wires the close button, which destroys the
 * object. SetBattleInfo clears both team titles, then puts each user whose role equals the local
 * player's role into the first title and everyone else into the second. setData makes the same
 * split for game-over detail rows without clearing, and when a winner is set it shows a coin
 * amount on the winning side's title.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnowBattleInfo : MonoBehaviour
{
    [SerializeField]
    public Button WaitPlayerPanelClose;

    [SerializeField]
    public SnowTeamTitle SnowTeamTitle1;

    [SerializeField]
    public SnowTeamTitle SnowTeamTitle2;

    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowBattleInfo";

    void Init()
    {
        WaitPlayerPanelClose.onClick.AddListener(OnWaitPlayerPanelCloseClick);
    }

    public void SetBattleInfo(List<NewGamePlayerBaseData> users, int MyselfRole)
    {
        SnowTeamTitle1.ClearItem();
        SnowTeamTitle2.ClearItem();
        foreach (var user in users)
        {
            if (MyselfRole == user.extends.role)
            {
                SnowTeamTitle1.AddPlayer(user,MyselfRole);
            }
            else
            {
                SnowTeamTitle2.AddPlayer(user, MyselfRole);
            }
        }
    }

    public static SnowBattleInfo Create(Transform parent)
    {
        SnowBattleInfo view = ResLoader.LoadAndCreat(PATH, parent).GetComponent<SnowBattleInfo>();
        view.Init();
        return view;
    }

    /// <summary>
    /// WinCoin starts at 100 and takes the winCoin of the last detail row whose role equals the
    /// winner. For example, a row with role 2 and winCoin 30 under winner 2 shows 30. With no
    /// matching row, 100 is shown.
    /// </summary>
    public void setData(LGameOverInfo gameInfo, int mySelfRole)
    {
        int WinCoin = 100;
        foreach (var item in gameInfo.detail)
        {
            if(item.role == gameInfo.winner)
            {
                WinCoin = item.winCoin;
            }
            if (mySelfRole == item.role)
            {
                SnowTeamTitle1.AddPlayer(item,mySelfRole);
            }
            else
            {
                SnowTeamTitle2.AddPlayer(item, mySelfRole);
            }
        }
        // A winner of 0 skips ShowWin, so neither title is marked.
        if (gameInfo.winner!=0)
        {
            if (mySelfRole == gameInfo.winner)
            {
                SnowTeamTitle1.ShowWin(WinCoin);
            }
            else
            {
                SnowTeamTitle2.ShowWin(WinCoin);
            }
        }
    }
    void OnWaitPlayerPanelCloseClick()
    {
        GameObject.Destroy(this.gameObject);
    }
}
