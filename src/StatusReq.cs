/// <summary>
///     连接协议
/// </summary>
public class StatusReq
{
}

/// <summary>
/// Carries no fields; receiving it only signals a connection status change.
/// </summary>
public class StatusRes
{
}
