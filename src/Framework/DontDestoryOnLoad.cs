using UnityEngine;

/// <summary>
/// 挂上这个组件的 GameObject 切场景时保留。
/// </summary>
public class DontDestoryOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
