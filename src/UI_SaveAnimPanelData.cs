/*
 * Holds the settings for a save-animation panel, built through one of three constructors for three
 * different uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_SaveAnimPanelData : UIPanelData
{
    public string AudioPath;
    public string ShowText;
    public List<long> UserIds;
    public long ActId;
    public int TagId;
    public string From;
    /// <summary>
    /// Stays -1 unless set afterwards, since no constructor assigns it.
    /// </summary>
    public long SceneId = -1L;

    /// <summary>
    /// Readonly values set only by the constructors; any that a constructor skips stay null.
    /// </summary>
    private readonly string _saveImgPath;
    private readonly List<ShowItem> _showItems;
    private readonly RenderTexture _renderTexture;
    private readonly Action<int> _onReplayHandler;
    private readonly Action _onRecordOverHandler;

    public string SaveImgPath
    {
        get { return _saveImgPath; }
    }

    public List<ShowItem> ShowItems
    {
        get { return _showItems; }
    }

    public RenderTexture RenderTxt
    {
        get { return _renderTexture; }
    }

    public Action<int> OnReplayHandler
    {
        get { return _onReplayHandler; }
    }

    public Action OnRecordOverHandler
    {
        get { return _onRecordOverHandler; }
    }

    /// <summary>
    /// Recording use: a render texture plus replay and record-over callbacks.
    /// </summary>
    public UI_SaveAnimPanelData(RenderTexture renderTexture, Action<int> onReplayHandler, Action onRecordOverHandler, List<ShowItem> showItems)
    {
        _renderTexture = renderTexture;
        _onReplayHandler = onReplayHandler;
        _onRecordOverHandler = onRecordOverHandler;
        _showItems = showItems;
    }

    /// <summary>
    /// Action use: user ids, action id, display text and tag.
    /// </summary>
    public UI_SaveAnimPanelData(List<long> userIds, long actId, string actionShowText, int tagId, List<ShowItem> showItems)
    {
        UserIds = userIds;
        ShowText = actionShowText;
        ActId = actId;
        TagId = tagId;
        _showItems = showItems;
    }

    public UI_SaveAnimPanelData(string saveImgPath)
    {
        _saveImgPath = saveImgPath;
        // Saved-image use shows only the image item.
        _showItems = new List<ShowItem> { ShowItem.Img };
    }
}
