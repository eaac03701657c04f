// Stand-in for the OpenFeint online service (sign-in, leaderboards, achievements), which can't be had:
// the local player signs in, and scores and achievements are kept in memory.
using System.Collections.Generic;

public class OpenFeintWrapper
{
	public static OpenFeintWrapper instance = new OpenFeintWrapper();

	bool signed_in;
	int my_rank;
	/// <summary>The best score reported on each leaderboard.</summary>
	public Dictionary<string, int> scores = new Dictionary<string, int>();
	public List<string> achievements = new List<string>();

	public void login()
	{
		signed_in = true;
		System.Console.WriteLine("signed in as the local player");
	}

	public bool isAvailableAndAuthenticated()
	{
		return signed_in;
	}

	public void reportAchievement(string id)
	{
		if (!achievements.Contains(id)) achievements.Add(id);
	}

	public void reportScore(int score, string leaderboard)
	{
		int best;
		if (!scores.TryGetValue(leaderboard, out best) || score > best) scores[leaderboard] = score;
	}

	/// <summary>The player's place among the scores kept on that board, where the local player is the only entry.</summary>
	public void retrieveMyRank(string leaderboard)
	{
		if (scores.ContainsKey(leaderboard)) my_rank = 1;
	}

	public int getMyRank()
	{
		return my_rank;
	}

	public void showLeaderboards()
	{
		foreach (KeyValuePair<string, int> s in scores)
			System.Console.WriteLine("leaderboard " + s.Key + ": 1. you " + s.Value);
	}
}
