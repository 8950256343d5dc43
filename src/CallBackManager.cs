/*
 * Holds one-shot callbacks in three maps, each mapping a key to a list: ActionUserData callbacks
 * under a string key, figure callbacks under a long user id, and path callbacks under a string
 * key. Each AddCallback overload appends to its key's list and creates the list on first use. Each
 * InvokeCallback passes its data and the stored Extra to every listed callback, then drops the
 * key. A callback registered once therefore runs at most once, and later Invokes for that key do
 * nothing until it is added again.
 */
using System;
using System.Collections.Generic;
using Core.Tool;

/// <summary>
/// Extra is handed back unchanged as the second argument of the callback when it runs.
/// </summary>
public class CallbackInfoBase
{
    private object Key;
    public readonly string Extra;

    protected CallbackInfoBase(object key, string extra)
    {
        Key   = key;
        Extra = extra;
    }
}

/// <summary>
/// 动作回传数据
/// </summary>
public class GiftAnimDownCallbackInfo : CallbackInfoBase
{
    public readonly Action<string, string> Callback;

    public GiftAnimDownCallbackInfo(object key, string extra, Action<string, string> callback = null) : base(key, extra)
    {
        Callback = callback;
    }
}

public class AnimUserCallbackInfo : CallbackInfoBase
{
    public readonly Action<ActionUserData, string> Callback;

    public AnimUserCallbackInfo(object key, string extra, Action<ActionUserData, string> callback = null) : base(key,
        extra)
    {
        Callback = callback;
    }
}

public class FigureCallbackInfo : CallbackInfoBase
{
    public readonly Action<AvatarFigureData, string> Callback;

    public FigureCallbackInfo(object key, string extra, Action<AvatarFigureData, string> callback = null) : base(key,
        extra)
    {
        Callback = callback;
    }
}


public class CallBackManager
{
    /// <summary>
    /// The maps are keyed by object, so a long id is boxed and found by value equality; the figure
    /// overloads take long throughout, which keeps their keys comparable.
    /// </summary>
    private readonly Dictionary<object, List<GiftAnimDownCallbackInfo>> _giftAnimDownCallbacks = new Dictionary<object, List<GiftAnimDownCallbackInfo>>();
    private readonly Dictionary<object, List<AnimUserCallbackInfo>>     _animUserCallbacks    = new Dictionary<object, List<AnimUserCallbackInfo>>();
    private readonly Dictionary<object, List<FigureCallbackInfo>>      _figureCallbacks      = new Dictionary<object, List<FigureCallbackInfo>>();

    /// <summary>
    /// Register with the key that ActionUserData.GetKey gives for the same users and action, since
    /// InvokeCallback(ActionUserData) looks up data.Key.
    /// </summary>
    public void AddCallback(string key, string extra, Action<ActionUserData, string> callback)
    {
        var callbackInfo = new AnimUserCallbackInfo(key, extra, callback);
        if (_animUserCallbacks.ContainsKey(key))
        {
            _animUserCallbacks[key].Add(callbackInfo);
        }
        else
        {
            var list = new List<AnimUserCallbackInfo>() { callbackInfo };
            _animUserCallbacks.Add(key, list);
        }
    }

    public void InvokeCallback(ActionUserData data)
    {
        // A null data throws here, outside the try, so the exception reaches the caller instead of
        // the log.
        var key = data.Key;
        try
        {
            if (_animUserCallbacks.ContainsKey(key) == false)
            {
                return;
            }

            var callbacks = _animUserCallbacks[key];
            _animUserCallbacks.Remove(key);
            if (callbacks != null)
            {
                // The list is taken out of the map first, so a callback that adds to this same key
                // starts a new list for the next Invoke; a throwing callback is logged and the rest still run.
                foreach (var callback in callbacks)
                {
                    var Callback = callback.Callback;
                    // Skips targets that equal null, as a destroyed Unity object does, so callbacks
                    // on destroyed objects are not run; static delegates (no Target) still run.
                    if (Callback.CanInvoke() != null)
                    {
                        try
                        {
                            Callback?.Invoke(data, callback.Extra);
                        }
                        catch (Exception e)
                        {
                            NorrovelDebug.ErrorRed("InvokeCallback data:" + e.Message);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            NorrovelDebug.ErrorRed("InvokeCallback data:" + e.Message);
        }
    }

    /// <summary>
    /// Used for per-user figure data; the key is the user id that InvokeCallback(long,
    /// AvatarFigureData) is later called with.
    /// </summary>
    public void AddCallback(long key, string extra, Action<AvatarFigureData, string> callback)
    {
        var callbackInfo = new FigureCallbackInfo(key, extra, callback);
        if (_figureCallbacks.ContainsKey(key))
        {
            _figureCallbacks[key].Add(callbackInfo);
        }
        else
        {
            var list = new List<FigureCallbackInfo>() { callbackInfo };
            _figureCallbacks.Add(key, list);
        }
    }

    /// <summary>
    /// Unlike the ActionUserData overload, these callbacks share one try. A throwing callback is
    /// logged, and the callbacks after it in the list do not run.
    /// </summary>
    public void InvokeCallback(long userId, AvatarFigureData figureData)
    {
        var key = userId;
        try
        {
            if (_figureCallbacks.ContainsKey(userId) == false)
            {
                return;
            }

            var callbacks = _figureCallbacks[userId];
            if (callbacks != null)
            {
                foreach (var callback in callbacks)
                {
                    var Callback = callback.Callback;
                    if (Callback.CanInvoke() != null)
                    {
                        Callback?.Invoke(figureData, callback.Extra);
                    }
                }
            }
        }
        catch (Exception e)
        {
            NorrovelDebug.ErrorRed("InvokeCallback userId figureData:" + e.Message);
        }
        finally
        {
            // Removal in finally drops the whole list even when a callback throws, so nothing
            // registered for this user runs twice.
            _figureCallbacks.Remove(key);
        }
    }

    /// <summary>
    /// Shares the string key type with the ActionUserData overload, and the delegate's parameter
    /// types pick between them. Each goes to its own map, so the same key string in both does not
    /// collide.
    /// </summary>
    public void AddCallback(string key, string extra, Action<string, string> callback)
    {
        var callbackInfo = new GiftAnimDownCallbackInfo(key, extra, callback);
        if (_giftAnimDownCallbacks.ContainsKey(key))
        {
            _giftAnimDownCallbacks[key].Add(callbackInfo);
        }
        else
        {
            var list = new List<GiftAnimDownCallbackInfo>() { callbackInfo };
            _giftAnimDownCallbacks.Add(key, list);
        }
    }

    /// <summary>
    /// Works like the figure overload: the callbacks share one try, and the key is removed in
    /// finally whether or not a callback threw.
    /// </summary>
    public void InvokeCallback(string key, string path)
    {
        try
        {
            if (_giftAnimDownCallbacks.ContainsKey(key) == false)
            {
                return;
            }

            var callbacks = _giftAnimDownCallbacks[key];
            if (callbacks != null)
            {
                foreach (var callback in callbacks)
                {
                    var Callback = callback.Callback;
                    if (Callback.CanInvoke() != null)
                    {
                        Callback?.Invoke(path, callback.Extra);
                    }
                }
            }
        }
        catch (Exception e)
        {
            NorrovelDebug.ErrorRed("InvokeCallback key path:" + e.Message);
        }
        finally
        {
            _giftAnimDownCallbacks.Remove(key);
        }
    }
}
