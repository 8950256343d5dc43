/*
 * Static facade that sends tip, waiting, avatar-loading, option-tip and socket-tip calls to a
 * single registered IMsgBox. Register must run before any other method, because each of them
 * dereferences _instance, and a later Register replaces the earlier target. The waiting overlay is
 * held per caller: a target that calls ShowWaiting with important set stays in _targets, and
 * HideWaiting hides the overlay only once that list is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using XLua;

public static class MessageBoxExtension
{

    static IMsgBox _instance;

    public static void Register(this IMsgBox target)
    {
        _instance = target;
    }

    public static void ShowTip(this string content, int fontSize = 30, float showTime = MsgBox.Show_Time)
    {
        _instance.ShowTip(content, fontSize, showTime);
    }

    public static void ShowWaitTip(this string content, int fontSize = 30)
    {
        _instance.ShowTipsContent(content, fontSize);
    }

    public static void HideTip(this MonoBehaviour obj)
    {
        _instance.HideTip();
    }

    public static void ShowWaiting(this MonoBehaviour target, bool important = false)
    {
        // Duplicates are not added, so one HideWaiting from that target releases it; callers that
        // are not important are never tracked.
        if (important && !_targets.Contains(target))
        {
            _targets.Add(target);
        }
        _instance.ShowWaiting();
    }

    public static void HideWaiting(this MonoBehaviour target)
    {
        if (_targets.Contains(target))
        {
            _targets.Remove(target);
        }
        // With A and B both shown as important, A's HideWaiting leaves B in the list and the
        // overlay stays up; B's HideWaiting then empties the list and hides it.
        if (_targets.Count > 0)
        {
            return;
        }
        _instance.HideWaiting();
    }
    public static void ShowAvatarLoading(this MonoBehaviour target, string content = "")
    {
        _instance.ShowAvatarLoading(content);
    }

    public static void HideAvatarLoading(this MonoBehaviour target)
    {
        _instance.HideAvatarLoading();
    }
    public static void ShowAdditionalTip(this IAdditionalData target)
    {
        _instance.ShowAdditionTip(target);
    }

    public static void HideAdditionalTip(this MonoBehaviour target)
    {
        _instance.HideAdditionTip();
    }

    public static void ShowSocketTips(this MonoBehaviour target, SocketTipType type, SocketTipsData data)
    {
        _instance.ShowSocketTips(type, data);
    }

    private static List<MonoBehaviour> _targets = new List<MonoBehaviour>();
}
