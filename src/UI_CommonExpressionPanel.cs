/*
 * Shows a panel of seven expression elements that a caller fills with CreateExpressions. InitUI
 * stores the panel data and hooks the background button, which closes the panel by its NAME
 * through UIMgr. The mData property keeps a typed copy of the data in step with the base mUIData
 * field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 通用表情面板界面
/// </summary>
[Hotfix]
public class UI_CommonExpressionPanel : UIPanel
{
    #region Members 成员变量

    public const string NAME = "UI_CommonExpressionPanel";

    /// <summary>
    /// 背景按钮
    /// </summary>
    [SerializeField]
    public Button BgBtn;

    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    public RectTransform Content;

    #endregion Members 成员变量

    #region Methods 成员方法

    protected override void InitUI(IUIData uiData = null)
    {
        // A null uiData, or one of another type, falls back to a new empty data object.
        mData = uiData as UI_CommonExpressionPanelData ?? new UI_CommonExpressionPanelData();

        BgBtn.onClick.AddListener(OnBgBtnClick);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnBgBtnClick()
    {
        UIMgr.DestoryUI(NAME);
    }

    /// <summary>
    /// 创建表情
    /// </summary>
    /// <param name="target"></param>
    public void CreateExpressions(Transform target)
    {
        // The index passed is i+1, so the elements receive 1 through 7.
        for (int i = 0; i < 7; i++)
        {
            UI_CommonExpressionElement.Create(Content, target, (i+1));
        }
    }

    protected override void ClearUIComponents()
    {
        BgBtn = null;
        Content = null;
    }

    #endregion Methods 成员方法

    #region Properties 成员属性

    public new UI_CommonExpressionPanelData mData
    {
        get
        {
            // Creates the data on first read if it was never set, so the getter never returns
            // null.
            return mPrivateData ?? (mPrivateData = new UI_CommonExpressionPanelData());
        }
        set
        {
            // Both fields are written so that the base class and this typed property see the same
            // object.
            mUIData = value;
            mPrivateData = value;
        }
    }

    private UI_CommonExpressionPanelData mPrivateData;

    #endregion Properties 成员属性
}
