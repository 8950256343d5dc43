/// <summary>
/// A generic envelope holding the type string, room and game ids, and a typed payload.
/// </summary>
public class MessageData<T>
{
    /// <summary>
    /// Nothing is validated here; type should be one of the MessageTypeConst values.
    /// </summary>
    public MessageData(string type, ExtendData extend, T data)
    {
        this.type = type;
        this.extend = extend;
        this.data = data;
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// 扩展信息
    /// </summary>
    public ExtendData extend { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public T data { get; set; }
}
