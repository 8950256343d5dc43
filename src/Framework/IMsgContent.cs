/// <summary>
/// BaseMsg&lt;T&gt; 消息体的标记接口。
/// </summary>
public interface IMsgContent
{
}
