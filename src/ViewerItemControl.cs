/*
 * Shows one viewer's avatar, nickname and queue icon, refreshed from the UserData passed to
 * Replace.
 */
using XLua;

public class ViewerItemControl : UnityEngine.MonoBehaviour {
	private UnityEngine.UI.Image _header = default(UnityEngine.UI.Image);
	private UnityEngine.UI.Image Avatar = default(UnityEngine.UI.Image);
	private UnityEngine.GameObject _ququeUpIcon = default(UnityEngine.GameObject);
	private UnityEngine.UI.Text _nickName = default(UnityEngine.UI.Text);
	private UserData _userData;

	public UserData UserData
	{  
		get { return _userData; }
		set { _userData = value; }
	}

	public void Awake()
	{
		// The queue icon and nickname sit under Header, while the avatar sits under IconBg.
		var _imaget = transform.Find("Header");
		_header = _imaget.GetComponent<UnityEngine.UI.Image>();
		Avatar = transform.Find("IconBg/Mask/Avatar")
			.GetComponent<UnityEngine.UI.Image>();
		_ququeUpIcon = _imaget.Find("QueueUpIcon").gameObject;
		_nickName = _imaget.Find("ImageBg/Image/Nickname")
			.GetComponent<UnityEngine.UI.Text>();
	}

	public void Replace(UserData user)
	{
		UserData = user;
		OnDataChanged();
	}

    public void OnDataChanged() {
		// A null user leaves the previous avatar, name and icon on screen.
		if (UserData != null)
		{
			// The cropped avatar loads asynchronously, and the sprite is set only in the callback.
			Avatar.Load(ImageUtils.CropQiNiuImageUrl(UserData.headUrl,
			ImageUtils.CropImagePage.Header,
			DeviceLevel.Middle),
			x => {
				Avatar.sprite = x.ToSprite();
			}, 
			LRUCacheGCLevel.High);

			_nickName.text = UserData.nickName;

			// The icon shows only when the user is lined up.
			_ququeUpIcon.SetActive(UserData.lineUp);
		}
	}

	public void ActiveSelf(bool active)
	{
		transform.gameObject.SetActive(active);
	}

    public ViewerItemControl() {
    }
}
