/// <summary>
/// 全屏通知
/// </summary>
public class FullScreenNotification : BaseNotification
{
	/// <summary>
	/// 图片地址
	/// </summary>
	public string imageUrl { set; get; }

	/// <summary>
	/// 是否展示关闭按钮
	/// </summary>
	public bool showClose { set; get; }
}
