/// <summary>
/// Holds the id and type strings shared by derived notification classes.
/// </summary>
public class ParentNotification
{
	public string noticeId { set; get; }
	public string type { set; get; }
}
