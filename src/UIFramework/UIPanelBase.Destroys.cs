/// <summary>
/// UIPanelBase 的销毁部分
/// </summary>
public partial class UIPanelBase
{
    /// <summary>
    /// 界面物体销毁后调用，子类在这里释放界面以外的东西（监听、计时器……）
    /// </summary>
    protected virtual void Destroys()
    {
    }
}
