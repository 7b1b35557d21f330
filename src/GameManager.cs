/*
 * Runs one gameplay scene: it holds tuning values and UI references, starts the run in Start,
 * spawns a power-up every 15 seconds and moves Game.gameState between Start, Playing and GameOver.
 * A crash goes through GameIsOver, which saves the best score and, a second later via GamePlayGUI,
 * reaches GameOverCallBack. That shows the revive panel and starts a five-second countdown, which
 * opens the game-over or high-score panel unless a revive comes first. A revive is paid with coins
 * (SaveCallBack, saveMeFunc, PlayerSaveFunc) or earned by a rewarded video
 * (RewardAfterVideoForSave). Both paths set saveMeCheck, stop the countdown and switch player
 * collisions off for a moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public int powerDuration = 7; 
	public float jumpHeight = 40.0f;
	public float gravity = 120;
	public float jetPackHeight = 30f;
	public float playerStartSpeed = 50f;
	public float speedBoostDueToJetPack = 2f;
	public Vector4 platformCurveAmount;
	public float playerLeftRightSpeed = 30;
	public float gapBetweenCoins = 6f;
	public float[] lanePositions;
	public int numberOfUpperCoins;
	public GameObject pausePanel;
	public GameObject gameOverPanel;
	public GameStats gameStats;
	public Text[] coinsNumber;
	public Text score;
	public Text highScoretext;
	public int highScore;
	public GameObject doubleCoinsImage;
	public GameObject superPowerShield;
	public GameObject highScoreText;
	/// <summary>
	/// Indexed as the Show...Bar methods use them: 0 magnet, 1 super power, 2 double coins, 3
	/// flying. powerUp holds the matching icons and barPos the slots they sit in.
	/// </summary>
	public Image[] fillBar;
	public GameObject[] powerUp;
	public Transform[] barPos;
	public Material[] mat2;
	public GameObject mainCamera;
	public Vector3 pos;
	/// <summary>
	/// True from the moment a revive is granted until the next GameOverCallBack. The countdown,
	/// SaveCallBack and saveMeFunc read it to avoid a second revive or a late game-over panel.
	/// </summary>
	public bool saveMeCheck;
	IEnumerator waitTimer; // the revive countdown of the current game over
	public int firstTimeSaveCoins;
	public int SecondTimeSaveCoins;
	public int ThirdTimeSaveCoins;
	public int fourTimeSaveCoins;
	public int fiveTimeSaveCoins;
	/// <summary>
	/// Coin revives bought so far. It picks the price tier, and PlayerSaveFunc raises it but stops
	/// at 5.
	/// </summary>
	public int saveMeCount;
	public Text saveCoinText;
	public GameObject notEnoughCoin;
	public GameObject player;
	public GameObject playerSaveParticle;
	public Text timerText;
	public GameObject saveMePanel;
	public GameObject text2x;
	public GameObject magnetText;
	public GameObject videoAdsPopUp;
	/// <summary>
	/// Tells the shared rewarded-video event which reward to grant: true for a revive, false for
	/// doubling coins in GamePlayGUI.
	/// </summary>
	public bool checkSaveMe;
	public GameObject rateUsPop;
	public GameObject Coin2XBtn;
	public GameObject player3;
	public Text bestScoreShow;
	public GameObject highestScorePannel;
	public GameObject[] bestScoreCharacters;

	/// <summary>
	/// Private, so other classes cannot create the component with new; Unity builds it when the
	/// scene loads.
	/// </summary>
	GameManager() { }
	/// <summary>
	/// Falls back to a scene search when read before Awake has set instance.
	/// </summary>
	public static GameManager Instance
	{
		get
		{ 
			if(instance == null) {
				instance = FindObjectOfType<GameManager>();
			}
			return instance;
		}
	}


	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Subscribed only while enabled and removed in OnDisable, so the static event keeps no handler
	/// on a manager destroyed by a scene reload.
	/// </summary>
	void OnEnable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += RewardAfterVideoForSave;
	}
	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardAfterVideoForSave;
	}

	/// <summary>
	/// Marks the pending video as a revive before showing it. If no video is ready, a notice shows
	/// for half a second instead.
	/// </summary>
	public void RewardedBtnClick()
	{
		checkSaveMe = true;
		Timer.instance.rewardforCoinCheck = false;
		ConsoliAds.Instance.ShowRewardedVideo(2);
		if (!ConsoliAds.Instance.IsRewardedVideoAvailable(2))
		{
			videoAdsPopUp.SetActive(true);
			Invoke("disableAdsPopUp", 0.5f);
		}
	}
	void disableAdsPopUp() {
		videoAdsPopUp.SetActive (false);
	}
	/// <summary>
	/// Runs for every completed rewarded video, so it acts only after RewardedBtnClick set
	/// checkSaveMe. It revives at once, unlike the 0.3-second step of the coin path, and leaves
	/// saveMeCount unchanged, so a video revive does not move the coin price to the next tier.
	/// Collisions come back after one second.
	/// </summary>
	void RewardAfterVideoForSave()
	{
		if (checkSaveMe==true) {
			// Replays the run clip whose index PlayerAnimationController stored in gameStats, so
			// the bike resumes the same animation.
			PlayerScript.instance.playerFBX.GetComponent<Animation> ().Play ("Run" + GameManagerNew.Instance.gameStats.BikeRunAnimation);
			player.GetComponent<CharacterController> ().detectCollisions = false;
			playerSaveParticle.SetActive (true);
			saveMePanel.SetActive (false);
			gameOverPanel.SetActive (false);
			// Stops this game over's countdown, so it opens no panel after the revive.
			StopCoroutine (waitTimer);

			SoundFxManager.instance.gameMusic.Play();
			Game.gameState = Game.GameState.Start;
			saveMeCheck = true;
			Timer.time.StartTimer ();
			Invoke ("PlayerCollider", 1f);
		}
	}

	/// <summary>
	/// Starts the run state, bike loop, timer and music. It mutes three effect sources when the
	/// stored sound setting is the string False. The first power-up spawns after 3 seconds, then
	/// one every 15.
	/// </summary>
	void Start()
	{

		
		Game.gameState = Game.GameState.Start;
		SoundManager.Instance.BGM.volume=0.5f;
		SoundManager.Instance.Play_OtherLoop(SoundManager.Instance.bikeRun);
		Timer.time.StartTimer();
		SoundManager.Instance.Play_BGM(SoundManager.Instance.bgm);

		if (GameManagerNew.Instance.gameStats.IsSoundOn == "False") {
			SoundFxManager.instance.coinCollectSound.mute = true;
			SoundFxManager.instance.jumpSound.mute = true;
			SoundFxManager.instance.buttonTapSound.mute = true;
		} else {
			SoundFxManager.instance.coinCollectSound.mute = false;
			SoundFxManager.instance.jumpSound.mute = false;
			SoundFxManager.instance.buttonTapSound.mute = false;
		}
		InvokeRepeating ("PowerUpCreate", 3, 15);
	}
		
	/// <summary>
	/// Closes gaps in the power-up bar each frame. Double coins takes slot 3 when flying is off
	/// while super power and double coins are on. Flying takes slot 2 when double coins is off
	/// while flying and magnet are on. Otherwise each icon keeps its own slot.
	/// </summary>
	void Update(){
		if (powerUp [3].activeSelf == false && powerUp [1].activeSelf == true && powerUp [2].activeSelf == true) {
			powerUp [2].gameObject.transform.localPosition = barPos [3].localPosition;
		} else {
			powerUp [2].gameObject.transform.localPosition = barPos [2].localPosition;
		}

		if (powerUp [2].activeSelf == false && powerUp [3].activeSelf == true && powerUp [0].activeSelf == true) {
			powerUp [3].gameObject.transform.localPosition = barPos [2].localPosition;
		} else {
			powerUp [3].gameObject.transform.localPosition = barPos [3].localPosition;
		}
	}

	/// <summary>
	/// Spawns a random power-up prefab 200 units ahead of the camera at height -1.2. The integer
	/// Random.Range(0,3) yields 0 to 2, so only the first three lane positions are used.
	/// </summary>
	public void PowerUpCreate(){
		print ("PowerUpCount");
		pos= new Vector3(instance.lanePositions[UnityEngine.Random.Range(0,3)], -1.2f, Camera.main.transform.position.z + 200);
		Instantiate (PowerUpGenerator.instance.powerUps [UnityEngine.Random.Range(0, PowerUpGenerator.instance.powerUps.Length)], pos, Quaternion.identity);
	}
	/// <summary>
	/// Each call drains the bar by value and shows the icon while fill is above 0.01. At or below
	/// 0.01 it hides the icon, and it never refills the bar. Example: a fill of 1.0 drained by 0.1
	/// reaches about 0 after ten calls, and the icon hides on the eleventh.
	/// </summary>
	public void ShowMagnetPowerUpBar(float value){
		if (fillBar [0].fillAmount <= 0.01) {
			powerUp [0].gameObject.SetActive (false);
		}
		else {
			if (!powerUp [0].gameObject.activeSelf) {
				powerUp [0].gameObject.SetActive (true);
			}
			fillBar [0].fillAmount -= value;
		}
	}

	/// <summary>
	/// This method and the two below repeat the magnet bar's rule on indexes 1, 2 and 3.
	/// </summary>
	public void ShowSuperPowerUpBar(float value){
		if (fillBar [1].fillAmount <= 0.01) {
			powerUp [1].gameObject.SetActive (false);
		}
		else {
			if (!powerUp [1].gameObject.activeSelf) {
				powerUp [1].gameObject.SetActive (true);
			}
			fillBar [1].fillAmount -= value;
		}
	}

	public void ShowDoubleCoinsPowerUpBar(float value){
		if (fillBar [2].fillAmount <= 0.01) {
			powerUp [2].gameObject.SetActive (false);
		}
		else {
			if (!powerUp [2].gameObject.activeSelf) {
				powerUp [2].gameObject.SetActive (true);
			}
			fillBar [2].fillAmount -= value;
		}
	}

	public void ShowFlyingPowerUpBar(float value){
		if (fillBar [3].fillAmount <= 0.01) {
			powerUp [3].gameObject.SetActive (false);
		}
		else {
			if (!powerUp [3].gameObject.activeSelf) {
				powerUp [3].gameObject.SetActive (true);
			}
			fillBar [3].fillAmount -= value;
		}
	}

	/// <summary>
	/// The state check makes repeat calls do nothing, so the HUD and OnGameStart run once per
	/// start.
	/// </summary>
	internal void StartGame() {
		if (Game.gameState != Game.GameState.Playing) {
			Game.gameState = Game.GameState.Playing;
			GamePlayGUI.instance.hud.SetActive(true);
			GamePlayGUI.instance.OnGameStart();
		}
	}

	/// <summary>
	/// Guarded so that several obstacle hits in one crash end the game only once. The game-over
	/// step arrives through GamePlayGUI.ShowGameOverPopup one second later, counted in scaled time.
	/// </summary>
	internal void GameIsOver() {
		if(Game.gameState != Game.GameState.GameOver) {
			SoundFxManager.instance.gameMusic.Stop();
			Game.gameState = Game.GameState.GameOver;
			Game.bestScore = Mathf.Max(GamePlayGUI.instance.score, Game.bestScore);
			Game.SaveGameSettings();
			GamePlayGUI.instance.Invoke("ShowGameOverPopup", 1f);
		}
	}

	/// <summary>
	/// Charges the current tier's price and revives, or flashes the not-enough-coins notice for one
	/// second. The checks are separate ifs, not else-ifs. They still charge only once per call,
	/// because saveMeCount rises only in PlayerSaveFunc, 0.3 seconds later.
	/// </summary>
	public void SaveCallBack()
	{
		// A second tap before the revive completes buys nothing, so it is not charged.
		if (saveMeCheck) return;
		if (saveMeCount == 0) {
			if (GameManagerNew.Instance.gameStats.CoinsCount >= firstTimeSaveCoins) {
				GameManagerNew.Instance.gameStats.CoinsCount -= firstTimeSaveCoins;
				saveMeFunc ();
			} else {
				notEnoughCoin.SetActive (true);
				Invoke ("ShowPopUp", 1f);
			}
		}
		if (saveMeCount == 1) {
			if (GameManagerNew.Instance.gameStats.CoinsCount >= SecondTimeSaveCoins) {
				GameManagerNew.Instance.gameStats.CoinsCount -= SecondTimeSaveCoins;
				saveMeFunc ();
			} else {
				notEnoughCoin.SetActive (true);
				Invoke ("ShowPopUp", 1f);
			}
		}
		if (saveMeCount == 2) {
			if (GameManagerNew.Instance.gameStats.CoinsCount >= ThirdTimeSaveCoins) {
				GameManagerNew.Instance.gameStats.CoinsCount -= ThirdTimeSaveCoins;
				saveMeFunc ();
			} else {
				notEnoughCoin.SetActive (true);
				Invoke ("ShowPopUp", 1f);
			}
		}
		if (saveMeCount == 3) {
			if (GameManagerNew.Instance.gameStats.CoinsCount >= fourTimeSaveCoins) {
				GameManagerNew.Instance.gameStats.CoinsCount -= fourTimeSaveCoins;
				saveMeFunc ();
			} else {
				notEnoughCoin.SetActive (true);
				Invoke ("ShowPopUp", 1f);
			}
		}
		// From the fifth revive on, the shown price is charged, then it grows by 100.
		if (saveMeCount >= 4) {
			// saveMeCount stops at 5, so this tier serves every later revive. For example, a price
			// of 500 is charged and the next game over shows 600.
			if (GameManagerNew.Instance.gameStats.CoinsCount >= fiveTimeSaveCoins) {
				GameManagerNew.Instance.gameStats.CoinsCount -= fiveTimeSaveCoins;
				fiveTimeSaveCoins = fiveTimeSaveCoins + 100;
				saveMeFunc ();
			} else {
				notEnoughCoin.SetActive (true);
				Invoke ("ShowPopUp", 1f);
			}
		}

	}
	/// <summary>
	/// Starts a coin revive: it returns the state to Start and hides the game-over panel. It sets
	/// saveMeCheck at once, so a countdown ending within the next 0.3 seconds opens nothing.
	/// PlayerSaveFunc completes the revive.
	/// </summary>
	void saveMeFunc(){
		if (saveMeCheck == false) {
			PlayerScript.instance.playerFBX.GetComponent<Animation> ().Play ("Run" + GameManagerNew.Instance.gameStats.BikeRunAnimation);
			player.GetComponent<CharacterController> ().detectCollisions = false;
			Game.gameState = Game.GameState.Start;
			SoundManager.Instance.otherLoop.Play ();
			gameOverPanel.SetActive (false);
			Timer.time.StartTimer ();
			saveMeCheck = true;
			Invoke ("PlayerSaveFunc", 0.3f);
		}
	}

	/// <summary>
	/// Finishes a coin revive: it counts the revive toward the price tiers and stops the countdown
	/// started by GameOverCallBack. Collisions return one second later, 1.3 seconds after the
	/// purchase.
	/// </summary>
	void PlayerSaveFunc(){
		if (saveMeCount < 5) {
			saveMeCount++;
		}
		StopCoroutine (waitTimer);
		playerSaveParticle.SetActive (true);
		saveMePanel.SetActive (false);
		SoundFxManager.instance.gameMusic.Play();
		Invoke ("PlayerCollider", 1f);
		SoundManager.Instance.Play_BGM (SoundManager.Instance.bgm);
	}
	void ShowAllPlayingObjects(){
		player.SetActive (true);
		GamePlayGUI.instance.hud.SetActive (true);
	}
	void PlayerCollider(){
		player.GetComponent<CharacterController> ().detectCollisions = true;
	}
	void ShowPopUp() {
		notEnoughCoin.SetActive(false);
	}
	public void ResumeCallBack()
	{
		Time.timeScale = 1f;
		pausePanel.SetActive(false);
		SoundManager.Instance.otherLoop.UnPause ();
	}

	public void HomeCallBack()
	{
		// timeScale outlives a scene load, so it is reset here or the menu would open frozen.
		Time.timeScale = 1f;
		pausePanel.SetActive(false);
		Application.LoadLevel("Main Menu");
	}

	public void PauseCallBack(){
		// A timeScale of 0 also freezes Invoke delays and the countdown's WaitForSeconds until
		// ResumeCallBack or HomeCallBack sets it back to 1.
		Time.timeScale = 0f;
		// Paused, not stopped, so resume plays it again only if it was playing.
		SoundManager.Instance.otherLoop.Pause ();
		GameManagerNew.Instance.googleAnalytics.LogScreen ("Pause");
		pausePanel.SetActive (true);
	}

	/// <summary>
	/// Counts 5 to 1 on timerText, one second each in scaled time. At the end, if no revive has set
	/// saveMeCheck, it shows the high-score panel for 4.5 seconds with the music lowered, or else
	/// the game-over panel directly.
	/// </summary>
	IEnumerator WaitTimer(){
		timerText.text = 5.ToString ();
		yield return new WaitForSeconds (1f);
		timerText.text = 4.ToString ();
		yield return new WaitForSeconds (1f);
		timerText.text = 3.ToString ();
		yield return new WaitForSeconds (1f);
		timerText.text = 2.ToString ();
		yield return new WaitForSeconds (1f);
		timerText.text = 1.ToString ();
		yield return new WaitForSeconds (1f);
		if (saveMeCheck == false) {
			timerText.gameObject.SetActive (false);
			// GameOverCallBack has already raised HighScore to a new record, so a record run
			// arrives here as equal. A tie with the old best also qualifies.
			if (GamePlayGUI.instance.score >= instance.gameStats.HighScore) {
				bestScoreShow.text = "" + instance.gameStats.HighScore;
				highestScorePannel.SetActive (true);
				SoundManager.Instance.BGM.volume = 0.2f;
				SoundManager.Instance.Play_OneShot(SoundManager.Instance._highScoreSound);
				Invoke ("gameOverPannelFunc", 4.5f);
			} else {
				highestScorePannel.SetActive (false);
				gameOverPanel.SetActive (true);
			} 
			saveMePanel.SetActive (false);
		
		}
	}
	void gameOverPannelFunc(){
		gameOverPanel.SetActive (true);
		highestScorePannel.SetActive (false);
		SoundManager.Instance.BGM.volume = 0.5f;
	}

	/// <summary>
	/// Called one second after GameIsOver. It starts the countdown and keeps its handle in
	/// waitTimer so revives can stop it. It clears saveMeCheck so one more revive can be bought,
	/// and shows the current tier's price.
	/// </summary>
	public void GameOverCallBack(){
		SoundManager.Instance.otherLoop.Stop ();
		Coin2XBtn.SetActive (true);
		// Once set, GamePlayGUI shows the new-high-score notice in later runs.
		PlayerPrefs.SetInt ("FirstTimeHighScore", 1);

		StartCoroutine (waitTimer = WaitTimer ());
		coinsNumber[0].text = GameManagerNew.Instance.gameStats.CoinsCount.ToString();
		coinsNumber[1].text = GameManagerNew.Instance.gameStats.CoinsCount.ToString();
		saveMeCheck = false;

		if (saveMeCount == 0) {
			saveCoinText.text = firstTimeSaveCoins.ToString ();
		}
		if (saveMeCount == 1) {
			saveCoinText.text = SecondTimeSaveCoins.ToString ();
		}
		if (saveMeCount == 2) {
			saveCoinText.text = ThirdTimeSaveCoins.ToString ();
		}
		if (saveMeCount == 3) {
			saveCoinText.text = fourTimeSaveCoins.ToString ();
		}
		if (saveMeCount >= 4) {
			saveCoinText.text = fiveTimeSaveCoins.ToString ();
		}

		saveMePanel.SetActive (true);
		GamePlayGUI.instance.hud.SetActive(false);
		GamePlayGUI.instance.oneTimeShowHighScoreText = false;
		score.text = GamePlayGUI.instance.score.ToString();
		// A record is stored here, before the countdown ends, so that WaitTimer picks the
		// high-score panel.
		if(GamePlayGUI.instance.score > instance.gameStats.HighScore){
			instance.gameStats.HighScore = GamePlayGUI.instance.score;
			GoogleGameCenter.Instance.OnGPSSubmitScoreClicked ();
		}
		highScoretext.text = instance.gameStats.HighScore.ToString();
		// Runs only when RemoveAds is the string False. Each counter is reset to 0 and then
		// incremented to 1, so from then on an interstitial comes every third game over and the
		// rate-us prompt every fifth. The prompt freezes time, which holds the countdown until a
		// rateUs callback resumes it.
		if (GameManagerNew.Instance.gameStats.RemoveAds == "False") {
			if (GameManagerNew.Instance.adsCounter >= 3) {
				ConsoliAds.Instance.ShowInterstitial (0);
				GameManagerNew.Instance.adsCounter = 0;
			}
			if (GameManagerNew.Instance.rateUsCounter >= 5) {
				Time.timeScale = 0f;
				rateUsPop.SetActive (true);
				saveMePanel.SetActive (false);
				GameManagerNew.Instance.rateUsCounter = 0;
			}
			GameManagerNew.Instance.adsCounter++;
			GameManagerNew.Instance.rateUsCounter++;
		}
		GameManagerNew.Instance.googleAnalytics.LogScreen ("Game Over");
	}
	/// <summary>
	/// Both rate-us answers restore timeScale so the frozen countdown continues, and both bring the
	/// revive panel back.
	/// </summary>
	public void rateUsYesCallBack(){
		Time.timeScale = 1f;
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.bike.run");
		rateUsPop.SetActive (false);
		saveMePanel.SetActive (true);
	}
	public void rateUsNoCallBack(){
		Time.timeScale = 1f;
		rateUsPop.SetActive (false);
		saveMePanel.SetActive (true);
	}
	public void ReStart()
	{
		Time.timeScale = 1f;
		GamePlayGUI.instance.hud.SetActive(true);
		if(GamePlayGUI.instance.score > instance.gameStats.HighScore){
			instance.gameStats.HighScore = GamePlayGUI.instance.score;
				GoogleGameCenter.Instance.OnGPSSubmitScoreClicked ();
		}
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Restores normal time 0.2 seconds later. The delay is counted in scaled time, so it lasts
	/// longer in real time while timeScale is below 1.
	/// </summary>
	public void waitForSuperPower(){
		Invoke ("AfterSuperPower", 0.2f);
	}
	void AfterSuperPower(){
		Time.timeScale = 1;
	}
		
}
