/*
 * Renders one avatar and name widget in three modes, chosen by the Init overload: a UserVO with a
 * message id, a seated player (UsersData) or a spectator (VisitorData). Each public Init stores
 * its data object first and then runs the private shared Init. That shared Init wires the icon
 * button, decides whether it is clickable and loads the head image through HeadUrl. Separate
 * public methods toggle the score text, the first-place badge, the lineup marker and a countdown
 * overlay with a looping arrow tween. The static Create overloads instantiate the prefab at PATH
 * and call the matching Init.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 人物头像及人物名称的单一控件
/// </summary>
[Hotfix]
public class UI_CommonIconElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_CommonIconElement";

    [SerializeField] public Button IconBtn;
    [SerializeField] public GameObject LineUpImg;
    [SerializeField] public Image Icon;
    [SerializeField] public Image IconBg;
    [SerializeField] public Image GenderImg;
    [SerializeField] public Image CountDownImg;
    [SerializeField] public Image FirstImg;
    [SerializeField] public Image Arrow;
    [SerializeField] public Image NameBg;
    [SerializeField] public Text CountDownText;
    [SerializeField] public Text NameText;
    [SerializeField] public Text ScoreText;
    [SerializeField] public RawImage Avatar;
    [SerializeField] public Image BillardIndex;

    public int Score;
    public UserVO CurUser;
    public UsersData CurPlayer;
    public VisitorData CurVisitor;
    public bool IsPlayer;
    private bool GotoPersonalCenter;
    private string MsgId;
    private string path;
    public void Init(UserVO user, string msgId, float scale = 1, bool isMirror = false)
    {
        // CurUser must be set before the shared Init, because that Init calls SetIcon, which reads
        // HeadUrl.
        CurUser = user;
        Init(false, 0, false);

        // The shared Init with isFight false has just disabled the button, so it is re-enabled
        // here. Setting GotoPersonalCenter to true makes a click send IMHeadIconClick instead of
        // opening the gift element.
        IconBtn.enabled = true;
        GotoPersonalCenter = true;
        MsgId = msgId;

        IsShowFirstImg(false);
        GenderImg.Hide();
        if (NameBg)
        {
            NameBg.Hide();
        }
        NameText.Hide();

        transform.LocalScale(Vector3.one * scale);

        // Only the RawImage is flipped for isMirror. The name text and the other parts keep their
        // orientation.
        Avatar.transform.LocalScale(isMirror ? new Vector3(-1, 1, 1) : Vector3.one);
    }

    /// <summary>
    /// 初始化，显示人物头像及名字，根据性别区分颜色
    /// </summary>
    public void Init(UsersData player, bool isFight, int score, bool isActiveBtn)
    {
        CurPlayer = player;
        Init(isFight, score, isActiveBtn);

        IsShowFirstImg(false);
        SetScore(score);

        NameText.text = Util.SubUnistr(CurPlayer.nickName, 8);//名字过长截取8位

        FirstImg.sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/common_player_king");
        LineUpImg.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/sl_match_lineup_arraw");
        GenderImg.Hide();

        int gameId = Singleton<BaseModel>.Instance.gameId;

        // When gameId is 6, a seat badge is shown. Position is zero-based, so position 0 loads
        // Game_Navigation_1.
        if (gameId == 6)
        {
            BillardIndex.Show();
            int position = player.position + 1;
            BillardIndex.sprite = ResLoader.Load<Sprite>($"UI/Game/Billiard/AB/Game_Navigation_{position}");
        }
    }

    /// <summary>
    /// * 观众
    /// </summary>
    public void Init(VisitorData player, bool isFight, int score, bool isActiveBtn)
    {
        CurVisitor = player;
        Init(isFight, score, isActiveBtn);

        NameText.text = Util.SubUnistr(CurVisitor.nickName, 8);
        SetScore(score);

        GenderImg.Hide();

        //由于设计需求，观众的头像需要变大，所以修改大小与位置
        Icon.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        Icon.transform.LocalPosition(new Vector3(0, -3, 0));

        // The shared Init has just hidden the lineup marker. It is shown again only when this
        // spectator's lineUp is set.
        IsShowLineUp(player.lineUp);
    }

    /// <summary>
    /// 初始化活动按钮
    /// </summary>
    private void Init(bool isFight, int score, bool isActiveBtn)
    {
        IsPlayer = isFight;
        IsShowLineUp(false);
        // Removing the listener before adding it keeps a single OnClickIconBtn subscription even
        // when the same element is initialised more than once.
        IconBtn.onClick.RemoveListener(OnClickIconBtn);
        IconBtn.onClick.AddListener(OnClickIconBtn);

        IconBtn.enabled = isActiveBtn;

        // Spectators (isFight false) are never clickable, whatever isActiveBtn says. Players keep
        // the isActiveBtn setting and get the arrow sprite that the countdown overlay uses.
        if (!isFight)
        {
            IconBtn.enabled = false;
        }
        else
        {
            Arrow.sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/jiantou@2x");
        }

        SetIcon();

        IconBg.color = AppUtils.AvatarBgColor;
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    void OnClickIconBtn()
    {
        // Only the UserVO Init sets GotoPersonalCenter, so a player-mode click takes this branch.
        // It opens the gift-or-animation element for CurPlayer under the playing panel.
        if (!GotoPersonalCenter)
        {
            UI_CommonGiveGiftOrAnimationElement.Create(UIAdapter.GetUI<UI_CommonPlayingPanel>().transform, CurPlayer);
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        }
        else
        {
            MsgMgr.SendMessage(UIEventID.IMHeadIconClick, CurUser.id, MsgId);
        }
    }

    public void IsShowLineUp(bool isShow)
    {
        LineUpImg.SetActive(isShow);
    }

    public void SetIcon()
    {
        // The cropped URL is kept in the path field so the load callbacks can tell whether the
        // element has since been given another image.
        path = ImageUtils.CropQiNiuImageUrl(HeadUrl, ImageUtils.CropImagePage.Header);
        if (!String.IsNullOrEmpty(path))
        {
            this.Load(path, (str) => {
                // A result that no longer matches the current path is discarded, and the current
                // path is requested again. That retry is applied only if it matches as well. An
                // empty path skips loading and leaves the old texture in place.
                if (str == path)
                {
                    Avatar.texture = ImageManagerExtension.ToTexture2D(str);
                }
                else
                {
                    this.Load(path, (strNew) => {
                        if (path == strNew)
                        {
                            Avatar.texture = ImageManagerExtension.ToTexture2D(strNew);
                        }
                    });
                }
            });
        }
    }

    string HeadUrl
    {
        get
        {
            var url = "";
            // Lookup order is player, then spectator, then UserVO. One of the three must be set
            // before SetIcon runs.
            if (CurPlayer != null)
            {
                url = CurPlayer.headUrl;
            }
            else if (CurVisitor != null)
            {
                url = CurVisitor.headUrl;
            }
            else
            {
                url = CurUser.headUrl;
            }
            return url;
        }
    }

    public void IsShowFirstImg(bool isShow)
    {
        FirstImg.gameObject.SetActive(isShow);
    }

    public void ChangeNamePos(Vector3 pos, bool isShowBg = false)
    {
        NameText.transform.parent.localPosition = pos;
        NameText.transform.parent.GetComponent<Image>().enabled = isShowBg;
    }

    /// <summary>
    /// 改变字体显示内容
    /// </summary>
    /// <param name="score">比分</param>
    public void SetScore(int score)
    {
        // A score of zero or less blanks the text and leaves the Score field at its previous
        // value.
        if (score > 0)
        {
            Score = score;
            ScoreText.text = Score.ToString();

            // Genders up to and including GenderBoy get the blue colour, GenderGirl gets pink, and
            // any other value keeps the previous colour. A spectator's gender comes from CurVisitor.
            int gender = CurPlayer != null ? CurPlayer.gender : CurVisitor.gender;
            if (gender <= (int)GenderType.Boy)
            {
                ScoreText.color = ColorExtension.HexToColor("009CBDFF");
            }
            else if (gender == (int)GenderType.Girl)
            {
                ScoreText.color = ColorExtension.HexToColor("F9618AFF");
            }
        }
        else
        {
            ScoreText.text = "";
        }
    }

    public void DeleteIconElement()
    {
        Destroy(gameObject);
    }

    public void ShowCountDownUI(int totaleTime, int curTime)
    {
        IsShowCountDownUI(true);
        if (CountDownText)
        {
            CountDownText.text = curTime.ToString();
        }
        // With curTime 0, the text "0" is written first, then the overlay is hidden and the avatar
        // colours are restored. A run of 3, 2, 1 stays grey with the arrow moving until 0 arrives.
        if (curTime == 0)
        {
            IsShowCountDownUI();
        }
    }

    Tweener ArrowTweener;
    public void IsShowCountDownUI(bool isShow = false)
    {
        if (CountDownImg)
        {
            CountDownImg.gameObject.SetActive(isShow);
        }
        if (isShow)
        {
            Arrow.Show();
            if (null == ArrowTweener)
            {
                // The tween is created once and reused. It moves the arrow to local Y 20 over one
                // second and loops without end (-1), which is why hiding pauses it rather than
                // recreating it.
                ArrowTweener = Arrow.transform.DOLocalMoveY(20, 1f).SetLoops(-1);
            }
            ArrowTweener.Play();
            // Greying Avatar and IconBg marks the countdown state. The else branch restores white
            // and the shared AvatarBgColor.
            this.Avatar.color = Color.gray;
            IconBg.color = Color.gray;
        } else
        {
            this.Avatar.color = Color.white;
            IconBg.color = AppUtils.AvatarBgColor;
            Arrow.Hide();
            if (null != ArrowTweener)
            {
                ArrowTweener.Pause();
            }
        }
    }

    /// <summary>
    /// 创建头像控件
    /// </summary>
    /// <param name="parent"></param>
    public static UI_CommonIconElement Create(UserVO user, Transform parent,string msgId, float scale = 1, bool isMirror = false)
    {
        UI_CommonIconElement uiStartedGame = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonIconElement>();
        uiStartedGame.Init(user, msgId, scale, isMirror);

        return uiStartedGame;
    }
    public static UI_CommonIconElement Create(UsersData player, Transform parent, int score = 0, bool isActiveBtn = false)
    {
        UI_CommonIconElement uiStartedGame = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonIconElement>();
        // Player elements pass isFight true, so their button follows isActiveBtn. The spectator
        // overload below passes false, so its button is never clickable.
        uiStartedGame.Init(player, true, score, isActiveBtn);
        return uiStartedGame;
    }

    public static UI_CommonIconElement Create(VisitorData player, Transform parent, int score = 0, bool isActiveBtn = false)
    {
        UI_CommonIconElement uiStartedGame = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonIconElement>();
        uiStartedGame.Init(player, false, score, isActiveBtn);
        return uiStartedGame;
    }
}
