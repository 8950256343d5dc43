/*
 * Drives the in-game control panel for a running match on top of BaseNewGamePanel.
 * InitAddGameManager creates a PlayRunningGameMsgModel bound to this view. It also wires the skill
 * button and makes both the player strip and the player's own header open battle info, then
 * creates the game. SetUserList fills the own header and one small header per other player,
 * showing real roles only after the game reaches state 3 and the ready time has run out.
 * ChangeRole later updates the skill button and the matching header.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI_PlayGameCtrlPanel
/// </summary>
public class UI_PlayGameCtrlPanel : BaseNewGamePanel, IRunningGameView
{
    public const string NAME = "UI_PlayGameCtrlPanel";
    private List<NewGamePlayerBaseData> allPlayers;
    private UI_NewGameLeaderboardDialog LeaderboardDialog;
    public RunningTips RunningTips;
    public UI_GamePlayerSmallHeader Myself;
    public Transform PlayerList;
    private RunningBattleInfo runningBattleInfo;
    
    protected override void InitAddGameManager()
    {
        // The model receives this panel as its view and is initialized before the handlers that
        // call into it are wired.
        playGameMsgModel = new PlayRunningGameMsgModel(this);
        playGameMsgModel.Init();
        SkillButton.onClick.AddListener(OnSkillButtonClick);
        EventTriggerListener.Get(PlayerList.gameObject).onClick = ShowBattleInfo;
        EventTriggerListener.Get(Myself.gameObject).onClick = ShowBattleInfo;
        NGManager.CreateNGGame();
        RunningTips.ScaleByScreenOrientation();
    }
    

    protected override void ShowBattleInfo()
    {
        // Battle info opens only in the game scene, and each click creates a new RunningBattleInfo
        // under this transform.
        if (mData._GameScenes == GameScenes.GameScene)
        {
            runningBattleInfo = RunningBattleInfo.Create(transform, null);
        }
    }

    void OnSkillButtonClick()
    {
       playGameMsgModel.SendSkillButton();
    }

    public override void ChangeRole(long userId, int role)
    {
        // For the local user, role 2 shows the skill button and any other role hides it.
        if (userId == Singleton<BaseModel>.Instance.userId)
        {
            if (role == 2)
            {
                SkillButton.Show();
            }
            else
            {
                SkillButton.Hide();
            }
            Myself.ChangeRole(role);
        }
        else
        {
            // Other players are found by scanning the headers under PlayerList, and each child
            // must carry a UI_GamePlayerSmallHeader component.
            int count = PlayerList.childCount;
            for (int i = 0; i < count; i++)
            {
                var small = PlayerList.GetChild(i).GetComponent<UI_GamePlayerSmallHeader>();
                if (userId == small.GetUserId())
                {
                    small.ChangeRole(role);
                }
            }
        }
    }
    
    [UnityEngine.SerializeField]
    public Text KillNum = null;
    
    [UnityEngine.SerializeField]
    public Text CoinNum = null;

    public void AddCoinNum(int coinNum)
    {
        // Zero or negative amounts create no animation, and CoinNum text is not changed here.
        if (coinNum > 0)
        {
            UI_AddIconAnimElement.Create(transform,coinNum);
        }
    }

    protected override void ChildSetUserList(List<NewGamePlayerBaseData> allPlayers)
    {
        // Passes null for self, so the own header is left as is and only the other players are
        // rebuilt.
        SetUserList(null, allPlayers);
    }

    public void ShowVampireCountDown()
    {
       
    }


    public void SetUserList(NewGamePlayerBaseData self, List<NewGamePlayerBaseData> allPlayers)
    {
        try
        {
            base.SetUserList(self, allPlayers);
            if (self != null)
            {
                Myself.Show();
                // Real roles, coins and kills appear only when currentGameState is 3 and readyMS
                // is zero or less. Otherwise the header shows role 1; with readyMS at 2000, for
                // example, every role still reads 1.
                if(currentGameState == 3 && playGameMsgModel.RoomInfo.gameInfo.readyMS <= 0)
                {
                    Myself.SetData(self.userId, self.extends.role, self.headUrl, self.status);
                    CoinNum.text = self.extends.coinCount + "";
                    KillNum.text = self.extends.killCount + "";
                    ChangeRole(self.userId, self.extends.role);
                }else
                {
                    Myself.SetData(self.userId, 1, self.headUrl, self.status);
                }
            }
            // The strip is rebuilt from scratch on each call, and the local user is skipped
            // because it appears in Myself.
            PlayerList.DestroyAllChild();
            foreach (var playerData in allPlayers)
            {
                if (playerData.userId != Singleton<BaseModel>.Instance.userId)
                {
                    var small = UI_GamePlayerSmallHeader.Create(PlayerList, true, 32);
                    if(currentGameState == 3 && playGameMsgModel.RoomInfo.gameInfo.readyMS <= 0)
                    {
                        small.SetData(playerData.userId, playerData.extends.role, playerData.headUrl, playerData.status);
                    }else
                    {
                        small.SetData(playerData.userId, 1, playerData.headUrl, playerData.status);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Any exception is caught and written to the console, which can leave the strip partly
            // built.
            Console.WriteLine(e);
        }
    }

    public void BattleReport(NewGamePlayerBaseData ack, NewGamePlayerBaseData beAck)
    {
    }

    public void GameOver(LGameOverVO overVo)
    {
        base.GameOver(overVo);
    }
    

    

    protected override void ClearUIComponents()
    {
        SettingButton = null;
        PlayInfoButton = null;
        SkillButton = null;
    }
}
