public enum AvatarEditType
{
    /// <summary>
    /// Face is 0 and is the default.
    /// </summary>
    Face, //编辑面部
    Cloth //编辑服装
}
