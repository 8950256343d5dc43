/*
 * Shows a confirmation dialog with the download size and reports the user's choice through the
 * didTapCancel or didTapYES actions, which callers assign.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_SureLoadDialogData : UIPanelData
{
    public long TotalSize;
}

public class UI_SureLoadDialog : UIPanel
{
    public Action didTapCancel;
    public Action didTapYES;

    [SerializeField]
    public Button CancelButton;

    [SerializeField]
    public Button SureButton;

    [SerializeField]
    public Text ContentText;

    public const string NAME = "UI_SureLoadDialog";

    /// <summary>
    /// 界面私有数据
    /// </summary>
    UI_SureLoadDialogData mPrivateData = null;

    /// <summary>
    /// 界面渲染
    /// </summary>
    /// <param name="uiData"></param>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_SureLoadDialogData ?? new UI_SureLoadDialogData();
        CancelButton.onClick.AddListener(OnCancelButtonClick);
        SureButton.onClick.AddListener(OnSureButtonClick);
        // TotalSize is turned into display text by the Qiniu StringHelper.GetString helper before
        // it is formatted into the message.
        ContentText.text = string.Format("要下载游戏资源吗？\n容量：{0}（建议使用WI-FI）", Qiniu.Util.StringHelper.GetString(mData.TotalSize));
    }

    /// <summary>
    /// 界面还原
    /// </summary>
    /// <param name="uiData"></param>
    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Unity's Destroy is deferred to the end of the frame, so the callback below still runs with
    /// the dialog intact; an unset callback is skipped.
    /// </summary>
    void OnCancelButtonClick()
    {
        Destory();

        didTapCancel?.Invoke();
    }

    void OnSureButtonClick()
    {
        Destory();

        didTapYES?.Invoke();
    }

    /// <summary>
    /// Empty override, so the back action does not dismiss the dialog; only the two buttons do.
    /// </summary>
    protected override void OnBackBtnClick()
    {

    }

    public void Destory()
    {
        Destroy(this.gameObject);
    }

    protected override void ClearUIComponents()
    {

    }

    public UI_SureLoadDialogData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_SureLoadDialogData());
        }

        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
