/// <summary>
/// Daily task data with progress counts, the coin and experience rewards, a status that is either
/// Incomplete or Complete, and the target schema.
/// </summary>
public class DailyTaskModel
{
    public string icon;
    public int completeConditionNum;
    public int completedNum;
    public long id;
    public string name;
    public int rewardCoin;
    public int rewardExperience;
    public bool showConditionNum;
    public TaskStatus status;
    public string taskSchema;

    public enum TaskStatus
    {
        Incomplete,
        Complete
    }
}
