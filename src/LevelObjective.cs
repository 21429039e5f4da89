/*
 * Holds one level's tasks, forwards progress to every task of a matching type, and reports whether
 * all are done.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelObjective
{
    public List<TaskInfo> _Objective = new List<TaskInfo>();
    
    public bool IsLevelObjectiveCompleted()
    {
        foreach (TaskInfo taskInfo in _Objective)
        {
            if (!taskInfo.IsTaskCompleted())
            {
                return false;
            }
        }

        // Reached with no pending task, even for an empty list; the broadcast advances
        // TaskToDoManager to the next level.
        MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("LevelObjectiveCompleted");

        return true;
    }
	
	internal void UpdateTaskInfo(TaskType taskType,float value)
	{
		foreach(TaskInfo taskInfo in _Objective)
        {
			if(taskInfo.type == taskType)
			{
				taskInfo.UpdateTaskInfo(value);
			}
		}
	}
}
