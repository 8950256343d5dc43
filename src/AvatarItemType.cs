public enum AvatarItemType
{
    /// <summary>
    /// Values start at 1, so the default 0 has no name.
    /// </summary>
    Grid = 1, //网格布局的item
    Slider = 2 //长条布局的item
}
