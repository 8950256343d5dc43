/*
 * Lets a new user pick a gender. Each of the two buttons calls OnGenderClick with its GenderType,
 * which stores the choice on the shared BaseModel user figure, reports a click statistic and jumps
 * to the photo-selection page. The back button returns to the previous page; if no login panel is
 * left open, it disposes the UI and opens the login panel.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UObject = UnityEngine.Object;

public class UI_GenderPanel : UIPanel
{
    public const string NAME = "UI_GenderPanel";
    [SerializeField]
    public Button BoyButton;
    [SerializeField]
    public Button GirlButton;

    private UI_GenderPanelData mPrivateData = null;
    /// <summary>
    /// The getter creates an empty data object when none is set. The setter also writes the base
    /// mUIData, so both always hold the same object.
    /// </summary>
    public UI_GenderPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_GenderPanelData();
            }
            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to a fresh data object when the passed data is null or of another type.
        mData = uiData as UI_GenderPanelData ?? new UI_GenderPanelData();
        BoyButton.onClick.AddListener(() =>
        {
            OnGenderClick(GenderType.Boy);
        });
        GirlButton.onClick.AddListener(() =>
        {
            OnGenderClick(GenderType.Girl);
        });
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData(), true);

        // After going back, if no login panel is open, everything is disposed and the login panel
        // is opened anew.
        if(UIAdapter.GetUI<UI_LoginPanel>() == null)
        {
            UIAdapter.Dispose();
            UIAdapter.JumpToPage(UI_LoginPanel.NAME, true, null, false, true);
        }
    }

    void OnGenderClick(GenderType gender)
    {
        // The figure must exist before Gender is assigned below.
        if (Singleton<BaseModel>.Instance.selfInfo.user.figure == null)
            Singleton<BaseModel>.Instance.selfInfo.user.figure = new UserFigureVO();
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
            StatisticsConstant.STATISTICS_ACTION_CLICK,
            "genderSelect",
            "",
            Singleton<BaseModel>.Instance.selfInfo.user.id.ToString(),
            "",
            GetType().ToString(),
            "",
            null), true);
        Singleton<BaseModel>.Instance.selfInfo.user.figure.Gender = gender;
        Avatar.AvCharacterCompany.Instance.AllLeave();
        UIAdapter.JumpToPage("UI_NewUserSelectPhotoPanel", false, null, false, false);
    }

    protected override void ClearUIComponents()
    {
        BoyButton = null;
        GirlButton = null;
    }
}
