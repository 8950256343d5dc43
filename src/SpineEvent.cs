/*
 * Forwards Spine animation events from a child SkeletonGraphic to a callback. The first custom
 * animation event reports (gameObject, false) and stops listening. Each completed track reports
 * (gameObject, true) when loop is set.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineEvent : MonoBehaviour
{
    public Action<GameObject, bool> Callback;
    public bool loop=false;
    void Awake()
    {
        // Subscribing happens in Awake, which Unity runs inside AddComponent on an active object,
        // so AddSpineEvent sets Callback and loop only afterwards; the handlers read them when
        // events fire.
        GetComponentInChildren<Spine.Unity.SkeletonGraphic>().AnimationState.Event += SpeciaEvent;
        GetComponentInChildren<Spine.Unity.SkeletonGraphic>().AnimationState.Complete += OnComplete;
        
    }
    void OnComplete(TrackEntry trackentry)
    {
        Debug.Log("LoadingXunhuan循环" + loop);
        if (loop)
        {
            Debug.Log("LoadingXunhuan循环");
            Callback.InvokeGracefully(gameObject,loop);
        }
    }
    public void SpeciaEvent(TrackEntry trackEntry, Spine.Event e)
    {
        Debug.Log("LoadingXunhuan特殊事件");
        // Unsubscribing here lets only the first custom event reach the callback, while Complete
        // stays subscribed.
        GetComponentInChildren<Spine.Unity.SkeletonGraphic>().AnimationState.Event -= SpeciaEvent;
        Callback.InvokeGracefully(gameObject,false);
    }
    public static void AddSpineEvent(GameObject target, Action<GameObject, bool> callback,bool loop=false)
    {
        if (target != null)
        {
            var SpineEventScript=target.AddComponent<SpineEvent>();
            SpineEventScript.Callback = callback;
            SpineEventScript.loop = loop;
        }
    }
    
}
