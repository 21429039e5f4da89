// Stand-in for Prime31's Facebook graph client (outside plug-in, not in the repository): answers graph calls from what this machine keeps (the local user and its score; no friends) and keeps the posts and scores it is sent.
using System;
using System.Collections;
using System.Collections.Generic;

public class Facebook
{
	public static Facebook instance = new Facebook();

	// Paths answered: "me", "me/friends".
	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		// Unlike the plug-in, which queries Facebook's Graph API, this reads the local session
		// file. The friend list always comes back empty, and any other path gives an error string.
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		if (!state.sessionOpen)
			Answer(completionHandler, "no open session", null);
		else if (graphPath == "me")
			Answer(completionHandler, null, Me(state));
		else if (graphPath == "me/friends")
			Answer(completionHandler, null, Listing(new ArrayList()));
		else
			Answer(completionHandler, "graph path not available here: " + graphPath, null);
	}

	public void getFriends(Action<string, object> completionHandler)
	{
		graphRequest("me/friends", completionHandler);
	}

	// The user's score in this game: the last one submitted from this machine; other users have none.
	public void getScores(string userId, Action<string, object> completionHandler)
	{
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		if (!state.sessionOpen)
		{
			Answer(completionHandler, "no open session", null);
			return;
		}
		ArrayList scores = new ArrayList();
		if ((userId == "me" || userId == state.userId) && state.scores.Count > 0)
		{
			Hashtable user = new Hashtable();
			user["id"] = state.userId;
			user["name"] = state.userName;
			Hashtable entry = new Hashtable();
			entry["user"] = user;
			entry["score"] = state.scores[state.scores.Count - 1];
			scores.Add(entry);
		}
		Answer(completionHandler, null, Listing(scores));
	}

	public void postScore(int score, Action<bool> completionHandler)
	{
		// The score is kept in the local file instead of being posted to Facebook, and only with
		// an open session holding a publish permission; otherwise the handler gets false.
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		bool done = CanPublish(state);
		if (done)
		{
			state.scores.Add(score);
			FacebookLocalStore.Save();
		}
		if (completionHandler != null)
			Prime31.NextFrame.Run(delegate { completionHandler(done); });
	}

	public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
	{
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		if (!CanPublish(state))
		{
			Answer(completionHandler, state.sessionOpen ? "publish permission not granted" : "no open session", null);
			return;
		}
		FacebookLocalStore.Post post = new FacebookLocalStore.Post();
		post.id = state.userId + "_" + (state.posts.Count + 1);
		post.message = message;
		post.link = link;
		post.name = linkName;
		post.picture = linkToImage;
		post.caption = caption;
		state.posts.Add(post);
		FacebookLocalStore.Save();
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["id"] = post.id;
		Answer(completionHandler, null, result);
	}

	static bool CanPublish(FacebookLocalStore.Data state)
	{
		return state.sessionOpen && (state.permissions.Contains("publish_actions") || state.permissions.Contains("publish_stream"));
	}

	static Dictionary<string, object> Me(FacebookLocalStore.Data state)
	{
		Dictionary<string, object> me = new Dictionary<string, object>();
		me["id"] = state.userId;
		me["name"] = state.userName;
		return me;
	}

	static Hashtable Listing(ArrayList data)
	{
		Hashtable listing = new Hashtable();
		listing["data"] = data;
		return listing;
	}

	static void Answer(Action<string, object> completionHandler, string error, object result)
	{
		if (completionHandler != null)
			Prime31.NextFrame.Run(delegate { completionHandler(error, result); });
	}
}
