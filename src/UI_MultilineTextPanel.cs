/*
 * Text editing panel that enforces a character limit while typing and hands the result back
 * through callbacks. The caller seeds the text and limit through the data object and sets Delegate
 * and NeedClear after opening the panel. Done raises NeedClear(false), navigates back, then passes
 * the text to Delegate.
 */
using System;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.UI;

public class UI_MultilineTextPanel : UIPanel
{
    public const string NAME = "UI_MultilineTextPanel";

    public Action<string> Delegate;
    public Action<bool> NeedClear;

    [SerializeField]
    public InputField InputField;
    [SerializeField]
    public MobileInputField MobileInputField;
    [SerializeField]
    public Button DoneButton;

    /// <summary>
    /// Latest text after truncation, which is the value Done returns.
    /// </summary>
    private string txt;
    private UI_MultilineTextPanelData mPrivateData;

    public UI_MultilineTextPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_MultilineTextPanelData();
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
        mData = uiData as UI_MultilineTextPanelData ?? new UI_MultilineTextPanelData();
        txt = mData.Text;
        InputField.text = txt;
        DoneButton.onClick.AddListener(OnDoneButtonClicked);
        InputField.onValueChanged.AddListener(OnTextChangeListener);
        MobileInput.OnShowKeyboard += OnShowKeyboard;
    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The native mobile input is shown and hidden together with the panel.
        MobileInputField.SetVisible(true);
    }

    protected override void OnHide()
    {
        base.OnHide();
        MobileInputField.SetVisible(false);
    }

    private void OnTextChangeListener(string input)
    {
        // Cuts input that is longer than the limit: with a limit of 200, 250 typed characters
        // become the first 200.
        if (StringExtention.IsNotNullAndEmpty(input) && input.Length > mData.Limit)
        {
            txt = input.Substring(0, mData.Limit);
        }
        else
        {
            txt = input;
        }
        InputField.text = txt;
    }

    private void OnDoneButtonClicked()
    {
        // Raised before going back so that the caller's resume step sees the flag and keeps its
        // form.
        NeedClear?.Invoke(false);
        OnBackBtnClick();
        Delegate?.Invoke(txt);
    }

    private void OnShowKeyboard(bool isShow, int height)
    {
    }

    protected override void ClearUIComponents()
    {
        InputField = null;
        MobileInputField = null;
        DoneButton = null;
    }
}
