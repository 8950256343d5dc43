#if !SERVER

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_TaskBannerItemElement: MonoBehaviour, IPointerClickHandler
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskBannerItemElement";

	private ActivityTaskModel _activityTaskModel;

	[SerializeField]
	public Image ContentImage;

	private void Init(ActivityTaskModel activityTaskModel)
	{
		if (activityTaskModel == null)
		{
			return;
		}
		_activityTaskModel = activityTaskModel;
		if (_activityTaskModel.banner != null)
		{
			this.Load(_activityTaskModel.banner, url =>
			{
				if (url != null)
				{
					ContentImage.sprite = url.ToSprite();
				}
			}, LRUCacheGCLevel.High);
		}
	}
	
	public static UI_TaskBannerItemElement Create(ActivityTaskModel activityTaskModel)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskBannerItemElement>();
		element.Init(activityTaskModel);
		return element;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		UIAdapter.JumpByScheme(_activityTaskModel.schema);
	}
}
#endif
