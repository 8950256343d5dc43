/*
 * Holds on/off flags for view states and reacts to some changes. The map is built lazily with
 * defaults: loading bar hidden and effects shown. SetState records the flag first, adding unknown
 * modes, then acts on the result.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ViewStateReceiver
{
    private Dictionary<ViewStateModel, bool> _stateMap;
    public Dictionary<ViewStateModel, bool> StateMap
    {
        get
        {
            if (_stateMap == null)
            {
                _stateMap = new Dictionary<ViewStateModel, bool>();
                _stateMap.Add(ViewStateModel.LoadingBarShow, false);

                _stateMap.Add(ViewStateModel.LoadingBarHide, true);
                _stateMap.Add(ViewStateModel.EffectShow, true);
                _stateMap.Add(ViewStateModel.EffectHide, false);
            }

            return _stateMap;
        }
    }

    public void SetState(ViewStateModel mode, bool open)
    {
        if (StateMap.ContainsKey(mode))
        {
            StateMap[mode] = open;
        }
        else
        {
            StateMap.Add(mode, open);
        }

        // Only four combinations act: opening EffectShow or closing EffectHide clears tweens, and
        // opening LoadingBarShow or closing LoadingBarHide toggles the waiting box. Any other call
        // just records the flag.
        if (open)
        {
            if (mode == ViewStateModel.EffectShow)
            {
                // DOTween.Clear kills every tween in the application, not only this view's.
                DOTween.Clear();
            }
            else if (mode == ViewStateModel.LoadingBarShow)
            {
                MsgBoxManager.ShowWaiting();
            }
        }
        else
        {
            if (mode == ViewStateModel.EffectHide)
            {
                DOTween.Clear();
            }
            else if (mode == ViewStateModel.LoadingBarHide)
            {
                MsgBoxManager.HideWaiting();
            }
        }
    }
}
