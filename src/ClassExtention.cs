using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// 类的扩展方法
/// </summary>
public static class ClassExtention
{
    /// <summary>
    /// 使用示例
    /// </summary>
    public static void Example()
    {
        object obj = new object();
        if (obj.IsNull())
        {
        }
        else if (obj.IsNotNull())
        {
        }
    }

    /// <summary>
    /// 判断对象是否为空
    /// </summary>
    /// <param name="selfObj"></param>
    public static bool IsNull<T>(this T selfObj) where T : class
    {
        // T is only constrained to class, so this compares references and skips
        // UnityEngine.Object's own ==; a destroyed Unity object still counts as non-null.
        return selfObj == null;
    }

    /// <summary>
    /// 判断对象是否非空
    /// </summary>
    /// <param name="selfObj"></param>
    public static bool IsNotNull<T>(this T selfObj) where T : class
    {
        return selfObj != null;
    }
}
