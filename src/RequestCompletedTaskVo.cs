/// <summary>
/// Request payload that carries only the id of a completed task.
/// </summary>
public class RequestCompletedTaskVo
{
    public long taskId;
}
