/// <summary>
/// 泛型类的扩展方法
/// </summary>
public static class GenericExtention
{
    /// <summary>
    /// 使用示例
    /// </summary>
    public static void Example()
    {
        UnityEngine.Debug.Log(GetTypeName<string>());
    }

    /// <summary>
    /// 获取泛型名称
    /// </summary>
    public static string GetTypeName<T>()
    {
        // Gives the full name with its namespace, e.g. "System.String" for string.
        return typeof(T).ToString();
    }
}
