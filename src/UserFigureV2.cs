/// <summary>
/// Pairs a user figure with an update value that defaults to -1.
/// </summary>
[System.Serializable]
public class UserFigureV2
{
    public UserFigureVO figure;
    public long updateV = -1;
}
