/*
 * Builds one row of a two-player result list. Create instantiates the prefab at PATH under parent
 * and then calls Init. Init starts loading the cropped head image and sets the result label from
 * index, the nickname, and the segment level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DoubleRankElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_DoubleRankElement";
    [SerializeField] public Text ResultText;
    [SerializeField] public RawImage Icon;
    [SerializeField] public Image GenderImg;
    [SerializeField] public Text NameText;

    [SerializeField] public UI_GameLevelElement levelElement;

    /// <summary>
    /// An index below zero marks a draw and above zero a loss. At zero, ResultText keeps its prefab
    /// text and color.
    /// </summary>
    void Init( RankingListData rankData, int index )
    {
        // The head image arrives through OnIconLoaded, which converts the given path into Icon's
        // texture.
        this.Load(rankData.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header, DeviceLevel.Middle),
            OnIconLoaded, LRUCacheGCLevel.High);
        var gender = rankData.gender;

        if (index < 0)
        {
            ResultText.text = "平";
        }
        else if (index > 0)
        {
            ResultText.text = "败";
            // The loss color is RGB 237, 118, 94, each divided by 255 to fit Color's 0-1 range.
            ResultText.color = new Color(237 / 255f, 118 / 255f, 94 / 255f);
        }

        NameText.text = rankData.nickName;

        levelElement.SetGameLevel(rankData.gameSegment);
    }

    private void OnIconLoaded( string path )
    {
        Icon.texture = path.ToTexture2D();
    }

    public static UI_DoubleRankElement Create( RankingListData rankData, int index, Transform parent )
    {
        // The loaded prefab must carry UI_DoubleRankElement, or GetComponent returns null and the
        // next line throws.
        var vipIcon = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_DoubleRankElement>();
        vipIcon.Init(rankData, index);
        return vipIcon;
    }
}
