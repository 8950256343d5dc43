/*
 * Fills one row of the snowball-fight result list, from either game-over data or live player data.
 * Create instantiates the prefab at PATH under a parent, and the caller then picks a SetData
 * overload. Both overloads choose the row background by comparing the player's role with the
 * viewer's role.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnowPlayerInfoItem : MonoBehaviour {
    public static string PATH = "Prefab/Game/SnowballFight/AB/SnowPlayerInfoItem";

    [SerializeField] public Image PlayerImg;

    [SerializeField] public Text PlayerName;

    [SerializeField] public Text HitNum;
    [SerializeField] public Text RescueNum;
    [SerializeField] public Text CoinNum;

    private void Init() {
    }

    public void SetData(LGameOverPlayer p, int MyselfRole) {
        // A different role loads the first sprite name, and an equal role loads the second.
        GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/SnowballFight/AB/" +
                                                              (p.role != MyselfRole
                                                                  ? "jieguo_liebiao_bj_hong"
                                                                  : "jieguo_liebiao_bj_lan"));
        this.SetImage(PlayerImg, p.headUrl, LRUCacheGCLevel.High);
        PlayerName.text = Util.SubUnistr(p.nickName, 8);
        HitNum.text = p.killCount + "";
        RescueNum.text = p.rescueCount + "";
        // Joins both coin amounts with a plus sign, e.g. rankCoin 30 and winCoin 10 show "30+10".
        CoinNum.text = p.rankCoin + "+" + p.winCoin;
    }


    public void SetData(NewGamePlayerBaseData p, int MyselfRole) {
        GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/SnowballFight/AB/" +
                                                              (p.extends.role != MyselfRole
                                                                  ? "jieguo_liebiao_bj_hong"
                                                                  : "jieguo_liebiao_bj_lan"));
        // Only this overload forces the row size to 452 by 96, and it also leaves the coin text
        // empty.
        transform.rectTransform().sizeDelta = new Vector2(452f, 96f);
        this.SetImage(PlayerImg, p.headUrl, LRUCacheGCLevel.High);
        PlayerName.text = Util.SubUnistr(p.nickName, 8);
        HitNum.text = p.extends.killCount + "";
        RescueNum.text = p.extends.rescueCount + "";
        CoinNum.text = "";
    }

    public static SnowPlayerInfoItem Create(Transform parent) {
        var item = ResLoader.LoadAndCreat(PATH, parent).GetComponent<SnowPlayerInfoItem>();
        item.Init();
        return item;
    }
}
