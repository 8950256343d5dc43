using UnityEngine;

/// <summary>
/// 另一套 MonoBehaviour 单例：Instance 先在场景里找 T，找不到就建一个以 T 命名的 GameObject。
/// 它不自己做 DontDestroyOnLoad，SceneManager.init 会把这些单例挂到常驻节点下面。
/// </summary>
public abstract class SingletonOfMono<T> : MonoBehaviour where T : MonoBehaviour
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
                    mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return mInstance;
        }
    }
}
