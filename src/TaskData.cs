/*
 * Task records and list wrappers. TaskCompleteData adds a list of user strings that starts empty
 * instead of null.
 */
using System.Collections.Generic;

public class TaskData
{
    public long taskId;
    public string taskName;
    public string scoreDesc;
    public string coinDesc;

    public string key;
}

public class TaskCompleteData : TaskData
{
    /// <summary>
    /// It starts as an empty list, so an instance built with new TaskCompleteData() has a list to
    /// add to even before userList is set.
    /// </summary>
    public List<string> userList = new List<string>();
   
}

public class TaskCompleteList
{
    public List<TaskCompleteData> list;
}

public class TaskList
{
    public List<TaskData> list;
}
