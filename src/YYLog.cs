/*
 * Singleton that holds a log switch; its setter also shows or hides AnGameObject when one is
 * assigned.
 */
using UnityEngine;

public class YYLog : MonoSingleton<YYLog>
{
    /// <summary>
    /// 是否开启Log
    /// </summary>
    [SerializeField]
    bool _logEnable = false;

    public bool LogEnable
    {
        get {
            return _logEnable;
        }
        set {
            _logEnable = value;
            if(AnGameObject!=null)
            AnGameObject.SetActive(value);
        }
    }

    public GameObject AnGameObject;

}
