/*
 * Pairs a task type with a progress value for TaskToDoManager.UpdateTaskInfo.
 */
using UnityEngine;

public class TaskInfoSend  {

	public TaskType type;
	public float value;
	public TaskInfoSend(TaskType type,float value)
	{
		this.type = type;
		this.value = value;
	}
}
