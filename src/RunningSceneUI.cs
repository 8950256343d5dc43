/*
 * Game scene view for the running mode. Init creates RunningGameControl and routes skill-button
 * and header clicks. SetUserList rebuilds the player header lists from the models, choosing layout
 * by game type and currentGameState, and refreshes an open battle-info panel. The other methods
 * forward role changes, kills, coins and game over to headers, tips and panels.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 血战延时炸弹人游戏界面
/// </summary>
public class RunningSceneUI : BaseNewGameSceneUI, IBaseSceneUI, IViewState
{
    public const string PATH = "Prefab/Game/Running/AB/RunningGameSceneUI";

    public RunningTips RunningTips;

    //战绩
    public UI_GamePlayerSmallHeader Myself;
    public Transform PlayerList;
    public Transform WaitPlayerList;
    [SerializeField]
    public Text KillNum;
    [SerializeField]
    public Text CoinNum;
    //点击玩家查看战绩界面
    RunningBattleInfo runningBattleInfo;

    /// <summary>
    /// 绑定点击事件
    /// </summary>
    protected override void InitAddGameManager()
    {
        // The control is created and initialised before the listeners are attached, so a skill
        // click always has a model to send through.
        playGameMsgModel = new RunningGameControl(this);
        playGameMsgModel.Init();
        SkillButton.onClick.AddListener(OnSkillButtonClick);
        EventTriggerListener.Get(PlayerList.gameObject).onClick = ShowBattleInfo;
        EventTriggerListener.Get(Myself.gameObject).onClick = ShowBattleInfo;
        RuningGameManager.GetInstance();
        RunningTips.ScaleByScreenOrientation();
    }


    /// <summary>
    /// 点击头像显示战绩界面
    /// </summary>
    protected override void ShowBattleInfo()
    {
        // The panel is only created while the current scene is GameScene; the reference is kept so
        // SetUserList can refresh it.
        if (Singleton<GameMananger>.Instance.CurrentGameScene == GameScenes.GameScene)
        {
            runningBattleInfo = RunningBattleInfo.Create(transform, null);
            runningBattleInfo.ChangeBattleInfo();
        }
    }

    /// <summary>
    /// 点击技能按钮
    /// </summary>
    void OnSkillButtonClick()
    {
        playGameMsgModel.SendSkillButton();
    }

    /// <summary>
    /// 改变角色状态
    /// </summary>
    public override void ChangeRole(long userId, int role)
    {
        // For the local user, the skill button is only shown while the role is Monster, and it is
        // left unchanged until the frame index is above zero. Other users are matched by id across
        // PlayerList children.
        if (userId == Singleton<BaseModel>.Instance.userId)
        {
            //改变攻击按钮状态
            if (ModelHandle.GetInstance().CurrentFrameIndex() > 0)
            {
                SkillButton.gameObject.SetActive(role == (int)RoleType.Monster);
                Myself.ChangeRole(role);
            }
        }
        else
        {
            var otherPlayer = PlayerList.childCount;
            for (int i = 0; i < otherPlayer; i++)
            {
                var player = PlayerList.GetChild(i).GetComponent<UI_GamePlayerSmallHeader>();
                if (userId == player.GetUserId())
                {
                    player.ChangeRole(role);
                }
            }
        }
    }
    protected override void ChildSetUserList(List<UIPlayerModel> allPlayers)
    {
        // Passing a null self skips the Myself header and only rebuilds the other lists.
        SetUserList(null, allPlayers);
    }

    public void ShowVampireCountDown()
    {
        // The wait duration comes from showVampireDelayMS in the current game config.
        RunningTips.ShowWait(ModelHandle.GetInstance().GetCurrentGameConfig().showVampireDelayMS, ModelHandle.GetInstance().GetMySelfUIData(), null);
    }
    public void SetUserList(UIPlayerModel self, List<UIPlayerModel> allPlayers)
    {
        base.SetUserList(self, allPlayers);
        if (self != null)
        {
            Myself.Show();
            //自己
            ChangeRole(self.UserId, (int)self.Role);
            // State 3 shows the user's real role, coins and kills. Other states show Normal, and
            // MatchVampire also hides the user's own header.
            if (currentGameState == 3)
            {
                Myself.SetData(self.UserId, (int)self.Role, self.HeadUrl, self.Status);
                CoinNum.text =""+ self.CoinCount;
                KillNum.text =""+ self.KillCount;
            }
            else
            {
                Myself.SetData(self.UserId, (int)RoleType.Normal, self.HeadUrl, self.Status);
                if (Singleton<BaseModel>.Instance.gameType == GameTypeDefine.MatchVampire)
                {
                    Myself.Hide();
                }
            }
        }
        // Both lists are cleared and rebuilt from allPlayers on every call.
        PlayerList.DestroyAllChild();
        WaitPlayerList.DestroyAllChild();
        foreach (UIPlayerModel data in allPlayers)
        {
            if (Singleton<BaseModel>.Instance.gameType == GameTypeDefine.MatchVampire)
            {
                // In MatchVampire states 1 and 2, every player, including the local user, goes to
                // the waiting list as Normal. Otherwise, only other players go to PlayerList with
                // their real role.
                if (currentGameState == 1 || currentGameState == 2)
                {
                    //显示等待界面玩家
                    UI_GamePlayerSmallHeader.Create(WaitPlayerList, false, 72).SetData(data.UserId, (int)RoleType.Normal, data.HeadUrl, data.Status);
                }
                else//显示游戏界面其他玩家
                {
                    if (data.UserId != Singleton<BaseModel>.Instance.userId)
                    {
                        UI_GamePlayerSmallHeader.Create(PlayerList, true, 32).SetData(data.UserId, (int)data.Role, data.HeadUrl, data.Status);
                    }
                }
            }
            else
            {
                if (data.UserId != Singleton<BaseModel>.Instance.userId)
                {
                    UI_GamePlayerSmallHeader.Create(PlayerList, true, 32).SetData(data.UserId, (int)data.Role, data.HeadUrl, data.Status);
                }
            }
        }

        //如果战绩窗口打开
        if (runningBattleInfo != null)
        {
            //改变战绩信息
            runningBattleInfo.ChangeBattleInfo();
        }
    }

    public void AddCoinNum(int coinNum)
    {
        // The coin animation only plays for positive amounts while the loading background is not
        // active.
        if (coinNum > 0 && !LoadingBg.active)
        {
            UI_AddIconAnimElement.Create(transform, coinNum);
        }
    }

    public void BattleReport(Player ack, Player beAck)
    {
        if (ack != null && beAck != null)
        {
            RunningTips.ShowReport(ack, beAck);
        }
    }

    public void GameOver(GameOver overVo)
    {
        // The base game-over handling runs before the result panel is created on top.
        base.GameOver(overVo);
        RunningGameOver.Create(transform).SetData(overVo);
    }
}
