using UnityEngine;
/// <summary>
/// 金币的特效位置，随机角度控制器
/// </summary>
public class RuningGoldInfo:MonoBehaviour
{
    /// <summary>
    /// 服务器给的金币的id
    /// </summary>
    public int coinId;
    /// <summary>
    /// 服务器给的金币的数量
    /// </summary>
    public int coinAmount;
    /// <summary>
    /// 服务器传的金币位置和角度
    /// </summary>
    [XLua.Hotfix]
    public void SetPosAndRot(GolodInifo goldData)
    {
        // Position and rotation arrive as lists and are converted to vectors; the id and amount
        // are copied as given.
        transform.Position(Util.ListToVector3(goldData.position));
        transform.eulerAngles = Util.ListToVector3(goldData.rotation);
        coinId = goldData.id;
        coinAmount = goldData.amount;
    }
}
