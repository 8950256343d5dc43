public enum AvatarBackAction
{
    /// <summary>
    /// Hide is 0 and is the default.
    /// </summary>
    Hide, //关闭
    AnimationToHall, //回大厅关闭
    Close,
    Chat
}
