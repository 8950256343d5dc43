/*
 * Builds the activity section of a task view. Create instantiates the container prefab, and Init
 * adds a header built from the header model, followed by a banner built from the activity list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_TaskActivityElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_TaskActivityElement";

    [SerializeField] public RectTransform ActivityContent;

    private void Init(List<ActivityTaskModel> activityList, TaskHeaderModel activityHeaderModel)
    {
        // A null or empty list leaves the container empty, without even a header.
        if (activityList == null)
            return;

        if (activityList.Count <= 0)
            return;

        UI_TaskHeaderElement headerElement = UI_TaskHeaderElement.Create(activityHeaderModel);
        if (headerElement != null)
        {
            // worldPositionStays false keeps the child's local layout values. Adding the header
            // first places it before the banner in sibling order.
            headerElement.transform.SetParent(ActivityContent, false);
        }
        UI_TaskBannerElement bannerElement = UI_TaskBannerElement.Create(activityList);
        if (bannerElement != null)
        {
            bannerElement.transform.SetParent(ActivityContent, false);
        }
       
    }

    #region 动态创建

    public static UI_TaskActivityElement Create(List<ActivityTaskModel> activityList, TaskHeaderModel activityHeaderModel)
    {
        UI_TaskActivityElement element =
            ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_TaskActivityElement>();
        element.Init(activityList, activityHeaderModel);
        return element;
    }

    #endregion
}
