/*
 * Carries settings for opening the body-editing panel; pinchFlag defaults to UploadCatgory.Two and
 * both ids default to 0.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Core;


public class UI_AvatarEditBodyPanelData : UIPanelData
{
    public bool reWear;
    public int pinchFlag = (int)UploadCatgory.Two;
    public bool fromSchema;
    public bool refreshAfterBuy;
    public UserFigureVO figureVo;
    public long itsCategoryId = 0;
    public long itsItemId = 0;
    public Dictionary<string, List<double>> oppositeBones;
}
