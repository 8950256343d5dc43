/*
 * Options the common dialog reads: button labels, message text, Cancel visibility and auto-close.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AppCommonDialogData : UIPanelData
{
    public string CancelTextString = "取消";
    public string SureTextString = "确定";
    public string ContentTextString;
    public bool ShowCancel = false;//是否展示取消按钮
    public bool NeedCloseSelf = true;//是否需要关闭弹框
}
