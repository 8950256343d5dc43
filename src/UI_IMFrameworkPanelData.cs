/*
 * Panel data that picks the starting page (Hall, Chat or FriendList, or None) and the hall
 * animation type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_IMFrameworkPanelData : UIPanelData
{ 
    public enum IM_FW_Page
    {
        None = -1,
        Hall,
        Chat,
        FriendList
    }
    
    public IM_FW_Page defaultPage;
    public HallAnimationType animType;
}
