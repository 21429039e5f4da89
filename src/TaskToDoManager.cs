/*
 * Keeps the player's place in a list of level objectives and feeds Endless-mode progress to the
 * current one. Completion returns as broadcasts: TaskCompleted rechecks the level, and
 * LevelObjectiveCompleted loads the next. The level index and task progress persist in PlayerPrefs
 * under Challenges_ keys, written by SaveData and read in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskToDoManager : MonoSingleton<TaskToDoManager>{
	public List<LevelObjective> _LevelObjectiveList = new List<LevelObjective>();
	public int currLevelCnt = -1;
	public LevelObjective currLevelObjective;
	public string txt_completed;

	void Start () 
	{
		LoadDatafromPrefs();
		// Keeps the manager and its loaded progress alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	void Update () {
	
	}
	void NextLevelObjectiveLoader()
	{
		// With three levels, the index goes from -1 to 0, 1 and 2; at 2 it stays, and the last
		// objective remains current.
		if(currLevelCnt<_LevelObjectiveList.Count-1)
		{
			currLevelObjective = _LevelObjectiveList[++currLevelCnt];
			Debug.Log("LOADING NEXT LEVEL OBJECTIVE : LVL IS : "+currLevelCnt);
		}
		else
		{
			Debug.Log("NO MORE OBJECTIVE!!!! : LVL IS : "+currLevelCnt);
		}
	}
	void CurrentLevelObjectiveLoader()
	{
		if(currLevelCnt<_LevelObjectiveList.Count)
		{
			currLevelObjective = _LevelObjectiveList[currLevelCnt];
			Debug.Log("LOADING CURRENT LEVEL OBJECTIVE : LVL IS : "+currLevelCnt);
		}
	}
	public void UpdateTaskInfo(TaskInfoSend taskInfoSend)
	{
		
		// Progress from other game modes is dropped.
		if(MonoSingleton<GameLogic>.Instance.gameMode != EGameMode.Endless)
			return;
		currLevelObjective.UpdateTaskInfo(taskInfoSend.type,taskInfoSend.value);
		taskInfoSend = null;
	}

	public void TaskCompleted()
	{
		Debug.Log("BroadCast TaskCompleted ::::");
		currLevelObjective.IsLevelObjectiveCompleted();
	}
	public void LevelObjectiveCompleted()
	{
		Debug.Log("BroadCast LevelObjectiveCompleted ::::");
        NextLevelObjectiveLoader();
	}
    public void MarathonRunCompletedUpdateChalllenges()
	{
		currLevelObjective.IsLevelObjectiveCompleted();
	}

	
	public void SaveData()
	{
		Debug.Log("SAVE DATA CHALLENGES ::::"+currLevelCnt);
		string Key = "Challenges_";
		int key = 0;
		// Nothing is saved until a level has been loaded.
		if(currLevelCnt!=-1)
		{
			PlayerPrefs.SetInt(Key+"currLevelCnt",currLevelCnt);
			foreach(TaskInfo taskInfo in currLevelObjective._Objective)
			{
				PlayerPrefs.SetString(Key+key+"_tasktype",taskInfo.type.ToString());
				PlayerPrefs.SetFloat(Key+key+"_targetCount",taskInfo.targetCount);
				// Ongoing tasks keep accumulated progress, for example lastPlayCount 40 plus
				// currentCount 15 saves 55; single-attempt tasks restart at 0.
				if(!taskInfo.isInSingleAttempt)
				{
					PlayerPrefs.SetFloat(Key+key+"_lastPlayCount",taskInfo.lastPlayCount+taskInfo.currentCount-taskInfo.startValue);	
				}
				else
				{
					PlayerPrefs.SetFloat(Key+key+"_lastPlayCount",0);
				}
				PlayerPrefs.SetInt(Key+key+"_isCompleted",taskInfo.isCompleted==false?0:1);

				taskInfo.ResetForSingleAttemptTask();
				key++;
			}
		}
	}
	
	public void LoadDatafromPrefs()
	{
		Debug.Log("LOAD DATA CHALLENGES ::::");
		string Key = "Challenges_";
		int key = 0;
		// A value of -1 means nothing is saved yet, so the first objective loads at index 0.
		currLevelCnt = PlayerPrefs.GetInt(Key+"currLevelCnt",-1);
		Debug.Log("CURRENT LVL COUNT :::::::::"+currLevelCnt);
		if(currLevelCnt == -1)
		{
			NextLevelObjectiveLoader();
		}
		else
		{	
			CurrentLevelObjectiveLoader();
			// Saved entries are matched to tasks by position, so the level's tasks must keep the
			// order and count used when saving.
			foreach(TaskInfo taskInfo in currLevelObjective._Objective)
			{
				Debug.Log(Key+key+"_tasktype");
				taskInfo.type = (TaskType) System.Enum.Parse(typeof(TaskType),PlayerPrefs.GetString(Key+key+"_tasktype"));
				taskInfo.targetCount = PlayerPrefs.GetFloat(Key+key+"_targetCount");
				taskInfo.lastPlayCount = PlayerPrefs.GetFloat(Key+key+"_lastPlayCount");
				taskInfo.isCompleted = PlayerPrefs.GetInt(Key+key+"_isCompleted")==0?false:true;
				key++;
			}

		}
	}

	public void LoadlocalizedText()
	{
		foreach(LevelObjective levelObjective in _LevelObjectiveList)
		{
			foreach(TaskInfo taskInfo in levelObjective._Objective)
			{
				taskInfo.strChallenge = Localization.Localize(taskInfo.Localization_key);
			}
		}
	}
}
