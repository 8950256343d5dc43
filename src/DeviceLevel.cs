/// <summary>
/// Device tiers ranked by value: High is 3, Unknown is -1.
/// </summary>
public enum DeviceLevel
{
    High = 3,
    Middle = 2,
    Low = 1,
    Low2 = 0,
    Unknown = -1
}
