using System.Collections.Generic;
using LitJson;
using XLua;
// 上报 model
[Hotfix]
public class StatisticsModel
{
    public string action;
    /// <summary>
    /// 一类行为 比如 page ui 等
    /// </summary>
    public string typeId;
    /// <summary>
    /// 子类 行为 比如页面操作 ui1 ui2
    /// </summary>
    public string subTypeId;

    public string itemId;
    public string subItemId;
    /// <summary>
    /// 从哪里来 比如大厅 ==> 房间
    /// </summary>
    public string from;
    /// <summary>
    /// 要去到 target
    /// </summary>
    public string target;
    public string ext = "";
    public long timestamp;
    /// <summary>
    /// The timestamp is taken when the model is built, not when it is sent. When ext is null, the
    /// stored JSON string stays empty.
    /// </summary>
    public StatisticsModel(
        string action,//iOS in_view/iOS gone_out/iOS click
        string typeId,//page/ui/sys/store/task
        string subTypeId,//game_control/cla_wa
        string itemId,//jushi/122
        string subItemId,//core_point/up_pai
        string from,//game_control/cla_wa
        string target = "", Dictionary<string, string> ext = null)
    {
        this.action = action;
        this.typeId = typeId;
        this.subTypeId = subTypeId;
        this.itemId = itemId;
        this.subItemId = subItemId;
        this.from = from;
        this.target = target;
        if (ext != null)
        {
            this.ext = JsonMapper.ToJson(ext);
        }
        this.timestamp = MonoSingleton<StatisticsManager>.Instance.GetTimestamp();
    }
}
