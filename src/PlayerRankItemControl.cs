/*
 * Shows one row of a ranking list: Replace stores a rank entry with its zero-based rank, and
 * OnDataChanged draws the avatar, rank badge, gender icon, nickname, score and game level from it.
 * Child references are looked up once in Awake, so Replace needs Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a rank entry with its rank so one row can be redrawn from a single object.
/// </summary>
public class UIUserRankData
{
    public UserRankData UserRankData { get; set; }
    public int Rank { get; set; }
}

public class PlayerRankItemControl : MonoBehaviour
{
    private Transform _rankIcon;
    private Transform _male;
    private Transform _female;
    private Transform _header;
    private Text _noValue;
    private Text _nickName;
    private Text _scoreValue;
    private UIUserRankData _userRankData;
    private readonly Color _champColor = new Color(0.8679245f, 0.5561458f, 0.0f);
    private readonly Color _secColor = new Color(0.2807049f, 0.5985633f, 0.7169812f);
    private UI_GameLevelElement levelElement;
    
    public void Replace(UserRankData rankData, int rank)
    {
        // The wrapper is created once and reused by later Replace calls, which overwrite both
        // fields.
        if (_userRankData == null)
        {
            _userRankData = new UIUserRankData();
        }
        _userRankData.UserRankData = rankData;
        _userRankData.Rank = rank;
        OnDataChanged();
    }

    void Awake()
    {
        _rankIcon = transform.Find("RankIcon/Icon");
        _noValue = _rankIcon.Find("Text").GetComponent<Text>();
        _header = transform.Find("Header");
        _male = _header.Find("Male");
        _female = _header.Find("Female");
        _nickName = MineBaseControl.GetChildComponent<Text>(transform.gameObject, "NickStar/NickName");
        _scoreValue = MineBaseControl.GetChildComponent<Text>(transform.gameObject, "ScoreValue");
        levelElement = this.transform.Find("NickStar/GameLevel").GetComponent<UI_GameLevelElement>();
    }

    /// <summary>
    /// 玩家排行数据变化
    /// </summary>
    public void OnDataChanged()
    {
        if (_userRankData != null)
        {
            var rankData = _userRankData.UserRankData;
            // The avatar loads asynchronously from a cropped URL, and the callback sets the sprite
            // when the texture arrives.
            _header.gameObject.GetComponent<Image>().Load(
                ImageUtils.CropQiNiuImageUrl(rankData.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), texture =>
                {
                    _header.gameObject.GetComponent<Image>().sprite = texture.ToSprite();
                }, LRUCacheGCLevel.High);
            // Rank is zero-based: 0 or below shows the champion badge with "1", otherwise the
            // badge shows Rank+1, e.g. Rank 2 shows "3".
            if (_userRankData.Rank <= 0)
            {
                //显示冠军
                MineBaseControl.SetImageFromRes(_rankIcon.gameObject, "UI/Game/PublicOldGame/AB/Result/common_result_icon_champ");
                _noValue.text = "1";
                _noValue.color = _champColor;
            }
            else
            {
                //显示数字
                MineBaseControl.SetImageFromRes(_rankIcon.gameObject, "UI/Game/PublicOldGame/AB/Result/common_result_icon_sec");
                _noValue.text = $"{_userRankData.Rank+1:G}";
                _noValue.color = _secColor;
            }

            // Only the icon matching the gender is shown; any other gender value hides both.
            _female.gameObject.SetActive(rankData.gender == MineData.Gender.Female);
            _male.gameObject.SetActive(rankData.gender == MineData.Gender.Male);
            _nickName.text = rankData.nickName;
            _scoreValue.text = "+" + rankData.score + "分";
            this.levelElement.SetGameLevel(rankData.gameSegment);
        }
    }

    public void DestroySelf()
    {
        Object.Destroy(transform.gameObject);
    }
}
