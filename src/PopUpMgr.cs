/*
 * Keeps a queue of popup GameObjects in which only the first is shown. ShowPopUp places a popup
 * with UIManager and appends it, new entries start hidden unless they head the list, and
 * RemoveMessage drops one and activates the new head. GetPopUpUI searches the queue in order for a
 * component of the requested type.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class PopUpMgr
{
    private static List<GameObject> messageUIList = new List<GameObject>();

    /// <summary>
    /// 显示一个消息
    /// </summary>
    private static void ShowMessage(GameObject msg)
    {
        msg.SetActive(false);
        // IndexOf is 0 only when the list held nothing else, so a popup added behind others waits
        // hidden.
        if (messageUIList.IndexOf(msg) == 0)
        {
            msg.SetActive(true);
        }
    }

    /// <summary>
    /// 加入一个消息
    /// </summary>
    private static void Show(GameObject obj)
    {
        messageUIList.Add(obj);
        ShowMessage(obj);
    }

    /// <summary>
    /// 移除某个消息
    /// </summary>
    public static void RemoveMessage(GameObject obj)
    {
        if (messageUIList.Contains(obj))
        {
            messageUIList.Remove(obj);
            // Removing a hidden entry still re-activates the head, which is already active.
            if (messageUIList.Count > 0)
            {
                messageUIList[0].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 按类型获取消息UI
    /// </summary>
    public static T GetPopUpUI<T>() where T : BasePopUp
    {
        for (int i = 0; i < messageUIList.Count; i++)
        {
            var com = messageUIList[i].GetComponent<T>();
            if (com != null)
            {
                return com;
            }
        }

        return null;
    }

    private static void ShowPopUp(Transform tra, UILevel level)
    {
        MonoSingleton<UIManager>.Instance.ShowElement(tra, level);
        Show(tra.gameObject);
    }
}
