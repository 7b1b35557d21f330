/*
 * Keeps the in-run HUD current. Each frame it derives the score from the player's distance,
 * switches speed and camera draw distance by score stage, and shows a notice on passing the high
 * score. It also doubles the stored coin total after a rewarded video, and forwards the delayed
 * game-over call to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayGUI : MonoBehaviour {
	public static GamePlayGUI instance;
	internal int score;
	internal int coinsCollected;

	public GameObject gameOverScreenPrefab;
	public GameObject hud;
	public Text scoreText;
	public Text coinText;
	public GameObject tapToStart;
	public GameObject videoAdsPopUp;
	public bool oneTimeShowHighScoreText;

	private void Awake() {
		instance = this;
	}

	void Start () {
		if (GameManager.instance.saveMeCheck == false) 
		{
			scoreText.text = "0";
			coinText.text = "0";
		}
	}
	void OnEnable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += RewardAfterVideoFor2XCoins;
	}
	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardAfterVideoFor2XCoins;
	}

	public void RewardedBtnClick2xCoin()
	{
		GameManager.instance.checkSaveMe = false;
		Timer.instance.rewardforCoinCheck = false;
		ConsoliAds.Instance.ShowRewardedVideo(2);
		if (!ConsoliAds.Instance.IsRewardedVideoAvailable(2))
		{
			videoAdsPopUp.SetActive(true);
			Invoke("disableAdsPopUp", 0.3f);
		}
	}
	void disableAdsPopUp() {
		videoAdsPopUp.SetActive (false);
	}
	/// <summary>
	/// Shares the video event with GameManager's revive handler; checkSaveMe being false marks this
	/// video as the coin reward. Hiding the button allows one doubling per game over, and
	/// GameOverCallBack shows the button again.
	/// </summary>
	void RewardAfterVideoFor2XCoins()
	{
		if (GameManager.instance.checkSaveMe==false && Timer.instance.rewardforCoinCheck==false) {
			GameManager.instance.Coin2XBtn.SetActive(false);
			GameManagerNew.Instance.gameStats.CoinsCount *= 2;
			GameManager.instance.coinsNumber[0].text = GameManagerNew.Instance.gameStats.CoinsCount.ToString();
			GameManager.instance.coinsNumber[1].text = GameManagerNew.Instance.gameStats.CoinsCount.ToString();
		}
	}
	internal void OnCoinCollected() {
		if (PlayerPowerManager.instance.isDoubleCoinsEnabled) {
			coinsCollected += 2;
		} else {
			coinsCollected += 1;
		}
		coinText.text = coinsCollected.ToString();
		GameManager.instance.gameStats.CoinsCount++;
	}
	
	void Update () {
		// Example: a player z of 502.7 gives (int)500.7 = 500. Positions before z 2 are clamped to
		// 0.
		score = (int)(PlayerScript.instance.transform.position.z - 2 );
		score = Mathf.Max(0, score);
		scoreText.text = score.ToString();

		// FirstTimeHighScore is set by GameOverCallBack, so the notice needs one earlier game
		// over. highScoreShow ends it after 1.5 seconds and sets the flag that stops this check.
		if (score > GameManager.instance.gameStats.HighScore && oneTimeShowHighScoreText==false) {
			if (PlayerPrefs.GetInt ("FirstTimeHighScore") == 1) {
				GameManager.instance.highScoreText.SetActive(true);
			}
			Invoke ("highScoreShow", 1.5f);
		}

		// Stages are checked in rising order, so the last one passed wins. A score of 12000 sets
		// speed 60 and far clip 170.
		if (score > 3000) {
			PlayerScript.instance.speed = 40f;
			GameManager.instance.mainCamera.GetComponent<Camera>().farClipPlane = 210;
		}

		if (score > 6000) {
			PlayerScript.instance.speed = 50f;
			GameManager.instance.mainCamera.GetComponent<Camera>().farClipPlane = 200;
		}

		if (score > 10000) {
			PlayerScript.instance.speed = 60;
			GameManager.instance.mainCamera.GetComponent<Camera>().farClipPlane = 170;
		}

		if (score > 18000) {
			PlayerScript.instance.speed = 75;
			GameManager.instance.mainCamera.GetComponent<Camera>().farClipPlane = 120;
		}

	}
	public void highScoreShow(){
		GameManager.instance.highScoreText.SetActive (false);
		oneTimeShowHighScoreText = true;
	}
	internal void OnGameStart() {
		
	}

	internal void MainMenuButtonClicked() {
		Application.LoadLevel("Main Menu");
	}

	internal void RestartButtonClicked() {
		Application.LoadLevel(Application.loadedLevel);
	}

	internal void ShowGameOverPopup() {
		GameManager.instance.GameOverCallBack();
	}

}
