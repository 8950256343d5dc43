/*
 * Builds a dialog for sending one user's visiting card to another. Create instantiates the prefab,
 * and Init fills in the names, the colour and the avatar and wires up the buttons. Cancel just
 * destroys the dialog; Send asks FriendModel whether chatting is allowed, then sends the card or
 * shows a tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SendAlertElement : MonoBehaviour
{
	[SerializeField] public Button CancelBtn;
	[SerializeField] public Button SendBtn;
	[SerializeField] public Image IconBg;
	[SerializeField] public Image Avatar;
	[SerializeField] public Text NickName;
	[SerializeField] public Text ContentText;

	private static string PATH = "Prefab/IM/SendAlertElement";

	private UserVO voInfo;

	private UserVO sendTo;
	private Action sendCallback;

	/// <summary>
	/// Adds button listeners each time it runs; Create calls it once per instance.
	/// </summary>
	private void Init(UserVO _voInfo, UserVO _sendTo, Action _sendCallback)
	{
		this.voInfo = _voInfo;

		this.sendTo = _sendTo;

		this.sendCallback = _sendCallback;

		CancelBtn.onClick.AddListener(this.OnCancelBtnClick);

		SendBtn.onClick.AddListener(this.OnSendBtnClick);
    
		ContentText.text = "[ 个人名片 ] " + voInfo.nickName;

		this.NickName.text = sendTo.nickName;

		IconBg.color = AppUtils.AvatarBgColor;

		// The avatar image is only requested when the recipient has a head URL; otherwise the
		// prefab's sprite stays.
		if (!string.IsNullOrEmpty(sendTo.headUrl))
		{
			this.Load(ImageUtils.CropQiNiuImageUrl(sendTo.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), (x) =>
			{
				this.Avatar.sprite = x.ToSprite();
			}, LRUCacheGCLevel.High);
		}
	}
	public static SendAlertElement Create(UserVO _voInfo, UserVO _sendTo, Action _sendCallback)
	{
		var sendAlert = ResLoader.LoadAndCreat(PATH).GetComponent<SendAlertElement>();
		sendAlert.Init(_voInfo, _sendTo, _sendCallback);
		return sendAlert;
	}

	private void OnCancelBtnClick()
	{
		Destroy(gameObject);
	}
	private void OnSendBtnClick()
	{
		Singleton<FriendModel>.Instance.CanChat(sendTo.id, (x, y, status) =>
		{
			if (x)
			{
				// The message is marked as a greeting only when the status is LessThanLimit.
				bool isHello = status == FriendModel.HelloStatus.LessThanLimit;

				Singleton<SessionMessageModel>.Instance.SendMessage(MonoSingleton<NetDataLogin>.Instance.CreateChatData(sendTo.imId, ChatType.VisitingCard, voInfo.imId, isHello), true, false);
			}
			else
			{
				// If chat is refused for the Hello reason, a tip is shown and nothing is sent; any
				// other refusal still sends the card with isHello false.
				if (y == FriendModel.CanChatType.Hello)
				{
					//提示已打招呼
					"对方没有回复时，每天打招呼3条，送礼物不限制".ShowTip(30);
				}
				else
				{
					Singleton<SessionMessageModel>.Instance.SendMessage(MonoSingleton<NetDataLogin>.Instance.CreateChatData(sendTo.imId, ChatType.VisitingCard, voInfo.imId, false), false, false);
				}
			}
			// The callback and the dialog's destruction follow every CanChat answer, whichever
			// branch ran.
			sendCallback?.Invoke();

			Destroy(gameObject);
		});
	}
}
