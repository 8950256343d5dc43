using UnityEngine;

/// <summary>
/// 个人设置编辑状态，只用来关闭 编辑人脸按钮
/// </summary>
public class UI_NewUserSelectPhotoPanelData : UIPanelData
{
    /// <summary>
    /// When true, the edit-face button is closed straight away.
    /// </summary>
    public bool directCloseEditFace = false;
}
