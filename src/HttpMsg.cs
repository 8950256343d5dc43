/*
 * Holds a parsed HTTP response: business status, message and a LitJson payload.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 网络请求后的返回信息
/// </summary>
public class HttpMsg
{
    public int bizStatus;
    public string bizMessage;
    public JsonData data;
}
