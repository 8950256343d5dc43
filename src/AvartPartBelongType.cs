public enum AvartPartBelongType
{
    /// <summary>
    /// Unknown is 0, so it is the default for an unset field.
    /// </summary>
    Unknown = 0, //未知
    Head = 1, //头部
    Body = 2, //身体
}
