/*
 * Runs the in-game snowball-fight screen on top of BaseNewGamePanel. InitAddGameManager creates a
 * PlaySnowGameMsgModel with this panel as its view, and the view methods below rebuild lists,
 * scores and the result panel from the model's data. The game state picks the layout. In states 1
 * and 2, players fill the waiting seats. In state 3, players split into team1 for the viewer's
 * role and team2 for the others, and the skill button shows. Skill and rescue input reach the
 * model through casts to PlaySnowGameMsgModel.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class UI_SnowGamePanel : BaseNewGamePanel, ISnowGameView {
    public const string NAME = "UI_SnowGamePanel";

    public Button WaitPlayerButton;

    public Button RescueButton;

    public SnowPlayerItem WaitSnowPlayerItem;

    public Text WaitplayerNum;

    public Transform WaitPlayerList;

    public Button WaitPlayerPanelClose;

    public Transform WaitPlayerPanel;

    [SerializeField] public Transform team1;

    [SerializeField] public Transform team2;

    [SerializeField] public Text Team1Score;
    [SerializeField] public Text Team2Score;


    [SerializeField] public Text HitNum;
    [SerializeField] public Text RescueNum;


    [SerializeField] public ETCButton ETCSkillButton;


    private UI_NewGameLeaderboardDialog LeaderboardDialog;
    private SnowGameOverPanel GameoverPanel;

    private SnowBattleInfoPanel SnowBattleInfoPanel;

    /// <summary>
    /// Set by OnSkillButtonDown and cleared once a shot is sent, so OnSkillButtonOn shoots only
    /// after a preceding down.
    /// </summary>
    private bool HasClickSkill;

    protected override void InitAddGameManager() {
        // The model is created first, because ShowBattleInfo, SetUserList and the button handlers
        // all read playGameMsgModel.
        playGameMsgModel = new PlaySnowGameMsgModel(this);
        playGameMsgModel.Init();

        WaitPlayerButton.onClick.AddListener(OnShowWaitPlayerPanel);
        WaitPlayerPanelClose.onClick.AddListener(OnHideWaitPlayerPanel);
        RescueButton.onClick.AddListener(OnRescueButtonClick);


        SFManager.CreateSFGame();
        WaitplayerNum.text = "";
    }

    private void OnShowWaitPlayerPanel() {
        WaitPlayerPanel.Show();
    }

    private void OnHideWaitPlayerPanel() {
        WaitPlayerPanel.Hide();
    }

    protected override void ShowBattleInfo() {
        SnowBattleInfoPanel = SnowBattleInfoPanel.Create(transform);
        SnowBattleInfoPanel.ShowBattleInfo(playGameMsgModel.MySelf.extends.role);
    }


    public void OnSkillButtonDown() {
        NorrovelDebug.InfoLightblue("OnSkillButtonDown");
        ((PlaySnowGameMsgModel) playGameMsgModel).SnowBallReadyShoot();
        HasClickSkill = true;
    }

    public void OnSkillButtonOn() {
        NorrovelDebug.InfoLightblue("OnSkillButtonOn");
        // Without a prior down, this callback does nothing, so one press yields at most one shot.
        if (HasClickSkill) {
            NorrovelDebug.InfoLightblue("OnSkillButtonOnSucc");
            ((PlaySnowGameMsgModel) playGameMsgModel).SnowBallShoot();
            HasClickSkill = false;
        }
    }

    private void OnRescueButtonClick() {
        ((PlaySnowGameMsgModel) playGameMsgModel).SnowRescue();
    }

    protected override void OnUpdate() {
        base.OnUpdate();
    }

    public void ShowRescueButton(bool b) {
        RescueButton.gameObject.SetActive(b);
    }

    /// <summary>
    /// Searches both team lists because the user may be in either one. An unknown user id changes
    /// nothing, and the item stays in its list even when the role changes.
    /// </summary>
    public override void ChangeRole(long userId, int role) {
        changeRoleInTeam(userId, role, team1);
        changeRoleInTeam(userId, role, team2);
    }

    private void changeRoleInTeam(long userId, int role, Transform team) {
        for (int i = 0, length = team.childCount; i < length; i++) {
            var p = team.GetChild(i).GetComponent<SnowPlayerItem>();
            if (userId == p.GetUserId()) {
                // Passes the viewer's real role as mySelfRole.
                p.ChangeRole(role, playGameMsgModel.MySelf.extends.role);
            }
        }
    }

    public void ChangeGameState(int state) {
        base.ChangeGameState(state);
        // State 3 shows the skill button and hides the waiting-list button; every other state does
        // the reverse.
        if (state == 3) {
            ETCSkillButton.Show();
            WaitPlayerButton.Hide();
        }
        else {
            ETCSkillButton.Hide();
            WaitPlayerButton.Show();
        }
    }

    public void ShowUIdata(
        Dictionary<string, int> teamScore, NewGamePlayerBaseData self) {
        if (currentGameState == 3) {
            HitNum.text = self.extends.killCount + "";
            RescueNum.text = self.extends.rescueCount + "";

            if (teamScore != null) {
                // Team1Score always shows the viewer's side: a role-1 viewer reads key "1", and
                // any other role reads key "2". Both keys must be present, or the indexer throws.
                if (self.extends.role == 1) {
                    Team1Score.text = teamScore["1"] + "";
                    Team2Score.text = teamScore["2"] + "";
                }
                else {
                    Team1Score.text = teamScore["2"] + "";
                    Team2Score.text = teamScore["1"] + "";
                }
            }
        }
    }

    [UsedImplicitly]
    public void SetUserList(NewGamePlayerBaseData self, List<NewGamePlayerBaseData> allPlayers) {
        try {
            base.SetUserList(self, allPlayers);

            if (self != null) {
                if (currentGameState == 1 ||
                    currentGameState == 2) {
                    // Action code 0 keeps the tip hidden.
                    WaitSnowPlayerItem.SetData(self.userId, self.extends.role, self.headUrl, 0);
                }
                else {
                    ShowUIdata(playGameMsgModel.RoomInfo.gameInfo.teamScore, self);
                }
            }

            // Both team lists and all eight seats are emptied before refilling, so repeated calls
            // do not duplicate items.
            team1.DestroyAllChild();
            team2.DestroyAllChild();
            clearWaitPlayerPanel();
            var blueCount = 0;
            foreach (var p in allPlayers) {
                if (currentGameState == 1 ||
                    currentGameState == 2) {
                    // Seats are found by child name plus a running index; the third player goes to
                    // SnowWaitPlayerItem2.
                    WaitPlayerList.Find("SnowWaitPlayerItem" + blueCount).GetComponent<SnowWaitPlayerItem>()
                        .setData(p);
                    blueCount++;
                    // Rewritten on each pass; with five players it ends as "5/8".
                    WaitplayerNum.text = allPlayers.Count + "/" + 8;
                }
                else if (currentGameState == 3) {
                    SnowPlayerItem item;
                    // Sorting by the viewer's role keeps the viewer's team in team1, whichever
                    // role number it has.
                    if (p.extends.role == playGameMsgModel.MySelf.extends.role)
                        item = SnowPlayerItem.Create(team1);

                    else
                        item = SnowPlayerItem.Create(team2);

                    item.SetData(p.userId, p.extends.role, p.headUrl, p.extends.actionCode,
                        playGameMsgModel.MySelf.extends.role);
                }
            }

            if (SnowBattleInfoPanel != null)
                SnowBattleInfoPanel.ChangeBattleInfo(allPlayers);
        }
        catch (Exception e) {
            // Any exception, such as a missing seat or score key, is caught and written to the
            // console, leaving the screen partly updated.
            Console.WriteLine(e);
        }
    }

    protected override void ChildSetUserList(List<NewGamePlayerBaseData> allPlayers) {
        // With self null, only the lists are rebuilt; the viewer's own item and scores stay as
        // they are.
        SetUserList(null, allPlayers);
    }

    private void clearWaitPlayerPanel() {
        int index = 0;
        while (index < 8) {
            // Seats carry the suffixes 0 to 7, and a null call blanks each one.
            WaitPlayerList.Find("SnowWaitPlayerItem" + +index).GetComponent<SnowWaitPlayerItem>().setData(null);
            index++;
        }
    }

    #region IBaseGameView成员

    public void AddCoinNum(int killNum, int coinNum) {
    }

    public void GameOver(LGameOverVO overVo) {
        base.GameOver(overVo);

        // The result panel is created once and reused on later calls.
        if (GameoverPanel == null) {
            GameoverPanel = SnowGameOverPanel.Create(transform);
        }

        GameoverPanel.SetPlayerData(overVo.gameInfo, playGameMsgModel.MySelf.extends.role);


        ETCSkillButton.Hide();
    }

    protected override void ClearUIComponents() {
        SettingButton = null;
        PlayInfoButton = null;
        SkillButton = null;
    }

    #endregion
}
