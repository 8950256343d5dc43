/*
 * Protobuf enum; OriginalName keeps the proto names C1 and C2.
 */
using Google.Protobuf.Reflection;

public enum ConnectType
{
    [OriginalName("C1")] C1 = 0,
    [OriginalName("C2")] C2 = 1
}
