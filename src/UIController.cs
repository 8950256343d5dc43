/*
 * Slides two UI panels past each other with DOTween offset tweens: the incoming panel starts
 * displaced by the IM panel's height and moves into place while the outgoing one moves out. When
 * the last tween completes, the outgoing panel is hidden and its offsets reset. A shared flag
 * makes calls during a transition return without effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

public class UIController : MonoSingleton<UIController>
{
	/// <summary>
	/// Cleared only in the final tween's OnComplete, so both directions stay blocked until it runs.
	/// </summary>
	bool animating;

	public void HallToAvatarInfo()
	{
		if (animating)
			return;

		animating = true;

		UI_IMFrameworkPanel im = UIMgr.GetUI<UI_IMFrameworkPanel>();
		var imRect = im.rectTransform();
		var imRectHeight = imRect.GetHeight();

		var avatar = UIMgr.ShowUI<UI_AvatarInfoPanel>();

		var avatarRect = avatar.rectTransform();
		// Starts the avatar panel one IM-panel height away, so tweening its offsets to zero slides
		// it in.
		avatarRect.SetTop(-imRectHeight);
		avatarRect.SetBottom(imRectHeight);

		DOTween.To(() => avatarRect.offsetMin, x => avatarRect.offsetMin = x, Vector2.zero, duration).SetEase(tweenType);
		DOTween.To(() => avatarRect.offsetMax, x => avatarRect.offsetMax = x, Vector2.zero, duration).SetEase(tweenType);
		DOTween.To(() => imRect.offsetMin, x => imRect.offsetMin = x, new Vector2(0, -imRectHeight), duration).SetEase(tweenType);
		DOTween.To(() => imRect.offsetMax, x => imRect.offsetMax = x, new Vector2(0, -imRectHeight), duration).SetEase(tweenType).OnComplete(() =>
		{
			UIMgr.HideUI<UI_IMFrameworkPanel>();
			// Resets offsets after hiding, so the next show starts from normal position.
			imRect.offsetMax = imRect.offsetMin = Vector2.zero;
			animating = false;
		});
	}

	public void AvatarInfoToHall()
	{
		if (animating)
			return;

		animating = true;

		UI_IMFrameworkPanel im = UIMgr.ShowUI<UI_IMFrameworkPanel>();
		var imRect = im.rectTransform();
		var imRectHeight = imRect.GetHeight();

		UI_AvatarInfoPanel avatar = UIMgr.GetUI<UI_AvatarInfoPanel>();

		var avatarRect = avatar.rectTransform();

		// Displaces the IM panel opposite to the forward transition.
		imRect.SetTop(imRectHeight);
		imRect.SetBottom(-imRectHeight);

		DOTween.To(() => imRect.offsetMin, x => imRect.offsetMin = x, Vector2.zero, duration).SetEase(tweenType);
		DOTween.To(() => imRect.offsetMax, x => imRect.offsetMax = x, Vector2.zero, duration).SetEase(tweenType);
		DOTween.To(() => avatarRect.offsetMin, x => avatarRect.offsetMin = x, new Vector2(0, imRectHeight), duration).SetEase(tweenType);
		DOTween.To(() => avatarRect.offsetMax, x => avatarRect.offsetMax = x, new Vector2(0, imRectHeight), duration).SetEase(tweenType).OnComplete(() =>
		{
			UIMgr.HideUI<UI_AvatarInfoPanel>();
			avatarRect.offsetMax = avatarRect.offsetMin = Vector2.zero;
			animating = false;
		});
	}

	/// <summary>
	/// Shared by all four tweens so they end together.
	/// </summary>
	float duration = 0.67f;
	Ease tweenType = Ease.InOutCubic;
	float guideDuration1 = 0.47f;
	float guideDuration2 = 0.3f;
}
