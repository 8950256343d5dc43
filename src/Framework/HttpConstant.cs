/// <summary>
/// NetMain 回调里的状态码：0 表示成功，其它是业务错误码或 HTTP 错误码。
/// </summary>
public static class HttpConstant
{
    public enum HttpSate
    {
        HTTP_SATE_OK = 0,
    }
}
