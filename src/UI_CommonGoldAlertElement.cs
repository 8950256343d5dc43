/*
 * Shows completed-task rewards one at a time in a popup, with up to four friend avatars, a
 * message, coin and score text, and icons that fly across the screen. Create loads the prefab and
 * calls Init to wire the OK button and avatar slots. It then calls either showNormal, which shows
 * the head of a TaskCompleteList, or showGameReward, which shows one game reward over an empty
 * list. ShowNext reports the head entry to TaskModel. When the reply arrives, it plays the fly
 * animations or schedules an automatic close. OnOKBtnClick removes the head and shows the next
 * entry, or runs the callback and destroys the popup. The showSeq counter makes late callbacks
 * from an earlier entry do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;
using XLua;

[Hotfix]
public class UI_CommonGoldAlertElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_CommonGoldAlertElement";

    /// <summary>
    /// The four avatar slots in the order role0, role1, role2, role3. Init fills this list, so
    /// ShowNext only works after Init.
    /// </summary>
    List<Image> RoleListItem;
    /// <summary>
    /// Queue of entries to show. Index 0 is the entry on screen, and OnOKBtnClick removes it.
    /// </summary>
    TaskCompleteList allData;
    System.Action Callback;
    /// <summary>
    /// Set only by showGameReward. It chooses the game callback and the top-bar refresh when the
    /// popup closes.
    /// </summary>
    bool gameEnter;
    /// <summary>
    /// Incremented on every dismissal. Async callbacks compare it with the value they captured and
    /// stop if the two differ.
    /// </summary>
    int showSeq;

    [SerializeField] public Button Okbtn;
    [SerializeField] public Image role0;
    [SerializeField] public Image role1;
    [SerializeField] public Image role3;
    [SerializeField] public Image more;
    [SerializeField] public Image Gold;
    [SerializeField] public Image Score;
    [SerializeField] public Image Panel;
    [SerializeField] public Image role2;
    [SerializeField] public RectTransform FriendList;
    [SerializeField] public RectTransform rewardview;
    [SerializeField] public RectTransform btnview;
    [SerializeField] public Text Msg;
    [SerializeField] public Text ScoreText;
    [SerializeField] public Text GoldText;

    void Init()
    {
        Okbtn.onClick.AddListener(OnOKBtnClick);

        RoleListItem = new List<Image>();
        RoleListItem.Add(role0);
        RoleListItem.Add(role1);
        RoleListItem.Add(role2);
        RoleListItem.Add(role3);
    }

    void showNormal(TaskCompleteList data)
    {
        allData = data;
        ShowNext();
    }

    public void showGameReward(TaskCompletedValue data, System.Action callback)
    {
        // With an empty list, OnOKBtnClick has nothing to remove or show, so it goes straight to
        // the callback and Destroy.
        allData = new TaskCompleteList();
        allData.list = new List<TaskCompleteData>();
        Callback = callback;
        btnview.Hide();
        FriendList.Hide();
        Msg.text = "游戏奖励";
        GoldText.text = data.coin + "";
        ScoreText.text = data.score + "";

        gameEnter = true;
        // Game rewards close on their own after 1.2 seconds and never run the fly animation; the
        // callback runs when the alert closes.
        Invoke("OnOKBtnClick", 1.2f);
    }

    public void ShowNext()
    {
        btnview.Show();

        // Precondition: allData.list must have at least one entry, because index 0 is read without
        // a check.
        TaskCompleteData data = allData.list[0];

        var num = data.userList.Count;

        if (num > 0)
        {
            FriendList.Show();

            // Only four slots exist. For example, num = 6 shows all four slots plus the "more"
            // marker, while num = 2 shows slots 0–1 and hides slots 2–3.
            for (var i = 0; i < 4; i++)
            {
                if (i < num)
                {
                    RoleListItem[i].Show();
                    this.SetImage(RoleListItem[i].transform.Find("AvatorButton").GetComponent<Image>(), data.userList[i], LRUCacheGCLevel.High);
                }
                else
                {
                    RoleListItem[i].Hide();
                }
            }

            if (num > 4)
            {
                more.Show();
            }
            else
            {
                more.Hide();
            }
        }
        else
        {
            FriendList.Hide();
        }

        // A key not listed here leaves Msg with the text it already had.
        switch (data.key)
        {
            case "tongxuelu": Msg.text = "成功开启通讯录"; break;
            case "friend": Msg.text = "成功邀请<color=#ff0000ff>" + num + "</color>位好友加入"; break;
            case "game": Msg.text = "游戏奖励"; break;
            case "gift": Msg.text = "礼物奖励"; break;
        }

        GoldText.text = data.coinDesc;
        ScoreText.text = data.scoreDesc;

        // An empty coinDesc hides the gold row, and the reply below then skips the gold flight and
        // goes straight to flyScore.
        if (data.coinDesc == "")
        {
            Gold.Hide();
        }
        else
        {
            Gold.Show();
        }

        // Captures the current sequence so that a server reply arriving after the user has
        // dismissed this entry is ignored.
        var seq = showSeq;
        Singleton<TaskModel>.Instance.updateCompletedUserTask(data.taskId,
            (resultData) =>
            {
                if (seq != showSeq)
                {
                    return;
                }
                // Fly animations play only while the current page is UI_IMFrameworkPanel. On any
                // other page, the popup closes itself 1.2 seconds after the reply.
                if (UIAdapter.CurrPage.GetType() == typeof(UI_IMFrameworkPanel))
                {
                    if (data.coinDesc == "")
                    {
                        Invoke("flyScore", 0.1f);
                    }
                    else
                    {
                        StartCoroutine(PlayFly());
                    }
                }
                else
                {
                    Invoke("OnOKBtnClick", 1.2f);
                }
            });
    }

    /// <summary>
    /// Calls flyGold four times, 0.1 s apart. About 0.6 s later it calls flyScore, so the score
    /// flight starts roughly 1.0 s after the coroutine begins.
    /// </summary>
    IEnumerator PlayFly()
    {
        //更新金币
        for (var i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.1f);
            flyGold();
        }

        //更新积分
        yield return new WaitForSeconds(0.6f);
        flyScore();
    }

    void flyGold()
    {
        var toCenter = Vector3.zero;

        // A popup opened through showNormal has gameEnter false, so from there flyGold returns
        // here and draws nothing.
        if (!gameEnter)
        {
            return;
        }

        // Only MineSweeping and Billiard get the gold flight. Every other game id returns without
        // drawing.
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.MineSweeping:
            case GameId.Billiard:
                break;
            default:
                return;
        }

        var flyGold = new GameObject();
        flyGold.name = "flyGold";
        flyGold.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Page/UI_CommonGoldAlertElement/renwu_icon_jinbi");
        flyGold.GetComponent<Image>().SetNativeSize();
        flyGold.transform.SetParent(transform, false);
        flyGold.transform.position = new Vector3(Gold.transform.position.x, Gold.transform.position.y, Gold.transform.position.z);

        // Over 1 second, the icon shrinks to 20% while moving to the world origin, and it is
        // destroyed when the move ends.
        flyGold.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1f);
        flyGold.transform.DOMove(toCenter, 1f).OnComplete(
            () =>
            {
                GameObject.Destroy(flyGold);
            });

    }

    void flyScore()
    {
        var flyScore = new GameObject();
        flyScore.name = "flyScore";
        flyScore.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Page/UI_CommonGoldAlertElement/renwu_icon_renwi");
        flyScore.GetComponent<Image>().SetNativeSize();
        flyScore.transform.SetParent(transform, false);
        flyScore.transform.position = new Vector3(Score.transform.position.x, Score.transform.position.y, Score.transform.position.z);

        var toCenter = Vector3.zero;
        // Captured so that a finished flight closes the popup only if the same entry is still
        // showing.
        var seq = showSeq;

        flyScore.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1f);
        flyScore.transform.DOMove(toCenter, 1f).OnComplete(
            () =>
            {
                GameObject.Destroy(flyScore);
                if (seq == showSeq)
                {
                    // Closes 0.2 s after the flight lands, which advances to the next entry or
                    // destroys the popup.
                    Invoke("OnOKBtnClick", 0.2f);
                }

                // Refreshes the game top bar when gameEnter is set. Otherwise it sends the general
                // user-info refresh.
                if (gameEnter)
                {
                    Callback.InvokeGracefully();
                    MsgMgr.SendMessage(UIEventID.GameUpdateTopBarUserinfo);

                }
                else
                {
                    MsgMgr.SendMessage(UIEventID.UpdateUserinfo);
                }
            });
    }

    public static UI_CommonGoldAlertElement Create(TaskCompleteList data)
    {
        var comp = ResLoader.LoadAndCreat(PATH).GetComponent<UI_CommonGoldAlertElement>();
        comp.Init();
        comp.showNormal(data);
        // Parented to the root canvas after it is filled in. Passing worldPositionStays false
        // keeps the prefab's local layout.
        comp.transform.SetParent(UIAdapter.RootCanvas.transform, false);
        return comp;
    }

    public static UI_CommonGoldAlertElement Create(TaskCompletedValue data, System.Action callback)
    {
        var comp = ResLoader.LoadAndCreat(PATH).GetComponent<UI_CommonGoldAlertElement>();
        comp.Init();
        comp.showGameReward(data, callback);
        comp.transform.SetParent(UIAdapter.RootCanvas.transform, false);
        return comp;
    }

    void OnBgBtnClick()
    {
    }

    void OnOKBtnClick()
    {
        // Cancels any pending automatic close or fly sequence, so a manual click does not trigger
        // a second close for the same entry.
        CancelInvoke();
        StopAllCoroutines();
        showSeq++;
        if (allData.list.Count > 0)
        {
            allData.list.RemoveAt(0);
        }

        //如果还有下一条，嗲用ShowNext
        if (allData.list.Count > 0)
        {
            ShowNext();
        }
        else
        {
            if (gameEnter)
            {
                Callback.InvokeGracefully();
                MsgMgr.SendMessage(UIEventID.GameUpdateTopBarUserinfo);
            }
            // Unity's bool check on gameObject is false once the object has been destroyed, which
            // skips a repeated Destroy.
            if (gameObject)
            {
                Destroy(gameObject);
            }
        }
    }
}
