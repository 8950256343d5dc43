// Stand-in for UniWebView (global UniWebView, UniWebViewMessage): a web view that records what it loads and raises its page and message events; written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Load records the url; on the next frame it raises OnPageStarted and OnPageFinished (200), or, for a url
/// whose scheme was added with AddUrlScheme, OnMessageReceived. Nothing is fetched or drawn.
/// </summary>
public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
    public delegate void OrientationChangedDelegate(UniWebView webView, int orientation);
    public delegate void OnWebContentProcessTerminatedDelegate(UniWebView webView);

    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;

    readonly List<string> history = new List<string>();
    readonly HashSet<string> schemes = new HashSet<string> { "uniwebview" };
    readonly Queue<string> pending = new Queue<string>();

    /// <summary>Every url passed to Load, in order.</summary>
    public List<string> LoadedUrls { get; } = new List<string>();
    public bool IsShowing { get; private set; }
    public bool CanGoBack => history.Count > 1;

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        LoadedUrls.Add(url);
        pending.Enqueue(url);
    }

    void Update()
    {
        while (pending.Count > 0)
        {
            string url = pending.Dequeue();
            int colon = url == null ? -1 : url.IndexOf(':');
            string scheme = colon > 0 ? url.Substring(0, colon).ToLowerInvariant() : "";
            if (schemes.Contains(scheme))
            {
                OnMessageReceived?.Invoke(this, new UniWebViewMessage(url));
                continue;
            }
            if (scheme != "http" && scheme != "https" && scheme != "file")
            {
                OnPageErrorReceived?.Invoke(this, -1, "unsupported url: " + url);
                continue;
            }
            history.Add(url);
            OnPageStarted?.Invoke(this, url);
            // Every http, https or file url reports status 200 here because nothing is fetched.
            // UniWebView passes on the status of the real response, so error statuses never reach
            // OnPageFinished in this stub.
            OnPageFinished?.Invoke(this, 200, url);
        }
    }

    public void GoBack()
    {
        if (!CanGoBack) return;
        history.RemoveAt(history.Count - 1);
        string url = history[history.Count - 1];
        OnPageStarted?.Invoke(this, url);
        OnPageFinished?.Invoke(this, 200, url);
    }

    // The edge is the app's own UniWebViewTransitionEdge enum (src/UniWebViewEnums.cs), hence the type parameter.
    public bool Show<TEdge>(bool fade, TEdge edge, float duration = 0.4f, Action completionHandler = null) where TEdge : struct, Enum
    {
        Show(fade);
        // The completion handler runs at once, before Show returns. UniWebView runs it only after
        // the show animation ends, so code that waits on it sees no delay here.
        completionHandler?.Invoke();
        return true;
    }

    public bool Show(bool fade = false)
    {
        IsShowing = true;
        return true;
    }

    public void AddUrlScheme(string scheme)
    {
        if (scheme != null) schemes.Add(scheme.ToLowerInvariant());
    }

    public void RemoveUrlScheme(string scheme)
    {
        if (scheme != null) schemes.Remove(scheme.ToLowerInvariant());
    }

    /// <summary>
    /// Clears nothing in this stub. UniWebView's CleanCache empties the web view's cache.
    /// </summary>
    public void CleanCache()
    {
    }

    /// <summary>
    /// This setter and the ones below it change nothing in this stub. UniWebView applies each of
    /// them to the native web view.
    /// </summary>
    public void SetShowToolbar(bool show, bool animated = false, bool onTop = true, bool adjustInset = false) { }
    public void SetShowSpinnerWhileLoading(bool flag) { }
    public void SetHorizontalScrollBarEnabled(bool enabled) { }
    public void SetVerticalScrollBarEnabled(bool enabled) { }
    public void SetBouncesEnabled(bool enabled) { }
    public void SetZoomEnabled(bool enabled) { }
    public void SetLoadWithOverviewMode(bool flag) { }
    public void SetUseWideViewPort(bool flag) { }
}

/// <summary>A scheme url caught by the web view: scheme://path?key=value&amp;...</summary>
public struct UniWebViewMessage
{
    public string RawMessage { get; }
    public string Scheme { get; }
    public string Path { get; }
    public Dictionary<string, string> Args { get; }

    public UniWebViewMessage(string rawMessage)
    {
        RawMessage = rawMessage;
        Args = new Dictionary<string, string>();
        string rest = rawMessage ?? "";
        int sep = rest.IndexOf("://", StringComparison.Ordinal);
        Scheme = sep >= 0 ? rest.Substring(0, sep) : "";
        rest = sep >= 0 ? rest.Substring(sep + 3) : rest;
        int q = rest.IndexOf('?');
        Path = Uri.UnescapeDataString(q >= 0 ? rest.Substring(0, q) : rest);
        if (q < 0) return;
        foreach (var pair in rest.Substring(q + 1).Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
            Args[key] = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1)) : "";
        }
    }
}

/// <summary>The result of a native call.</summary>
public class UniWebViewNativeResultPayload
{
}
