/*
 * Returns a particle effect to the object pool when its particle system stops. Awake caches the
 * ParticleSystem, and SetEffectType has to be called before the stop so that the push uses the
 * right type and root object.
 */
using UnityEngine;

public class BaseEffectEventControl : MonoBehaviour
{
    public PoolObjectType CurType; //初始化记录特效类型
    private ParticleSystem CurEffect;
    private GameObject Root;

    private void Awake()
    {
        if (!CurEffect)
        {
            CurEffect = GetComponent<ParticleSystem>();
            if (CurEffect)
            {
                ParticleSystem.MainModule main = CurEffect.main;
                if (main.stopAction == ParticleSystemStopAction.Callback)
                {
                    // A looping particle system never stops on its own, so the stopped callback
                    // could not fire.
                    main.loop = false;
                }
            }
            else
            {
                Debug.Log("<color=red>粒子特效事件通知没有挂到特效系统上</color>");
            }
        }
    }

    public void SetEffectType(PoolObjectType type, GameObject objRoot)
    {
        CurType = type;
        Root = objRoot;
    }

    /// <summary>
    /// 事件回调
    /// </summary>
    public void OnParticleSystemStopped()
    {
        Singleton<ObjectPool>.Instance.Push(CurType, Root);
    }
}
