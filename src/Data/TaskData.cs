/*
 * Holds completed task ids; HasCompletedTask is true once any id is listed, and nothing here
 * queues TASK_LIST_CHANGE.
 */
using System.Collections.Generic;

public class TaskData : IData
{
    public const string TASK_LIST_CHANGE = "task-list-change";

    public List<int> completedTaskIds = new List<int>();

    public bool HasCompletedTask()
    {
        return completedTaskIds.Count > 0;
    }
}
