/*
 * Fills one row of the battle list. The background sprite is chosen by row parity or by whether
 * the row is the local user, then the name, kill count, coin count and small header are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningBattleListPlayerItem : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Running/AB/RunningBattleListPlayerItem";

    [SerializeField]
    public Image Value2;

    [SerializeField]
    public Image Self;

    [SerializeField]
    public Text PlayerName;

    [SerializeField]
    public Text Value1;

    [SerializeField]
    public Text Value2Txt;

    public UI_GamePlayerSmallHeader player;

    private void Init()
    {

    }
    public void SetData(UIPlayerModel p,int index)
    {
        // Rows 1, 3, 5… load suffix 1 and rows 2, 4… load suffix 3; the local user's row is
        // replaced with 2 whatever its index.
        var paintPath = index % 2 == 1 ? 1 : 3;
        if (p.UserId == Singleton<BaseModel>.Instance.userId)  
        {
            paintPath = 2;//自己
        }
        transform.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/bj_paimingditu"+ paintPath);
        // A null nickname is shown as empty text.
        PlayerName.text = p.NickName ?? "";
        Value1.text = p.KillCount + "";
        Value2Txt.text = p.CoinCount + "";
        player.SetData(p.UserId, (int)p.Role, p.HeadUrl,1);
    }

    /// <summary>
    /// 创建战斗列表的玩家项
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static RunningBattleListPlayerItem Create(Transform p)
    {
        var item = ResLoader.LoadAndCreat(PATH, p).GetComponent<RunningBattleListPlayerItem>();
        item.Init();
        return item;
    }

}
