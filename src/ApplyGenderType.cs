public enum ApplyGenderType
{
    NotSurport = 0, //不支持类型
    Boy = 1, //男
    Girl = 2, //女
    /// <summary>
    /// Both has the same value 0 as NotSurport, so the two compare equal and cannot be told apart.
    /// </summary>
    Both = 0
}
