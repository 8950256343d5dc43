using UnityEngine;

/// <summary>
/// MonoBehaviour 单例。Instance 先在场景里找 T；找不到就建一个以 T 命名的 GameObject 挂上 T，
/// 并让它跨场景保留（NetMain、NimMgr、GameCache 等都是第一次使用时这样创建的）。
/// 对象被销毁后再取 Instance 会重新查找或创建。
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
                if (mInstance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<T>();
                }
            }
            return mInstance;
        }
    }
}
