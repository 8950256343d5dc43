/*
 * Builds the task panel. On init it hides the middle group, gathers the four task row buttons and
 * asks TaskModel for the user's tasks. The fetch callback shows the group, fills one row per
 * returned task up to four and hides the rest. It moves the FriendTask block under the row whose
 * key is "friend" and makes that row taller. Back clears the row list and returns to the previous
 * page.
 */
using System.IO;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf.Collections;

public class UI_TaskPanel : UIPanel
{
    /// <summary>
    /// Row transforms in display order. InitUI fills the list and OnBackBtnClick clears it, so a
    /// fetch callback that arrives after leaving the panel fails the count guard and does nothing.
    /// </summary>
    private List<Transform> TaskList;
    public const string NAME = "UI_TaskPanel";

    #region UI 面板组件
	[SerializeField]
	public Image TopPanel;
    [SerializeField]
    public Button BackBtn;
    [SerializeField]
    public Text NickName;
    [SerializeField]
    public RectTransform MiddleGroup;
    [SerializeField]
    public RectTransform View;
    [SerializeField]
    public Button TaskList0;
    [SerializeField]
    public Button TaskList1;
    [SerializeField]
    public Button TaskList2;
    [SerializeField]
    public Button TaskList3;
    [SerializeField]
    public RectTransform FriendTask;
    #endregion

    #region private method
    protected override void InitUI(IUIData uiData = null)
    {
        // Uses default data when null or another data type is passed. The setter also stores the
        // value as mUIData.
        mData = (uiData as UI_TaskPanelData) ?? new UI_TaskPanelData();

        // The group stays hidden until the fetch callback shows it.
        GameObjectExtension.Hide(MiddleGroup);

        TaskList = new List<Transform>();
        TaskList.Add(TaskList0.transform);
        TaskList.Add(TaskList1.transform);
        TaskList.Add(TaskList2.transform);
        TaskList.Add(TaskList3.transform);

        Singleton<TaskModel>.Instance.fetchUserTask((TaskList data) =>
        {
            // Stops a late callback from indexing an emptied list after back was pressed.
            if (TaskList.Count < 4) return;
            GameObjectExtension.Show(MiddleGroup);

            int count = data.list.Count;
            // Only four rows exist. With 2 tasks, rows 0 and 1 are shown and filled, and rows 2
            // and 3 are hidden. A fifth task and any after it are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i < count)
                {
                    GameObjectExtension.Show(TaskList[i]);
                    TaskList[i].GetComponent<UI_TaskListElement>().setData(data.list[i]);
                    if(data.list[i].key == "friend")
                    {
                        RectTransform rect = TaskList[i].GetComponent<RectTransform>();
                        // Adds FriendTask's anchored y to the row height to make room for the
                        // block. For example, 120 + 80 gives 200.
                        rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y + FriendTask.anchoredPosition.y);
                        // Passing false keeps FriendTask's local layout values, so it is placed
                        // relative to its new parent row.
                        FriendTask.transform.SetParent(TaskList[i], false);
                        GameObjectExtension.Show(FriendTask);
                    }
                }
                else
                {
                    GameObjectExtension.Hide(TaskList[i]);
                }
            }
        });
    }

    protected override void OnHide()
    {
        // Restores full opacity and input blocking so the panel is visible and clickable the next
        // time it is shown.
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }
    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {
    }

    protected override void OnBackBtnClick()
    {
        TaskList.Clear();
        UIAdapter.BackToPage(GetBackPageData(), true);
    }

    private void OnTaskList0Click()
    {

    }

    private void OnTaskList1Click()
    {

    }

    private void OnTaskList2Click()
    {

    }

    private void OnTaskList3Click()
    {

    }

    private void ShowError()
    {
        // Creates an access-error element, parents it to this panel without keeping its world
        // position, then activates it.
        UI_ErrorElement error = UI_ErrorElement.Create(UI_ErrorElement.ErrorType.AccessError);
        error.transform.SetParent(transform, false);
        error.buttonCallback = () =>
        {

        };
        error.gameObject.SetActive(true);
    }

    protected override void ClearUIComponents()
    {
        // Releases the serialized component references. Nothing here may touch them after this
        // runs.
        TopPanel = null;
        BackBtn = null;
        NickName = null;
        MiddleGroup = null;
        TaskList0 = null;
        TaskList1 = null;
        TaskList2 = null;
        TaskList3 = null;
        FriendTask = null;

    }
    #endregion

    #region properties
    private UI_TaskPanelData mPrivateData = null;
    public UI_TaskPanelData mData
    {
        get
        {
            // Creates default data on first read. Unlike the setter, this does not set mUIData.
            return mPrivateData ?? (mPrivateData = new UI_TaskPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    #endregion
}
