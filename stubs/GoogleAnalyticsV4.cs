// Stand-in for the Google Analytics V4 plug-in, which can't be had here: a screen view is only logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("Analytics: screen " + title);
	}
}
