public enum FileType
{
    /// <summary>
    /// Game is 0. Apk and Mp4 follow implicitly as 1 and 2.
    /// </summary>
    Game = 0,
    Apk, // .apk
    Mp4, // .mp4
}
