using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Friends leaderboard over Facebook scores: submits the player's score, fetches the scores of the
/// player and of each friend, and fills a UITable with one row per score, highest first.
/// </summary>
public class FetchFacebookData : MonoSingleton<FetchFacebookData>
{
	/// <summary>
	/// One entry per leaderboard type, indexed by eRalletecLeaderboardItemType; the panels show
	/// the entry's name as the leaderboard title.
	/// </summary>
	public ArrayList m_LeaderboardArrayList = new ArrayList();

	private string m_UserName = string.Empty;

	/// <summary>
	/// Scores fetched so far by name; a name keeps its best score.
	/// </summary>
	private Dictionary<string, int> m_FetchedScores = new Dictionary<string, int>();
	private int m_iPendingRequests = 0;

	private eRalletecLeaderboardItemType m_eType;
	private GameObject m_Table;
	private GameObject m_RowPrefab;
	private Action<int> m_DataLoadedCallback;

	protected override void OnAwake()
	{
		m_LeaderboardArrayList.Clear();
		for(int i = 0; i < (int)eRalletecLeaderboardItemType.leaderboardCount; i++)
		{
			m_LeaderboardArrayList.Add((eRalletecLeaderboardItemType)i);
		}
	}

	/// <summary>
	/// Forgets the scores fetched before, so the next load starts empty.
	/// </summary>
	public void RestFetchedScore()
	{
		m_FetchedScores.Clear();
	}

	/// <summary>
	/// Asks for the player's own score and for the friend list, then for each friend's score. When
	/// the last answer is in, the table gets the rows and dataLoadedCallback gets the type.
	/// </summary>
	public void LoadHighScore(eRalletecLeaderboardItemType type, GameObject table, GameObject rowPrefab, Action<int> dataLoadedCallback)
	{
		m_eType = type;
		m_Table = table;
		m_RowPrefab = rowPrefab;
		m_DataLoadedCallback = dataLoadedCallback;

		// Counted before asking, so an answer that comes back at once cannot end the load early.
		m_iPendingRequests = 2;
		string myName = (m_UserName != string.Empty) ? m_UserName : Localization.Localize("You_text");
		Facebook.instance.getScores("me", (string error, object result) => { ScoresLoaded(myName, error, result); });
		Facebook.instance.getFriends(FriendsLoaded);
	}

	private void FriendsLoaded(string error, object result)
	{
		Hashtable hashResult = result as Hashtable;
		ArrayList friends = (error == null && hashResult != null) ? hashResult["data"] as ArrayList : null;
		if(error != null)
		{
			Debug.LogError("FetchFacebookData friends: " + error);
		}

		if(friends != null)
		{
			m_iPendingRequests += friends.Count;
			foreach(object o in friends)
			{
				Hashtable friend = o as Hashtable;
				string friendName = friend["name"].ToString();
				Facebook.instance.getScores(friend["id"].ToString(), (string scoreError, object obj) => { ScoresLoaded(friendName, scoreError, obj); });
			}
		}
		RequestDone();
	}

	private void ScoresLoaded(string name, string error, object result)
	{
		Hashtable hashResult = result as Hashtable;
		ArrayList scores = (error == null && hashResult != null) ? hashResult["data"] as ArrayList : null;
		if(scores != null)
		{
			foreach(object o in scores)
			{
				Hashtable entry = o as Hashtable;
				int score = 0;
				if(entry != null && entry.ContainsKey("score") && int.TryParse(entry["score"].ToString(), out score))
				{
					// The entry's own user name wins over the name the request was made for.
					IDictionary user = entry["user"] as IDictionary;
					string userName = (user != null && user["name"] != null) ? user["name"].ToString() : name;
					if(!m_FetchedScores.ContainsKey(userName) || m_FetchedScores[userName] < score)
					{
						m_FetchedScores[userName] = score;
					}
				}
			}
		}
		RequestDone();
	}

	private void RequestDone()
	{
		m_iPendingRequests--;
		if(m_iPendingRequests == 0)
		{
			ShowScores();
		}
	}

	/// <summary>
	/// Replaces the table's children (the loading row) with the ranked scores.
	/// </summary>
	private void ShowScores()
	{
		if(m_Table == null)
		{
			return;
		}

		for(int i = m_Table.transform.childCount - 1; i >= 0; i--)
		{
			NGUITools.DestroyImmediate(m_Table.transform.GetChild(i).gameObject);
		}

		List<KeyValuePair<string, int>> ranking = new List<KeyValuePair<string, int>>(m_FetchedScores);
		ranking.Sort((a, b) => b.Value.CompareTo(a.Value));
		for(int i = 0; i < ranking.Count; i++)
		{
			GameObject row = NGUITools.AddChild(m_Table, m_RowPrefab);
			row.transform.FindChild("Name").GetComponent<UILabel>().text = ranking[i].Key;
			row.transform.FindChild("Ranking").GetComponent<UILabel>().text = (i + 1).ToString();
			row.transform.FindChild("Score").GetComponent<UILabel>().text = ranking[i].Value.ToString();
		}
		m_Table.GetComponent<UITable>().Reposition();

		if(m_DataLoadedCallback != null)
		{
			m_DataLoadedCallback((int)m_eType);
		}
	}

	/// <summary>
	/// Reads the signed-in player's name, shown on the player's own row.
	/// </summary>
	public void GetFBProfile()
	{
		Facebook.instance.graphRequest("me", ProfileLoaded);
	}

	private void ProfileLoaded(string error, object result)
	{
		IDictionary data = result as IDictionary;
		if(error != null || data == null)
		{
			Debug.LogError("FetchFacebookData profile: " + error);
			return;
		}
		m_UserName = data["name"].ToString();
	}

	/// <summary>
	/// Posts the player's score for the game; Facebook keeps one score per player.
	/// </summary>
	public void SubmitScore(eRalletecLeaderboardItemType type, int score)
	{
		Facebook.instance.postScore(score, (bool success) => { Debug.Log("FetchFacebookData " + type + " score " + score + " posted: " + success); });
	}
}
