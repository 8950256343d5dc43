/*
 * Plain data passed to the avatar face edit panel: entry source, redownload and animation flags, a
 * timestamp, a file path, two points and the selected category and item IDs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarEditFacePanelData : UIPanelData
{
    //是否需要重新下载模型 
    public bool reDownload = false;
    //true = 由schema进入编辑界面, false = 由头像进入编辑界面
    public bool fromSchema = false;
    public UserFigureVO userFigureVo;
    //是否直接播放动画
    public bool showBottomAnim = false;
    public bool animation2D3D = false;
    public long timestamp;
    public string filePath;
    public StPoint stPoint0;
    public StPoint stPoint32;
    public long itsCategoryId;
    public long itsItemId;
    public bool makeupFlag;
    //默认开头
    public int pinchFlag = 2;
}
