#if !SERVER

using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_TaskDoneNotificationElement: MonoBehaviour, IPointerClickHandler
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskDoneNotificationElement";
	
	private NotificationStyle _notificationStyle;

	private Vector3 mPosVector3;
	
	private TopBarNotification _notification;

	public NotificationStyle Style;

	[SerializeField]
	public Image BgImage;
	[SerializeField]
	public Image LeftImage;
	[SerializeField]
	public Text ContentText;

	private void Init(TopBarNotification notification, NotificationStyle style)
	{
		_notification = notification;
		Style = style;
		this.rectTransform().SetHeight(0);
		if (_notification != null)
		{
			this.Load(_notification.iconUrl, url =>
			{
				if (url != null)
				{
					LeftImage.sprite = url.ToSprite();
				}
			}, LRUCacheGCLevel.High);
			ContentText.text = _notification.content;
			if (_notification.showDurationMs > 0)
			{
				this.Delay(_notification.showDurationMs / 1000f, () =>
				{
					Dismiss();
					this.Delay(0.3f, () =>
					{
						Singleton<IMCacheModel>.Instance.RemoveNotification(_notification);
						Destroy(gameObject);
					});
				});
			}
		}
	}
	
	public static UI_TaskDoneNotificationElement Create(TopBarNotification notification = null, NotificationStyle style = NotificationStyle.Wathet)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskDoneNotificationElement>();
		element.Init(notification, style);
		return element;
	}
	
	public void Show()
	{
		var rect = this.rectTransform();
		rect.SetHeight(0);
		var height = 156f;
		if (UnityCallOtherPlatform.isIphoneX())
		{
			height = 220f;
		}
		DOTween.To(() => rect.GetHeight(), x => rect.SetHeight(x), height, 0.3f)
			.SetEase(Ease.Linear);
	}

	private void Dismiss()
	{
		var rect = this.rectTransform();
		DOTween.To(() => rect.GetHeight(), x => rect.SetHeight(x), 0f, 0.3f)
			.SetEase(Ease.Linear);
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (_notification.showDurationMs <= 0)
		{
			DoAction();
		}
		else
		{
			Dismiss();
			this.Delay(0.3f, DoAction);
		}
	}
	
	private void DoAction()
	{
		if (_notification.schemaUrl != null)
		{
			UIAdapter.JumpByScheme(_notification.schemaUrl);
		}
		if (_notification.showDurationMs > 0)
		{
			Singleton<IMCacheModel>.Instance.RemoveNotification(_notification);
			Destroy(gameObject);
		}
	}

	public enum NotificationStyle
	{
		White = 0,
		Brown,
		Wathet
	}
}
#endif
