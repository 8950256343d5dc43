/*
 * Searches for users by keyword and lists each result as a pooled item under ResultContent. A
 * search click checks the text, shows a waiting indicator, clears old results and calls
 * FriendModel.SearchUsers. Its callback fills the list, shows or hides an empty-result element and
 * hides the indicator. The camera button needs camera permission: without it a request is made,
 * OnApplicationPause retries after the app resumes, and with it the scan panel opens. The custom
 * MobileInputField is shown and hidden together with the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 搜索朋友界面
/// </summary>
public class UI_SearchUserPanel : UIPanel
{
    private UI_NoFriendElement _noFriendElement = null;

    public const string NAME = "UI_SearchUserPanel";

    [SerializeField]
    public Button BackBtn;
    [SerializeField]
    public InputField SearchInput;
    [SerializeField]
    public Button SearchBtn;
    [SerializeField]
    public RectTransform ResultContent;
    [SerializeField]
    public Button CamBtn;

    /// <summary>
    /// 自定义输入框
    /// </summary>
    public Mopsicus.Plugins.MobileInputField InputText;

    private UI_SearchUserPanelData mPrivateData = null;
    /// <summary>
    /// The getter creates an empty data object on first use, and the setter also writes the base
    /// mUIData so both refer to the same instance.
    /// </summary>
    public UI_SearchUserPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_SearchUserPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to a new data object when uiData is null or of another type.
        mData = uiData as UI_SearchUserPanelData ?? new UI_SearchUserPanelData();

        SearchBtn.onClick.AddListener(OnSearchBtnClick);
        CamBtn.onClick.AddListener(OnWebCamClick);
        SearchInput.onValueChanged.AddListener(OnValueChanged);
    }

    /// <summary>
    /// 输入内容完毕后
    /// </summary>
    /// <param name="arg0"></param>
    private void OnValueChanged(string arg0)
    {
        // Runs on every text change, and only an exact match with AppConfig.DEVELOPER_CONFIG_PWD
        // opens the environment panel as a dialog.
        if (arg0.Equals(AppConfig.DEVELOPER_CONFIG_PWD))
        {
            // 开发配置
            AlertExtension.Dialog(UIAdapter.GetUI<UI_ChangeEnvironmentPanel>(null, true), 1f);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        InputText.SetVisible(false);
    }

    protected override void OnBackBtnClick()
    {
        // The loop always takes child 0, so it ends only when returning an object to the pool
        // removes it from ResultContent.
        while (ResultContent.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(ResultContent.GetChild(0).gameObject);
        }
        // Both input fields are cleared so the panel reopens empty.
        SearchInput.text = "";
        InputText.Text = "";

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
        base.OnShow();
        InputText.SetVisible(true);
    }

    private void OnSearchBtnClick()
    {
        string keyword = SearchInput.text;
         // Empty text shows a tip and sends no request.
         if (string.IsNullOrEmpty(keyword))
        {
            MessageBoxExtension.ShowTip("关键词不能为空", 30);
            return;
        }
        MessageBoxExtension.ShowWaiting(this);
        // Removes earlier results before the request, so the callback adds only the new items.
        ResultContent.DestroyAllChild();
        Singleton<FriendModel>.Instance.SearchUsers(keyword, SearchCallback);
    }

    private void SearchCallback(List<UserVO> data, int code)
    {
        // Code 0 means success, and any other code shows a failure tip and the empty-result
        // element.
        if (code == 0)
        {
            foreach (var userVo in data)
            {
                var item = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
                item.Init(userVo);
                // Each pooled item is reparented without keeping its world position and gets its
                // scale reset to one.
                item.transform.SetParent(ResultContent, false);
                item.LocalScale(Vector3.one);
            }
            // Zero users shows the empty-result element, and three users hide it.
            ShowNoFriend(data.Count > 0);
        }
        else
        {
            MessageBoxExtension.ShowTip("查找失败", 30);
            ShowNoFriend(false);
        }
        // The waiting indicator is hidden on both branches.
        MessageBoxExtension.HideWaiting(this);
    }

    /// <summary>
    /// Set only when a camera permission request was made, and read on the next resume.
    /// </summary>
    bool permissionCheck = false;
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (permissionCheck)
            {
                // After resuming, the camera click is retried only if permission is now granted,
                // and the flag is cleared either way.
                if (UnityCallOtherPlatform.hasCameraPermission())
                {
                    OnWebCamClick();
                }
            }
            permissionCheck = false;
        }
    }

    /// <summary>
    /// 点击摄像头按钮
    /// </summary>
    private void OnWebCamClick()
    {
        // Without permission it requests it and returns, leaving the retry to OnApplicationPause.
        if (!UnityCallOtherPlatform.hasCameraPermission())
        {
            permissionCheck = true;
            UnityCallOtherPlatform.requestCameraPermission();
            return;
        }
        InputText.SetVisible(false);
        UIAdapter.JumpToPage(UI_WebCamPanel.NAME);
    }

    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    protected override void OnClose()
    {
        // Returns the result items to the pool on close, but unlike OnBackBtnClick it leaves the
        // input text as it is.
        while (ResultContent.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(ResultContent.GetChild(0).gameObject);
        }
        base.OnClose();
    }

    private void ShowNoFriend(bool hasFriends)
    {
        if (!hasFriends)
        {
            // The element is created once under this panel, and after that it is only toggled.
            if (_noFriendElement == null)
            {
                _noFriendElement = UI_NoFriendElement.Create("没有结果", "", UI_NoFriendElement.NoFriendType.FriendSearch);
                _noFriendElement.transform.SetParent(transform, false);
            }
            _noFriendElement.gameObject.SetActive(true);
        }
        else
        {
            if (_noFriendElement != null)
            {
                _noFriendElement.gameObject.SetActive(false);
            }
        }
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        SearchInput = null;
        SearchBtn = null;
        ResultContent = null;
        CamBtn = null;
    }
}
