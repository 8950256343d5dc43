/*
 * The data class carries a URI, and the panel opens that URI in a UniWebView component found on
 * its own GameObject, falling back to the system browser when no component exists. The web view is
 * set up on its first access through WebView. URLs using the registered custom scheme come back as
 * messages that tear down the view and jump through UIAdapter, and the view's own close request
 * also returns to the previous page.
 */
using Google.Protobuf.Collections;

using System;
using BestHTTP.SignalRCore.Messages;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_WebViewPanelData : UIPanelData
{
    #region 参数
    public string Uri;
    #endregion

    public UI_WebViewPanelData(string uri)
    {
        Uri = uri;
    }
}

[Hotfix]
public partial class UI_WebViewPanel : UIPanel
{

    UniWebView _webView;
    public const string NAME = "UI_WebViewPanel";
    
    /// <summary>
    /// The component is looked up and configured only when nothing is cached; a missing component
    /// returns null without caching, so the next access looks again.
    /// </summary>
    public UniWebView WebView
    {
        get
        {
            if (_webView != null)
            {
                return _webView;
            }
            
            _webView = transform.GetComponent<UniWebView>();
            if (_webView == null)
            {
                return null;
            }
            // _webView is cleared before InnerBack runs, so InnerBack skips its teardown and only
            // navigates back, and returning true lets the close go ahead.
            _webView.OnShouldClose += (webView) =>
            {
                _webView = null;
                InnerBack();
                return true;
            };
            _webView.SetShowToolbar(false, false, true, false);
            _webView.SetShowSpinnerWhileLoading(true);
            _webView.SetHorizontalScrollBarEnabled(false);
            _webView.SetVerticalScrollBarEnabled(false);
            _webView.SetBouncesEnabled(false);
            _webView.SetZoomEnabled(true);
            _webView.SetLoadWithOverviewMode(true);
            _webView.SetUseWideViewPort(true);

            // Links using this scheme are delivered to OnMessageReceived and are not loaded as
            // pages.
            _webView.AddUrlScheme("zenraro");
            _webView.OnMessageReceived += WebViewOnMessageReceived;
            return _webView;
        }
        set { _webView = value; }
    }

    void WebViewOnMessageReceived(UniWebView webview, UniWebViewMessage message)
    {
        // The web view is torn down before the raw message URL is handed to the scheme router.
        InnerBack();
        UIAdapter.JumpByScheme(message.RawMessage, true, false, true); 
    }
    
    protected override void InitUI(IUIData uiData = null)
    {
        mData = PanelInfo.UIData as UI_WebViewPanelData;

        string uri = mData.Uri.ToString();
        
        // The app version is added to the URL as the "v" parameter.
        uri = ShareUtils.AddParamToUrl(uri, "v="+Singleton<BaseModel>.Instance.version);
        UnityEngine.Debug.Log("uri " + uri);

        // Reading WebView here triggers the lazy setup; without a component, the URL opens
        // externally.
        if (WebView == null)
        {
            UnityEngine.Application.OpenURL(uri);
            UnityEngine.Debug.Log("AddComponent UniWebView fail");
            return;
        }
        UnityEngine.Debug.Log("will open");
        WebView.Load(uri);
        WebView.Show(true, UniWebViewTransitionEdge.Bottom, 0.35f);
    }

    protected override void OnShow()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick, true);
    }

    /// <summary>
    /// With destory set to false, a view with history goes back one page; otherwise the view is
    /// cleaned up and destroyed, and the panel returns to the previous UI page.
    /// </summary>
    private void InnerBack(bool destory = true)
    {
        if (_webView != null)
        {
            if (_webView.CanGoBack && !destory)
            {
                _webView.GoBack();
                return;
            }

            // The scheme and message handler are removed before the component is destroyed.
            _webView.CleanCache();
            _webView.RemoveUrlScheme("zenraro");
            _webView.OnMessageReceived -= WebViewOnMessageReceived;
            UnityEngine.Object.Destroy(_webView);
            _webView = null;
        }

        UIAdapter.BackToPage(null, true);
    }
    
    protected override void OnBackBtnClick()
    { 
        InnerBack(false);
    }


    protected override void RegisterUIEvent()
    {
     

    }

    protected override void OnUpdate()
    {}

    protected override void ClearUIComponents()
    { }

    #region 参数区
    public UI_WebViewPanelData mData
    {
        get
        {
            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    UI_WebViewPanelData mPrivateData = null;
    #endregion

   
}
