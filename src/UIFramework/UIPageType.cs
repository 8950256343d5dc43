/// <summary>
/// 界面名称枚举，ToString() 就是 UIAdapter.JumpToPage 用的界面名
/// </summary>
public enum UIPageType
{
    UI_AvatarDetectPanel,
    UI_WebViewPanel,
}
