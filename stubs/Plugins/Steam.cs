// Stand-in for the Steamworks achievements and stats object: no network; it keeps and logs what is asked.
using System.Collections.Generic;
using UnityEngine;

public class SteamStatsAndAchievements : MonoBehaviour
{
	public List<string> unlocked = new List<string>();
	public int searches;
	public int clips;

	public void RequestUnlockAchievement(string id)
	{
		if (!unlocked.Contains(id)) unlocked.Add(id);
		Debug.Log("Steam: achievement " + id);
	}

	public void SetSearchesStat(int value)
	{
		searches = value;
		Debug.Log("Steam: searches " + value);
	}

	public void SetClipsStat(int value)
	{
		clips = value;
		Debug.Log("Steam: clips " + value);
	}
}
