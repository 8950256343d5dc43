/// <summary>
/// Score and coin amounts awarded for a completed task.
/// </summary>
public class TaskCompletedValue
{
    public int score;
    public int coin;
}
