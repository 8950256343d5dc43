public enum FriendsOptType
{
    /// <summary>
    /// Values start at 1. The value 0 has no name.
    /// </summary>
    Add = 1, //添加

    Remove = 2, //移除

    Agree = 3 //同意
}
