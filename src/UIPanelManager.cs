/*
 * Part of the singleton that manages UI panels. getAllLayer gathers every child of seven layer
 * transforms, which it gets from getLayer by UILevel value, into PanelGo records. Each record
 * keeps the panel object and the integer level it came from. The result is a flat list that can
 * then be ordered by GoIntLayer without reading each panel's parent again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIM经理类，用于控制所有界面打开，切换，关闭等等
/// </summary>
public partial class UIPanelManager : SingletonOfMono<UIPanelManager>
{
    /// <summary>
    /// 实例化排序时用到的界面层级类
    /// </summary>
    private class PanelGo
    {
        /// <summary>
        /// 界面物理层级int
        /// </summary>
        public int GoIntLayer;

        /// <summary>
        /// 界面GameObject信息
        /// </summary>
        public GameObject panelObj;

        public PanelGo(GameObject panelObj, int GoIntLayer)
        {
            this.panelObj = panelObj;
            this.GoIntLayer = GoIntLayer;
        }
    }

    /// <summary>
    /// 获取所有的层级
    /// </summary>
    /// <returns></returns>
    private List<PanelGo> getAllLayer()
    {
        // Only seven of the nine UILevel values are gathered: Bg (-2) and Toast (5) are never
        // read, so their panels are absent from the result.
        Transform transLayerCommon = getLayer((int) UILevel.Common);

        Transform transAnimUnderCommon = getLayer((int) UILevel.AnimationUnderPage);

        Transform transAnimOnCommon = getLayer((int) UILevel.AnimationOnPage);

        Transform transLayerPopUI = getLayer((int) UILevel.PopUI);

        Transform transLayerGuide = getLayer((int) UILevel.Guide);
        Transform transLayerConst = getLayer((int) UILevel.Const);

        Transform transLayerForward = getLayer((int) UILevel.Forward);

        List<PanelGo> listPanelObj = new List<PanelGo>();

        // Children are added layer by layer in sibling order, and the layers in the order written
        // here rather than by value. A Common panel (0) therefore comes before an
        // AnimationUnderPage panel (-1) in the list.
        for (int i = 0; i < transLayerCommon.transform.childCount; i++)
        {
            GameObject panelObj = transLayerCommon.transform.GetChild(i).gameObject;

            // The layer's UILevel value is stored as an int, for example 2 for PopUI, so the
            // panel's source layer stays known.
            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.Common));
        }

        for (int i = 0; i < transAnimUnderCommon.transform.childCount; i++)
        {
            GameObject panelObj = transAnimUnderCommon.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.AnimationUnderPage));
        }

        for (int i = 0; i < transAnimOnCommon.transform.childCount; i++)
        {
            GameObject panelObj = transAnimOnCommon.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.AnimationOnPage));
        }

        for (int i = 0; i < transLayerPopUI.transform.childCount; i++)
        {
            GameObject panelObj = transLayerPopUI.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.PopUI));
        }

        for (int i = 0; i < transLayerGuide.transform.childCount; i++)
        {
            GameObject panelObj = transLayerGuide.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.Guide));
        }

        for (int i = 0; i < transLayerConst.transform.childCount; i++)
        {
            GameObject panelObj = transLayerConst.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.Const));
        }

        for (int i = 0; i < transLayerForward.transform.childCount; i++)
        {
            GameObject panelObj = transLayerForward.transform.GetChild(i).gameObject;

            listPanelObj.Add(new PanelGo(panelObj, (int) UILevel.Forward));
        }

        return listPanelObj;
    }
}
