/*
 * Tracks one challenge task's progress. Progress is lastPlayCount plus currentCount minus
 * startValue, truncated to an int. UpdateTaskInfo adds counted values or takes run distance as
 * absolute. Once the target is met, it latches isCompleted and broadcasts to TaskToDoManager and
 * AchievementPopup.
 */
using UnityEngine;

[System.Serializable]
public class TaskInfo {
	public string Localization_key = "CH_";
	public string strChallenge;
	public TaskType type;
	public float targetCount;
	public float currentCount;
	public bool isInSingleAttempt;

	public bool isCompleted;
	public float lastPlayCount;
	public float startValue;
	public void SetLoadedDataFromPref(TaskType type, float targetCount, float lastPlayCount,bool isInSingleAttempt)
	{
		this.type = type;
		this.targetCount = targetCount;
		this.lastPlayCount = lastPlayCount;
		this.isInSingleAttempt = isInSingleAttempt;
	}

	/// <summary>
	/// SaveData calls this for every task after writing its progress.
	/// </summary>
	public void ResetForSingleAttemptTask()
	{
		currentCount = 0;
		startValue = 0;
	}
	
	public TaskType GetType()
	{
		return type;
	}
	
	public float GetTargetCount()
	{
		return targetCount;
	}
	
	public float GetCurrentCount()
	{
		return (int)(lastPlayCount + currentCount - startValue);
	}
	
	public float GetlastPlayCount()
	{
		return lastPlayCount;
	}
	
	public void UpdateTaskInfo(float value)
	{
		if (!isCompleted)
		{
			switch (type)
			{
				case TaskType.P_CREDITMAGNET:
				case TaskType.P_RANGERWINGS:
				case TaskType.P_HEALTHGEL:
				case TaskType.P_RANGERSHIELD:
				case TaskType.P_PSYCHEGEL:
				case TaskType.C_COINS:
				case TaskType.C_GEMS:
				case TaskType.M_SLIDE:
				case TaskType.M_JUMP:
				case TaskType.KILL_DRONES:
				case TaskType.DODGE_URSA:
				case TaskType.RIVIVE:
				currentCount += value;
				break;

				case TaskType.M_RUNDISTANCE:
				// The first report above 1 becomes the baseline, so reports of 5 then 130 give
				// progress of lastPlayCount + 125.
				if(value > 1f && startValue == 0f)
				{
					startValue = value;
				}
				currentCount = value;
				break;
			}

			// Fires once, because setting isCompleted makes later updates return early.
			if (IsTaskCompleted())
			{
				isCompleted = true;
				Debug.Log("TASK COMPLETED :: " + type+"target Cnt : "+targetCount);
				// Trigger Completed Task poup
	            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("TaskCompleted");
				Debug.Log("strChallenge***************************:"+Localization.Localize(Localization_key));
	            MonoSingleton<AchievementPopup>.Instance.BroadcastMessage("UpdateAchievement",Localization.Localize(Localization_key));
			}
		}
	}
	
	public bool IsTaskCompleted()
	{
		// With lastPlayCount 40, currentCount 9.8 and startValue 0, progress is 49, so a target of
		// 50 stays incomplete.
		if (isCompleted || targetCount <= (int)(lastPlayCount + currentCount - startValue))
		{
			return true;
		}
		return false;

	}
}
