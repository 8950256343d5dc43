/*
 * Fills one row of the game ranking list. Create instantiates the prefab at PATH, and Init shows
 * the rank badge, avatar, nickname, gained score and game segment for one RankingListData.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏排名item
/// </summary>
[Hotfix]
public class UI_CommonRankElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_CommonRankElement";

    [SerializeField] public Image Bg;
    [SerializeField] public Image RankImg;
    [SerializeField] public Image Avatar;
    [SerializeField] public Image StarImg;
    [SerializeField] public Image ScoreIconImg;
    [SerializeField] public Image GenderImg;
    [SerializeField] public Text ScoreText;
    [SerializeField] public Text NameText;
    [SerializeField] public Text ScoreNameText;
    [SerializeField] public Text StarNum;

    public List<Image> StartList = new List<Image>();
    private  UI_GameLevelElement levelElement;
    private void Init(RankingListData rankData, int index)
    {
        // The badge sprite is chosen by an index suffix, so index 2 loads pb_youxijieshu_2.
        Sprite rank = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/pb_youxijieshu_" + index);

        RankImg.sprite = rank;

        ImageManagerExtension.SetImage(this,this.Avatar, rankData.headUrl);

        // The local user's own row is marked by setting the background alpha to 0.2.
        if (rankData.userId == Singleton<BaseModel>.Instance.userId)
        {
            Bg.ColorAlpha(0.2f);
        }
        NameText.text = rankData.nickName;
        // A score of 15 shows as "+15分".
        ScoreText.text = "+" + rankData.score + "分";
        // The level widget is looked up by the child path RankImg/GameLevel on every Init, so the
        // prefab must contain that hierarchy.
        levelElement = transform.Find("RankImg/GameLevel").GetComponent<UI_GameLevelElement>();
        levelElement.SetGameLevel(rankData.gameSegment);
    }

    public static UI_CommonRankElement Create(RankingListData rankData, int index, Transform parent)
    {
        UI_CommonRankElement uiStartedGame = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonRankElement>();
        uiStartedGame.Init(rankData, index);

        return uiStartedGame;
    }
}
