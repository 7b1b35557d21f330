/*
 * Runs the main menu. On start it spawns a display character, applies the saved character texture,
 * and restores the sound and high-score display. Its handlers orbit the camera before loading
 * gameplay, toggle sound and the slide-out buttons, open the character selector, and forward ad,
 * purchase, store and leaderboard requests.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuScreen : MonoBehaviour
{
	private bool _soundOn = true;
	public Text[] lifeTimecoins;
	public TransitionMove[] btns;

	public Image _SoundImage;
	public Sprite _SoundOffSprite;
	public Sprite _SoundOnSprite;
	int count;
	bool isOn;

	public List<Texture> Colors;
	public Material CurrentPlayerActive;

	bool animCharacter;
	public GameObject animPlayer;
	public GameObject animCamera;

	public GameObject playBtn;
	public GameObject mainitmes;

	public GameStats gamestats;

	public Text highScoretext;

	public GameObject videoAdsPopUp;

	public GameObject characterSelectPanel;
	public GameObject mainCanvasPannel;

	public GameObject mainMenuGirl1;

	private GameObject player1;
	private GameObject player2;
	private GameObject player3;

	GameObject selectionPanel;



	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static reward event from calling
	/// this menu after it is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += RewardAfterVideo;
	}

	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardAfterVideo;
	}

	public void RewardedBtnClick()
	{

		// Requests the rewarded video first, then checks availability; if none is ready, a notice
		// shows for 0.3 seconds.
		ConsoliAds.Instance.ShowRewardedVideo (2);
		if (!ConsoliAds.Instance.IsRewardedVideoAvailable (2)) {
			videoAdsPopUp.SetActive (true);
			Invoke ("disableAdsPopUp", 0.3f);
		}
	}

	void disableAdsPopUp()
	{
		videoAdsPopUp.SetActive (false);
	}

	void RewardAfterVideo()
	{
		// Each completed rewarded video adds 200 coins to the stored total.
		GameManagerNew.Instance.gameStats.CoinsCount += 200; //Total coins Count
	}

	void Start()
	{

		//CHARACTER SELECTION
		player1 = Instantiate (mainMenuGirl1, mainMenuGirl1.transform.position, mainMenuGirl1.transform.rotation);
		animPlayer = player1;


		// PlayerSelect 0 to 2 picks the matching texture; any other value leaves the shared
		// material's texture as it was.
		switch (GameManagerNew.Instance.gameStats.PlayerSelect) {
			   case 0: 
				CurrentPlayerActive.mainTexture = Colors [0];
				break;
			 case 1:
				CurrentPlayerActive.mainTexture = Colors [1];
				break;
			case 2:
				CurrentPlayerActive.mainTexture = Colors [2];
				break;
			default:
				break;
		}


		SoundManager.Instance.otherLoop.Stop ();
		highScoretext.text = GameManagerNew.Instance.gameStats.HighScore.ToString ();
		SoundManager.Instance.Play_BGM (SoundManager.Instance.bgm);
		SoundManager.Instance.BGM.volume = 0.3f;

		// set sound option button sprite 
		if (GameManagerNew.Instance.gameStats.IsSoundOn == "False") {
			_soundOn = false;
			_SoundImage.sprite = _SoundOffSprite;
			SoundManager.Instance.oneshot.mute = true;
			SoundManager.Instance.otherLoop.mute = true;
			SoundManager.Instance.BGM.mute = true;
		}

		// Only a key that already exists is reset to 0; a missing key stays absent.
		if (PlayerPrefs.HasKey ("FirstTimeHighScore")) {
			PlayerPrefs.SetInt ("FirstTimeHighScore", 0);
		}


		GameManagerNew.Instance.googleAnalytics.LogScreen ("Main Menu");

	}

	void Update()
	{
		// While the intro runs, the camera orbits the spawned character at 60 degrees per second.
		if (animCharacter)
			animCamera.transform.RotateAround (animPlayer.transform.position, Vector3.up, 60f * Time.deltaTime);
	}

	public void PlayButtonClicked()
	{
		mainitmes.SetActive (false);
		animCharacter = true;
		SoundManager.Instance.Play_OneShot (SoundManager.Instance._buttonClickSound);
		// The ad fires 0.5 s in, during the 2.8 s orbit that comes before the gameplay scene
		// loads.
		Invoke ("GameStartAfterAnim", 2.8f);
		Invoke ("ShowAds", 0.5f);

	}

	void ShowAds()
	{
		// Interstitials show only when RemoveAds is exactly the string "False".
		if (GameManagerNew.Instance.gameStats.RemoveAds == "False") {
			ConsoliAds.Instance.ShowInterstitial (0);
		}
	}

	void GameStartAfterAnim ()
	{
		animCharacter = false;
		Application.LoadLevel ("Game Play");

	}

	public void MenuBtnCallBack()
	{
		// Alternates between playing every button transition forward and in reverse; isOn records
		// which way ran last.
		if (isOn == false) {
			for (int i = 0; i < btns.Length; i++) {
				btns [i].playForward ();
			}
			isOn = true;
		} else {
			for (int i = 0; i < btns.Length; i++) {
				btns [i].playReverse ();
			}
			isOn = false;
		}
	}

	public void Sound()
	{
		// Mutes or unmutes the one-shot, loop and music sources together, then saves the state as
		// the string Start reads back.
		if (_soundOn) {
			_soundOn = false;
			_SoundImage.sprite = _SoundOffSprite;
			SoundManager.Instance.oneshot.mute = true;
			SoundManager.Instance.otherLoop.mute = true;
			SoundManager.Instance.BGM.mute = true;
			GameManagerNew.Instance.gameStats.IsSoundOn = "False";

		} else {
			SoundManager.Instance.oneshot.mute = false;
			SoundManager.Instance.otherLoop.mute = false;
			SoundManager.Instance.BGM.mute = false;
			_SoundImage.sprite = _SoundOnSprite;
			_soundOn = true;
			GameManagerNew.Instance.gameStats.IsSoundOn = "True";
		}
	}

	public void CharacterSelectCallBack()
	{
		
		mainCanvasPannel.SetActive (false);
		selectionPanel = Instantiate (characterSelectPanel, characterSelectPanel.transform.position, characterSelectPanel.transform.rotation);


	}


	public void LikeBtnCallBack()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.bike.run");
	}

	public void MoreGamesBtnCallBack()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Games&hl=en");
	}

	public void RemoveAdsCallBack()
	{
		InAppPurchases.Instance.purchaseRemoveAds ();
	}

	public void CoinsPack1CallBack()
	{
		InAppPurchases.Instance.CoinsPack1 ();
	}

	public void LeaderBordCall()
	{
		GoogleGameCenter.Instance.OnGPSShowScoreClicked ();

	}

	public void CoinsPack2CallBack()
	{
		InAppPurchases.Instance.CoinsPack2 ();
	}

	public void CoinsPack3CallBack()
	{
		InAppPurchases.Instance.CoinsPack3 ();
	}


}
