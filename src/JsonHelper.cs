using LitJson;

public class JsonHelper
{

    /// <summary>
    /// 序列化对象
    /// </summary>
    public static string SerializeObject(object obj)
    {
        // Uses LitJson, so only types it can map are supported.
        return JsonMapper.ToJson(obj);

    }

    /// <summary>
    /// 反序列化对象
    /// </summary>
    /// <typeparam name="T">具体类型</typeparam>
    public static T DeserializeObject<T>(string obj)
    {
        return JsonMapper.ToObject<T>(obj);
    }
}
