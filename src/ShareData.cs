/*
 * Holds what a share panel needs to share: either a local file to upload, with its upload type and
 * suffix, or a record to share. A record is one of two kinds: a render texture with replay and
 * record-over callbacks, or an action id with a list of user ids. Each kind stores a thumbnail
 * path and works out once, at construction, whether that thumbnail is local or remote.
 * UI_CommonSharePannelData wraps whichever of these its constructor builds, together with
 * callbacks and display options that callers set on its public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShareUploadData
{
    public string LocalFilePath;
    public UploadMineType MineType;
    public string Suffix;
    private readonly string _thumImgPath;
    private readonly bool _isLocalThum;
    public bool readyToShare;

    public string ThumImgPath => _thumImgPath;
    public bool IsLocalThum => _isLocalThum;

    public ShareUploadData(string localFilePath, UploadMineType mineType, string suffix, string thumImgPath)
    {
        LocalFilePath = localFilePath;
        MineType = mineType;
        Suffix = suffix;
        _thumImgPath = thumImgPath;
        _isLocalThum = thumImgPath?.Contains("http") != true;
    }
}

public class ShareRecordData
{

    public enum ShareType
    {
        Link,
        LocalFile
    }

    public ShareRecordData.ShareType Type;
    private readonly RenderTexture _renderTxt;
    private readonly string _showText;
    private readonly string _thumImgPath;
    private readonly bool _isLocalThum;
    public bool readyToShare;

    public RenderTexture RenderTxt => _renderTxt;
    public string ShowText => _showText;
    public string ThumImgPath => _thumImgPath;
    public bool IsLocalThum => _isLocalThum;

    public Action OnReplayHandler => _onReplayHandler;
    public Action OnRecordOverHandler => _onRecordOverHandler;

    private readonly Action _onReplayHandler;
    private readonly Action _onRecordOverHandler;

    private readonly long _actionId;
    private readonly List<long> _userIds;

    public long actionId => _actionId;
    public List<long> userIds => _userIds;

    /// <summary>
    /// Used for recorded content, so _actionId stays 0 and _userIds stays null here.
    /// </summary>
    public ShareRecordData(RenderTexture renderTxt, string thumImgUrl, Action onReplayHandler, Action onRecordOverHandler, string _ShowText, ShareType type)
    {
        _renderTxt = renderTxt;
        _onReplayHandler = onReplayHandler;
        _onRecordOverHandler = onRecordOverHandler;
        _thumImgPath = thumImgUrl;
        Type = type;
        _isLocalThum = thumImgUrl?.Contains("http") != true;
        _showText = _ShowText;
    }

    /// <summary>
    /// Used for action sharing, so the render texture and both callbacks stay null here.
    /// </summary>
    public ShareRecordData(long actId, List<long> uids, string showText, string thumImgUrl, ShareType type)
    {
        _actionId = actId;
        _userIds = uids;
        _showText = showText;
        _thumImgPath = thumImgUrl;
        Type = type;
        _isLocalThum = thumImgUrl?.Contains("http") != true;
    }
}

public class UI_CommonSharePannelData : UIPanelData
{
    public ShareRecordData recordData;
    public ShareUploadData uploadData;
    public Action<UserVO> callBack;
    public Action ChannelStartAction;
    public Action<bool> RequestFinishAction;
    public bool showSelf;
    public GenderType hideGender;
    public string shareLocalImgPath;
    public SharePosition sharePosition;
    public ShareInfoModel infoModel;

    /// <summary>
    /// Leaves both recordData and uploadData null, so the caller fills whichever it needs.
    /// </summary>
    public UI_CommonSharePannelData()
    {
    }
    /// <summary>
    /// Each constructor with arguments sets exactly one of recordData or uploadData and leaves the
    /// other null. ShowText defaults to an empty string and the share type defaults to Link.
    /// </summary>
    public UI_CommonSharePannelData(RenderTexture renderTexture, string thumImgUrl
        , Action onReplayHandler, Action onRecordOverHandler, string _ShowText = "", ShareRecordData.ShareType shareType = ShareRecordData.ShareType.Link)
    {
        this.recordData = new ShareRecordData(renderTexture, thumImgUrl, onReplayHandler, onRecordOverHandler, _ShowText, shareType);
    }

    public UI_CommonSharePannelData(long actId, List<long> uids, string showText, string thumImgUrl, ShareRecordData.ShareType shareType)
    {
        this.recordData = new ShareRecordData(actId, uids, showText, thumImgUrl, shareType);
    }

    public UI_CommonSharePannelData(string uploadFilePath, UploadMineType mineType, string suffix, string thumImgUrl)
    {
        this.uploadData = new ShareUploadData(uploadFilePath, mineType, suffix, thumImgUrl);
    }
}
