using BestHTTP;

/// <summary>
/// NetMain.Send 用的请求方式。
/// </summary>
public static class NetHelper
{
    public const HTTPMethods HTTP_POST = HTTPMethods.Post;
}
