/*
 * Shows a user's medal wall. InitUI reads the user id from the panel data and fetches that user's
 * medal list. In the callback it fills the count text, builds one item per medal under the
 * obtained or unobtained grid, and pushes each section title up by the height of its grid's rows.
 * On iPhone X devices the top panel and scroll view are moved down at init. OnShow wires the
 * shared header to this panel's back and more handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;

public class UI_MedalWallPanel : UIPanel
{
    public const string NAME = "UI_MedalWallPanel";

    [SerializeField]
    public Text CountText;
    [SerializeField]
    public Transform ObtainedContent;
    [SerializeField]
    public Transform UnobtainedContent;
    [SerializeField]
    public RectTransform ObtainedTitle;
    [SerializeField]
    public RectTransform UnobtainedTitle;
    [SerializeField]
    public RectTransform TopPanel;
    [SerializeField]
    public RectTransform ScrollView;

    private UI_MedalWallPanelData mPrivateData = null;
    public UI_MedalWallPanelData mData 
    { 
        get 
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_MedalWallPanelData();
            }
            return mPrivateData;
        } 
        set {
            mUIData = value;
            mPrivateData = value;
        } 
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // Reads PanelInfo.UIData, not the uiData argument. If that is not a UI_MedalWallPanelData,
        // the setter stores null and the getter then supplies an empty object, so userId reads 0.
        mData = PanelInfo.UIData as UI_MedalWallPanelData;
        Singleton<MedalControl>.Instance.FetchMedalListData(mData.userId, (medalList) => {
            CountText.text = medalList.obtainCount + "/" + medalList.sumCount;
            AppUtils.RefreshLayout(this, CountText.transform);
            if (medalList.list != null)
            {
                for (int i = 0, max = medalList.list.Count; i < max; i++)
                {
                    if (medalList.list[i].obtain)
                    {
                        // Obtained medals get a UI_MedalItem and unobtained ones a
                        // UI_MedalLevelItem, created in list order.
                        UI_MedalItem.Create(ObtainedContent).UpdateData(medalList.list[i]);
                    }
                    else
                    {
                        UI_MedalLevelItem.Create(UnobtainedContent).UpdateData(medalList.list[i]);
                    }
                }

                // The offset is half the count rounded up, times the cell height. With integer
                // counts, 5 obtained medals give (5+1)/2 = 3 cell heights added to the title's y.
                ObtainedTitle.anchoredPosition = new Vector2(ObtainedTitle.anchoredPosition.x, ObtainedTitle.anchoredPosition.y + (medalList.obtainCount + 1) / 2 * ObtainedContent.GetComponent<GridLayoutGroup>().cellSize.y);
                // The unobtained row count comes from sumCount minus obtainCount, not from
                // counting the list entries.
                UnobtainedTitle.anchoredPosition = new Vector2(UnobtainedTitle.anchoredPosition.x, UnobtainedTitle.anchoredPosition.y + (medalList.sumCount - medalList.obtainCount + 1) / 2 * UnobtainedContent.GetComponent<GridLayoutGroup>().cellSize.y);
            }
        });
        if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
        {
            Vector3 v3 = TopPanel.localPosition;
            v3.y -= 88;
            TopPanel.localPosition = v3;
            v3 = ScrollView.localPosition;
            v3.y -= 88;
            ScrollView.localPosition = v3;
        }
    }

    protected override void OnBackBtnClick()
    {
        base.OnBackBtnClick();
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnShow()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    IEnumerator RefreshLayout(RectTransform arg)
    {
        yield return null;
    }

    protected override void ClearUIComponents()
    {
        CountText = null;
        ObtainedContent = null;
        UnobtainedContent = null;
        ObtainedTitle = null;
        UnobtainedTitle = null;
        TopPanel = null;
        ScrollView = null;
    }
}
