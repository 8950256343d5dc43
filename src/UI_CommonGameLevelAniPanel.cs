/*
 * Plays the end-of-game rank animation for the local user and then closes the panel. InitUI caches
 * the spine, star and medal widgets and hands the message's game-over result to playEffect, which
 * finds the local user's ranking entry and stores its current and previous segments. ToPlay
 * compares them: only a star gain below segment 31 plays the level_starup spine, whose star_start
 * and star_fly events drive ToShowStars and ToFlyStar through LevelEvent, and every other case
 * goes straight to ToMealEffect. ToMealEffect may fade in a medal, then ToRankPanel and ToBack
 * leave through OnBackBtnClick, while a GameStart message cancels pending timers and leaves early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine;

public class UI_CommonGameLevelAniPanelData : UIPanelData
{
    public EventMessage msg;
}

public class UI_CommonGameLevelAniPanel : UIPanel
{
    public delegate void Playover();

    public const string NAME = "UI_CommonGameLevelAniPanel";
    private System.Action Callback;                            //完成回调

    private SkeletonGraphic skeletonGraphic;                  //等级spine
    private SkeletonGraphic endSpineGraphic;                  //星星滚动效果
    private List<Image> stars;                                 //五颗星
    private Image flystar;                                     //星星图片
    private Image meal;                                        //勋章图片
    private GameObject endspine;                              //完成spine

    /// <summary>
    /// Star layouts for one to five stars, stored as x,y pairs centred on (375, -300); ToShowStars
    /// subtracts that centre, so the middle star of starPos3 lands at (0, 0) and its left star at
    /// (-80, -29).
    /// </summary>
    private int[,] starPos1 = { { 375, -300 } };
    private int[,] starPos2 = { { 335, -320 }, { 415, -320 } };
    private int[,] starPos3 = { { 295, -329 }, { 375, -300 }, { 455, -329 } };
    private int[,] starPos4 = { { 255, -353 }, { 335, -320 }, { 415, -320 }, { 495, -353 } };
    private int[,] starPos5 = { { 215, -374 }, { 295, -329 }, { 375, -300 }, { 455, -329 }, { 535, -374 } };

    private GameSegmentData gameSegment;
    private GameSegmentData lastGameSegment;
    /// <summary>
    /// ToMealEffect shows a medal only when this list has entries, and then uses the first entry's
    /// lightIcon.
    /// </summary>
    List<GameOverMeadlVO> medalList = new List<GameOverMeadlVO>();

    /// <summary>
    /// 界面私有数据
    /// </summary>
    UI_CommonGameLevelAniPanelData mPrivateData = null;

    /// <summary>
    /// 界面渲染
    /// </summary>
    /// <param name="uiData"></param>
    protected override void InitUI(IUIData uiData = null)
    {
        // A missing or wrongly typed uiData is replaced with empty data, which also resets
        // mPrivateData and mUIData through the mData setter.
        mData = uiData as UI_CommonGameLevelAniPanelData ?? new UI_CommonGameLevelAniPanelData();
        skeletonGraphic = GetComponentInChildren<SkeletonGraphic>();
        // Subscribed before any animation plays so that the star_start and star_fly events of
        // level_starup reach LevelEvent.
        skeletonGraphic.AnimationState.Event += LevelEvent;
        skeletonGraphic.Skeleton.FindSlot("level_di1");
        stars = new List<Image>();
        for (int i = 0; i < 5; i++)
        {
            // Expects children stars/star0 to stars/star4, whose index order matches the
            // left-to-right order of the layout tables.
            stars.Add(transform.Find($"stars/star{i}").GetComponent<Image>());
        }
        flystar = transform.Find("stars/flystar").GetComponent<Image>();
        meal = transform.Find("meal").GetComponent<Image>();
        endspine = transform.Find("stars/endspine").gameObject;
        endSpineGraphic = endspine.GetComponentInChildren<SkeletonGraphic>();
        // Runs the whole sequence at once with no completion callback.
        playEffect(mData.msg, null);
    }

    /// <summary>
    /// Same flow as the EventMessage overload, but reads the rankings from a GameRankResultData.
    /// </summary>
    public void playEffect(GameRankResultData tempGOR, System.Action callback)
    {
        Callback = callback;
        UserRankData tempData = new UserRankData();
        // Linear search for the local user; if no entry matches, the freshly constructed entry is
        // kept and its segments decide whether the animation is skipped.
        for (int i = 0; i < tempGOR.rankingList.Count; i++)
        {
            UserRankData data = tempGOR.rankingList[i];
            if (data.userId == Singleton<BaseModel>.Instance.userId)
            {
                tempData = data;
                break;
            }
        }
        gameSegment = tempData.gameSegment;
        lastGameSegment = tempData.lastGameSegment;
        if (gameSegment == null || lastGameSegment == null)
        {
            //关卡出现问题，直接跳过动画
            ToMealEffect();
            return;
        }
        ToPlay();
    }

    protected override IUIData GetBackPageData()
    {
        return mData;
    }

    public void playEffect(EventMessage msg, System.Action callback)
    {
        Callback = callback;
        // Expects msg.Params[0] to be a GameOverRes; the cast throws otherwise.
        GameOverRes GOR = (GameOverRes)msg.Params[0];
        RankingListData tempData = new RankingListData();
        for (int i = 0; i < GOR.rankingList.Count; i++)
        {
            RankingListData data = GOR.rankingList[i];
            if (data.userId == Singleton<BaseModel>.Instance.userId)
            {
                tempData = data;
                break;
            }
        }
        gameSegment = tempData.gameSegment;
        lastGameSegment = tempData.lastGameSegment;
        if (gameSegment == null || lastGameSegment == null)
        {
            //关卡出现问题，直接跳过动画
            ToMealEffect();
            return;
        }

        ToPlay();
    }


    /// <summary>
    /// Checks are ordered: a raised level wins, then a raised subLevel, so a star gain animates
    /// only when neither rose. Example: last {level 2, subLevel 3, starCount 1} and now {level 2,
    /// subLevel 3, starCount 2, segment 10} reach the star branch and swap in level_di2 and
    /// level_shuzi3.
    /// </summary>
    private void ToPlay()
    {
        if (gameSegment.level > lastGameSegment.level)
        {
            //该大关提升
            ToMealEffect();
            return;
        }
        else if (gameSegment.subLevel > lastGameSegment.subLevel)
        {
            //该小关提升
            ToMealEffect();
            return;
        }
        else if (gameSegment.starCount > lastGameSegment.starCount)
        {
            // Segment values of 31 or more skip the star animation even when the star count rose.
            if (gameSegment.segment < 31)
            {
                //该Star提升
                skeletonGraphic.Skeleton.SetAttachment("level_di1", $"level_di{gameSegment.level}");
                skeletonGraphic.Skeleton.SetAttachment("level_ming1", $"level_ming{gameSegment.level}");
                skeletonGraphic.Skeleton.SetAttachment("level_qian1", $"level_qian{gameSegment.level}");
                // A subLevel of 0 or below is raised to 1 in the stored segment itself, so
                // level_shuzi0 is never requested.
                if (gameSegment.subLevel <= 0)
                {
                    gameSegment.subLevel = 1;
                }
                skeletonGraphic.Skeleton.SetAttachment("level_shuzi1", $"level_shuzi{gameSegment.subLevel}");
                // Non-looping on track 0; the rest of the sequence is driven by this animation's
                // events.
                skeletonGraphic.AnimationState.SetAnimation(0, "level_starup", false);
            }
            else
            {
                ToMealEffect();
            }
            return;
        }
        ToMealEffect();
    }

    void ToMealEffect()
    {
        // Shown even when there is no medal; ToRankPanel hides it again at once in that case.
        meal.Show();
        if (medalList.Count > 0)
        {
            this.SetImage(meal, medalList[0].lightIcon, LRUCacheGCLevel.High);
            meal.ColorAlpha(0);
            // Fades from fully transparent to opaque over one second, and the panel closes three
            // seconds after the fade starts.
            meal.DOFade(1, 1);
            Invoke(nameof(ToRankPanel), 3);
        }
        else
        {
            ToRankPanel();
        }
    }

    void ToRankPanel()
    {
        meal.Hide();
        // Back navigation waits one frame through ToBack instead of running inside this call.
        StartCoroutine(ToBack());
    }

    IEnumerator ToBack()
    {
        yield return null;
        OnBackBtnClick();
    }

    private void LevelEvent(TrackEntry state, Spine.Event e)
    {
        NorrovelDebug.InfoBlue(e.Data.Name);
        string nameString = e.Data.Name;
        // Any other spine event name is ignored.
        switch (nameString)
        {
            case "star_start":
                ToShowStars();
                break;
            case "star_fly":
                ToFlyStar();
                break;
        }
    }

    private void ToShowStars()
    {
        int[,] starPos;
        // The layout follows the previous segment's maxStarCount: values above 5 show all five
        // stars with the five-star layout, and 0 or less falls back to that layout but hides every
        // star.
        int count = lastGameSegment.maxStarCount;
        switch (count)
        {
            case 5:
                starPos = starPos5;
                break;
            case 4:
                starPos = starPos4;
                break;
            case 3:
                starPos = starPos3;
                break;
            case 2:
                starPos = starPos2;
                break;
            case 1:
                starPos = starPos1;
                break;
            default:
                starPos = starPos5;
                break;
        }
        for (int i = 0; i < 5; i++)
        {
            if (i < count)
            {
                stars[i].Show();
                Vector3 tmpPosition = stars[i].transform.localPosition;
                Debug.Log("tmpPosition" + tmpPosition.x + " " + tmpPosition.y);
                // Each visible star restarts from (0, -100) so it slides into place over 0.3
                // seconds.
                tmpPosition.x = 0;
                tmpPosition.y = -100;
                stars[i].transform.localPosition = tmpPosition;

                stars[i].transform.DOLocalMove(new Vector3(starPos[i, 0] - 375, starPos[i, 1] + 300), 0.3f);
                // Stars earned before this game get level_xing1 and the rest get level_xing2, so
                // the newly earned star stays level_xing2 until ToFlyStar swaps it.
                if (i < lastGameSegment.starCount)
                {
                    stars[i].sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/levelEffect/level_xing1");
                }
                else
                {
                    stars[i].sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/levelEffect/level_xing2");
                }
            }
            else
            {
                stars[i].Hide();
            }
        }
    }

    private void ToFlyStar()
    {
        flystar.Show();
        // Targets the newest star's slot, index starCount - 1 of the current segment; with
        // starCount 3 the flying star ends on stars[2].
        Vector3 endPosition = stars[gameSegment.starCount - 1].transform.localPosition;
        flystar.transform.DOLocalMove(endPosition, 0.4f).onComplete = () =>
        {
            flystar.Hide();
            stars[gameSegment.starCount - 1].sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/levelEffect/level_xing1");
            // The end effect is skipped when its spine has no AnimationState, but the delayed
            // ToMealEffect still runs.
            if (endSpineGraphic.AnimationState != null)
            {
                endSpineGraphic.AnimationState.SetAnimation(0, "animation", false);
                endspine.transform.localPosition = endPosition;
            }
            // Two seconds after landing, the medal step begins, which in turn closes the panel.
            Invoke(nameof(ToMealEffect), 2);
        };
    }

    private void ToShowFlyEndStarSpine()
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Cancelling both timers first keeps a delayed ToMealEffect or ToRankPanel from running after
    /// the panel has already gone back.
    /// </summary>
    private void GameStart(EventMessage msg)
    {
        CancelInvoke(nameof(ToMealEffect));
        CancelInvoke(nameof(ToRankPanel));
        OnBackBtnClick();
    }

    protected void Start()
    {
        // Paired with the removal in OnDestroy so the listener does not outlive the panel.
        MsgMgr.AddListener(UIEventID.GameStart, GameStart);
    }

    /// <summary>
    /// 释放监听
    /// </summary>
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.GameStart, GameStart);
    }

    protected override void ClearUIComponents()
    {

    }

    /// <summary>
    /// The getter lazily creates empty data; the setter keeps the base mUIData field pointing at
    /// the same object.
    /// </summary>
    public UI_CommonGameLevelAniPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_CommonGameLevelAniPanelData());
        }

        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
