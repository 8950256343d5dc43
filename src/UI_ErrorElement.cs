/*
 * Shows an error panel for one ErrorType. Create loads the prefab, and Init stores the type,
 * connects the skip button to buttonCallback and fills in the display. UpdateUi picks a sprite
 * from Resources and fixed message and title texts for each type.
 */
using System;
using UnityEngine;
using Core;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_ErrorElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_ErrorElement";

    public enum ErrorType
    {
        NoNet,
        AccessError
    }

    [SerializeField]
    public Button skipTitle;
    [SerializeField]
    public Image errorLogo;
    [SerializeField]
    public Text errorMessage;
    [SerializeField]
    public Text title;

    public Action buttonCallback;

    /// <summary>
    /// Set only in Init. UpdateUi reads it to choose what to show.
    /// </summary>
    private ErrorType _errorType;

    private void Init(ErrorType type)
    {
        this._errorType = type;

        this.skipTitle.onClick.AddListener(this.OnSkipButtonClicked);

        this.UpdateUi();
    }

    public static UI_ErrorElement Create(ErrorType type)
    {
        UI_ErrorElement view = ResLoader.LoadAndCreat(PATH).GetComponent<UI_ErrorElement>();
        view.Init(type);
        return view;
    }


    /// <summary>
    /// buttonCallback is read at click time, so it can be assigned after Create.
    /// </summary>
    private void OnSkipButtonClicked()
    {
        if (this.buttonCallback != null)
            this.buttonCallback();
    }

    private void UpdateUi()
    {
        // Any value other than these two cases leaves the prefab's own sprite and texts unchanged.
        switch (this._errorType)
        {
            case ErrorType.NoNet:
                this.errorLogo.sprite = Resources.Load<Sprite>("UI/Page/UI_ErrorElement/avatar_error_wi-fi");
                this.errorMessage.text = "请检查网络";
                this.title.text = "刷新页面";
                break;
            case ErrorType.AccessError:
                this.errorLogo.sprite = Resources.Load<Sprite>("UI/Page/UI_ErrorElement/avatar_error");
                this.errorMessage.text = "页面访问错误";
                this.title.text = "访问大厅";
                break;
        }
    }
}
