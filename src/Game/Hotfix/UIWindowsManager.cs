/*
 * Plain data holders for the UI panel system, with no behaviour of their own: UIPanelData is an
 * empty IUIData, UIPanelInfo gathers a panel's data, level, asset bundle and name, and the two
 * classes marked Serializable let Unity serialize their fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    public class UIPanelData : IUIData
    {
        public UIPanelData()
        {
        }
    }


   

    public class UIPanelInfo
    {
        public IUIData UIData;
        public UILevel Level;
        public string AssetBundleName;
        public string PanelName;



        public UIPanelInfo()
        {
        }
    }
    [System.Serializable]
    public class UIPanelCfg
    {
        public UIPanelHeader Header;
        public UIPanelFooter Footer;
        public string Title;
        public string MorePanelName;
        public bool HideBg;


        public UIPanelCfg()
        {
        }
    }

    [System.Serializable]
    public class SubPanelInfo
    {
        public string PanelName;
        public UILevel Level;


        public SubPanelInfo()
        {
        }
    }
