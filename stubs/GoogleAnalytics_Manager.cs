// Stand-in for the analytics service (GoogleAnalytics_Manager): logs each event instead of sending it.
using UnityEngine;

public class GoogleAnalytics_Manager
{
	public static GoogleAnalytics_Manager Instance { get; } = new GoogleAnalytics_Manager();

	public void LogEvent_UseGold(int stage, string item, int gold)
	{
		Debug.Log("Analytics UseGold: stage " + stage + ", " + item + ", " + gold);
	}
}
