/*
 * Panel data carrying a dialog title, left and right button texts and the dissAfterTime flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用响应编辑器面板数据 UI_GameCommonDialog
/// </summary>
public class UI_GameCommonDialogData : UIPanelData
{
    public string title;
    public string leftBtnText;
    public string rightBtnText;
    public bool dissAfterTime;
}
