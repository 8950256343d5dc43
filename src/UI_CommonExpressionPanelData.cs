using UnityEngine;
using UnityEngine.UI;
#if HOTFIX_ENABLE
using XLua;
#endif
/// <summary>
/// 公共自定义表情面板
/// </summary>
#if HOTFIX_ENABLE
    [Hotfix]
#endif
public class UI_CommonExpressionPanelData : UIPanelData {

}
