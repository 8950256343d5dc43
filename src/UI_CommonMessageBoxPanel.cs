/*
 * Shows a message box with a title, a content text, a Yes button and an optional No button. A
 * caller runs Init to set the texts, store a callback for each button and choose whether No is
 * shown. A click on either button first invokes that button's stored callback through
 * InvokeGracefully, then closes through the inherited OnBackBtnClick. InitUI attaches the click
 * listeners, so it must run before the buttons respond.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// Has no fields; it gives the panel's mData property a type of its own.
/// </summary>
public class UI_CommonMessageBoxPanelData : UIPanelData
{

}

/// <summary>
/// 消息盒界面
/// </summary>
[Hotfix]
public class UI_CommonMessageBoxPanel : UIPanel
{
    #region Methods 成员方法

    protected override void InitUI(IUIData uiData = null)
    {
        // Any uiData that is not this panel's data type is replaced by a new empty instance.
        mData = uiData as UI_CommonMessageBoxPanelData ?? new UI_CommonMessageBoxPanelData();

        NoBtn.onClick.AddListener(OnNoBtnClick);
        YesBtn.onClick.AddListener(OnYesBtnClick);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// Both callbacks are set only by Init and stay null until it runs.
    /// </summary>
    private Action YesBtnCallBack;

    private Action NoBtnCallBack;

    private void OnNoBtnClick()
    {
        // The callback runs before the close call, so it still executes while the panel is open.
        FuncOrActionOrEventExtension.InvokeGracefully(NoBtnCallBack);
        OnBackBtnClick();
    }

    private void OnYesBtnClick()
    {
        FuncOrActionOrEventExtension.InvokeGracefully(YesBtnCallBack);
        OnBackBtnClick();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="yesBtnCallBack"></param>
    /// <param name="noBtnCallBack"></param>
    public void Init(string title,string content,Action yesBtnCallBack = null,Action noBtnCallBack = null,bool isShowNoBtn = false)
    {
        TitleText.text = title;
        ContentText.text = content;
        YesBtnCallBack = yesBtnCallBack;
        NoBtnCallBack = noBtnCallBack;
        // isShowNoBtn defaults to false, which gives a single-button box; a No callback passed in
        // that case is stored but its button stays hidden.
        NoBtn.gameObject.SetActive(isShowNoBtn);
    }

    protected override void ClearUIComponents()
    {
        TitleText = null;
        ContentText = null;
        BtnParent = null;
        NoBtn = null;
        NoBtnText = null;
        YesBtn = null;
        YesBtnText = null;
    }

    #endregion Methods 成员方法

    #region Properties 成员属性

    public new UI_CommonMessageBoxPanelData mData
    {
        get
        {
            // Lazily creates the data so the getter never returns null.
            return mPrivateData ?? (mPrivateData = new UI_CommonMessageBoxPanelData());
        }
        set
        {
            // The same object goes to the base mUIData and the typed field.
            mUIData = value;
            mPrivateData = value;
        }
    }

    private UI_CommonMessageBoxPanelData mPrivateData;

    #endregion Properties 成员属性

    #region UI 控件

    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    public Text TitleText;

    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    public Text ContentText;

    /// <summary>
    /// 按钮父节点
    /// </summary>
    [SerializeField]
    public RectTransform BtnParent;

    /// <summary>
    /// 右按钮
    /// </summary>
    [SerializeField]
    public Button NoBtn;

    /// <summary>
    /// 右按钮文本
    /// </summary>
    [SerializeField]
    public Text NoBtnText;

    /// <summary>
    /// 左按钮
    /// </summary>
    [SerializeField]
    public Button YesBtn;

    /// <summary>
    /// 左按钮文本
    /// </summary>
    [SerializeField]
    public Text YesBtnText;

    /// <summary>
    /// 名字
    /// </summary>
    public const string NAME = "UI_CommonMessageBoxPanel";

    #endregion UI 控件
}
