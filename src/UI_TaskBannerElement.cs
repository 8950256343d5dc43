#if !SERVER

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskBannerElement: MonoBehaviour
{
	private static string PATH = "Prefab/UIPrefab/Element/UI_TaskBannerElement";

	private List<PageCircleElement> _pageCircleList;
	
	[SerializeField]
	public HorizontalScrollSnap ScrollViewSnap;
	[SerializeField]
	public RectTransform PageIndexerContainer;
	
	private void Init(List<ActivityTaskModel> activityList)
	{
		if (activityList == null)
		{
			return;
		}
		_pageCircleList = new List<PageCircleElement>(activityList.Count);
		ScrollViewSnap.onRelease.AddListener(UpdatePageCircle);
		PageIndexerContainer.DestroyAllChild();
		ScrollViewSnap.ClearAndReset();
		foreach (var activity in activityList)
		{
			var layoutElement = UI_TaskBannerItemElement.Create(activity)
				.GetComponent<LayoutElement>();
			if (layoutElement != null)
			{
				ScrollViewSnap.PushLayoutElement(layoutElement);
			}
			_pageCircleList.Add(PageCircleElement.Create(PageIndexerContainer));
		}
		if (activityList.Count > 0)
		{
			UpdatePageCircle(0);
		}
	}
	
	public static UI_TaskBannerElement Create(List<ActivityTaskModel> activityList)
	{
		var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_TaskBannerElement>();
		element.Init(activityList);
		return element;
	}
	
	private void UpdatePageCircle(int currPage)
	{
		StopCoroutine("GoNextBannerContent");
		if (_pageCircleList.Count == 0)
		{
			return;
		}
		for (var i = 0; i < _pageCircleList.Count; ++i)
		{
			_pageCircleList[i].Selected = (currPage == i);
		}
		StartCoroutine("GoNextBannerContent");
	}

	private IEnumerator GoNextBannerContent()
	{
		yield return new WaitForSeconds(3f);
		if (ScrollViewSnap.CurrentIndex + 1 == ScrollViewSnap.LayoutElementCount())
		{
			ScrollViewSnap.MoveToIndex(0);
		}
		else
		{
			ScrollViewSnap.SnapToNext();
		}
	}
}
#endif
