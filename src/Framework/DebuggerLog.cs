using UnityEngine;

/// <summary>
/// 游戏内日志窗口的开关：m_IsVisible 为 true 时显示（GM 面板打开它）。
/// </summary>
public class DebuggerLog : MonoBehaviour
{
    public static bool m_IsVisible;
}
