/// <summary>
/// String constants that serve as task key values.
/// </summary>
public class TaskKey
{
    public const string tongxuelu = "tongxuelu";
    public const string friend = "friend";
    public const string game = "game";
    public const string gift = "gift";
}
