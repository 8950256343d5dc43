/*
 * Fills one row of the end-of-round results. The background uses the same parity and local-user
 * rule as the battle list, with a rank badge, score, reward and small header added.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningOverListPlayerItem : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Running/AB/RunningOverListPlayerItem";

    [SerializeField]
    public Image Self;

    [SerializeField]
    public Image Image;

    [SerializeField]
    public Image Value2;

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

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="p"></param>
    /// <param name="index"></param>
    public void SetData(GameoverPlayer p, int index)
    {
        // Odd rows load suffix 1 and even rows load 3; the local user's row always uses 2.
        var paintPath = index % 2 == 1 ? 1 : 3;
        if (p.UserId == Singleton<BaseModel>.Instance.userId)
        {
            paintPath = 2;//自己
        }
        transform.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/bj_paimingditu" + paintPath);
        // The badge sprite name takes the index directly, so row 1 loads mingci1 and each rank
        // needs its own sprite.
        Image.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/mingci" + index);
        // A null nickname shows as empty text.
        PlayerName.text = p.NickName ?? "";
        Value1.text = p.Score + "";
        Value2Txt.text = p.Reward + "";
        player.SetData(p.UserId, (int)p.Role, p.HeadUrl,1);
    }

    /// <summary>
    /// 创建结算列表的玩家项
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static RunningOverListPlayerItem Create(Transform p)
    {
        var item = ResLoader.LoadAndCreat(PATH, p).GetComponent<RunningOverListPlayerItem>();
        item.Init();
        return item;
    }

}
