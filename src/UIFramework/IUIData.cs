/// <summary>
/// 界面数据标记接口：每个界面的 XxxPanelData（UIPanelData 的子类）都实现它，
/// UIAdapter 的页面栈按它的类型判断是不是同一个界面。
/// </summary>
public interface IUIData
{
}

/// <summary>
/// 列表项数据标记接口（UIItemViewBase.Refresh 的参数）。
/// </summary>
public interface IUIItemData
{
}

/// <summary>
/// InfinityScrollRect / ScrollViewDS 里一行的数据（UserVO 等实现它）。
/// </summary>
public interface IInfinityScrollBaseItemData
{
}
