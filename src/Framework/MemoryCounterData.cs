/// <summary>
/// 内存/设备档位的记录：_avatarLevel 是第一次判定出的形象档位（DeviceLevel 的名字）。
/// </summary>
public static class MemoryCounterData
{
    public static string _avatarLevel;
}
