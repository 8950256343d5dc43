using UnityEngine;

/// <summary>
/// UIPanelManager 的层级部分：层节点由 UIManager 统一管理
/// </summary>
public partial class UIPanelManager
{
    /// <summary>
    /// 取 UILevel（转成 int）对应的层节点
    /// </summary>
    private Transform getLayer(int level)
    {
        return MonoSingleton<UIManager>.Instance.GetLayer((UILevel)level);
    }
}
