using UnityEngine;

/// <summary>
/// Sits on the kept manager object beside GameManagerNew; reports the saved high score to the
/// leaderboard and shows it.
/// </summary>
public class GoogleGameCenter : MonoBehaviour {

	static GoogleGameCenter instance;
	public string leaderboardId;

	public static GoogleGameCenter Instance
	{
		get
		{
			if(instance == null) {
				instance = FindObjectOfType<GoogleGameCenter>();
			}
			return instance;
		}
	}

	public void OnGPSSubmitScoreClicked () {
		Social.ReportScore (GameManagerNew.Instance.gameStats.HighScore, leaderboardId, success => print ("Score reported: " + success));
	}

	public void OnGPSShowScoreClicked () {
		Social.ShowLeaderboardUI ();
	}
}
