using UnityEngine;

/// <summary>
/// Lives in the main menu and is kept across scene loads, so its counters count every game over
/// across restarts; a later copy destroys itself.
/// </summary>
public class GameManagerNew : MonoBehaviour {

	static GameManagerNew instance;
	public GameStats gameStats;
	public GoogleAnalyticsV4 googleAnalytics;
	public int adsCounter;
	public int rateUsCounter;

	GameManagerNew() { }

	public static GameManagerNew Instance
	{
		get
		{
			if(instance == null) {
				instance = FindObjectOfType<GameManagerNew>();
			}
			return instance;
		}
	}

	void Awake () {
		if (Instance != this) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}
}
