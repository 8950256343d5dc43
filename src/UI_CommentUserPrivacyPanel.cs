/*
 * Shows the user agreement and privacy policy, records the user's consent, and opens either
 * document in a web view page. InitUI wires every button and shows the first of two consent
 * containers. Every agree button goes through OnYESClick, which saves consent, reports it to the
 * native platform, runs DidAgressCallback if it is set, and then requests push permissions. The
 * first decline button shows a tip and reports refusal without closing the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_CommentUserPrivacyPanelData:UIPanelData
{

}
public class UI_CommentUserPrivacyPanel :UIPanel
{
    /// <summary>
    /// Optional action that OnYESClick runs after consent is stored and reported. It may be left
    /// null.
    /// </summary>
    public Action DidAgressCallback;
    public const string NAME = "UI_CommentUserPrivacyPanel";
    [SerializeField]
    public Button BGColor;
    [SerializeField]
    public Button User    ;
    [SerializeField]
    public Button Privacy ;
    [SerializeField]
    public Button YES;
    [SerializeField]
    public Button Close   ;
    [SerializeField]
    public GameObject userPrivacyContainer1;
    [SerializeField]
    public GameObject userPrivacyContainer2;
    [SerializeField]
    public Image bg1;
    [SerializeField]
    public Image bg2;
    [SerializeField]
    public Button disagressButton1;
    [SerializeField]
    public Button disagressButton2;
    [SerializeField]
    public Button agressButton1;
    [SerializeField]
    public Button agressButton2;
    [SerializeField]
    public Button user1 ;
    [SerializeField]
    public Button privacy1;
    [SerializeField]
    public Button user2 ;
    [SerializeField]
    public Button privacy2;

    protected UI_CommentUserPrivacyPanelData mPrivateData = null;
    /// <summary>
    /// The getter is created lazily; the setter keeps the base mUIData and this typed field on the
    /// same object.
    /// </summary>
    public UI_CommentUserPrivacyPanelData mData
    {
        get{ return mPrivateData ?? (mPrivateData = new UI_CommentUserPrivacyPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    protected override void InitUI(IUIData uiData = null)
    {
        // A null or mismatched argument is replaced by fresh empty data.
        this.mData = uiData as UI_CommentUserPrivacyPanelData ?? new UI_CommentUserPrivacyPanelData();
        BGColor.onClick.AddListener(OnBGColorClick);
        User.onClick.AddListener(OnUserClick);
        Privacy.onClick.AddListener(OnPrivacyClick);
        YES.onClick.AddListener(OnYESClick);
        Close.onClick.AddListener(OnCloseClick);
        // The document links in both containers reuse the same two handlers as User and Privacy.
        user1.onClick.AddListener(OnUserClick);
        privacy1.onClick.AddListener(OnPrivacyClick);
        user2.onClick.AddListener(OnUserClick);
        privacy2.onClick.AddListener(OnPrivacyClick);

        disagressButton1.onClick.AddListener(OnDisagreesClick1);
        disagressButton2.onClick.AddListener(OnDisagreesClick2);
        agressButton1.onClick.AddListener(OnAgressClick);
        agressButton2.onClick.AddListener(OnAgressClick);
        
        // The panel starts on the first container, and this class never activates the second.
        userPrivacyContainer1.gameObject.SetActive(true);
        userPrivacyContainer2.gameObject.SetActive(false);
        
    }
    protected override void RegisterUIEvent()
    {
    }
    protected override void OnUpdate()
    {
    }

    private void OnBGColorClick()
    {
    }
    private void OnUserClick()
    {
        var data = new UI_WebViewPanelData("https://app.example/doc-server.html");
        UIAdapter.JumpToPage(UI_WebViewPanel.NAME,false,data);
    }
    private void OnPrivacyClick()
    {
        var data = new UI_WebViewPanelData("https://app.example/doc-private.html");
        UIAdapter.JumpToPage(UI_WebViewPanel.NAME,false,data);
    }
    private void OnYESClick()
    {
        // The callback runs only after consent is saved and sent to the platform, and push
        // permissions are requested after it.
        ConstData.AgressPolicy();
        UnityCallOtherPlatform.AgressPolicy(true);
        if(DidAgressCallback != null)DidAgressCallback();
        UnityCallOtherPlatform.RequestPushPermissions();
    }
    private void OnCloseClick()
    {
        OnBackBtnClick();
    }
    private void OnDisagreesClick1()
    {
        // Declining shows a tip and reports refusal to the platform, while the panel stays open.
        MessageBoxExtension.ShowTip("十分抱歉，若您不同意《隐私政策》\n 我们将无法为您提供服务",30,1.5f);
        UnityCallOtherPlatform.AgressPolicy(false);
    }
    private void OnDisagreesClick2()
    {

    }
    private void OnAgressClick()
    {
        OnYESClick();
    }
    protected override void ClearUIComponents()
    {
        BGColor = null;
        User    = null;
        Privacy = null;
        YES     = null;
        Close   = null;
    }
}
