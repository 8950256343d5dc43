/// <summary>
/// 界面名称常量（与各界面的 NAME 相同）
/// </summary>
public static class NameCollection
{
    public const string UI_IMFrameworkPanel = "UI_IMFrameworkPanel";
}
