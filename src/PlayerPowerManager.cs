/*
 * Runs the timed power-ups: jetpack, magnet, double coins and shield. Each Enable method sets a
 * flag, fills one bar in GameManager.fillBar (0 magnet, 1 shield, 2 double coins, 3 jetpack) and
 * schedules its Disable method after GameManager.powerDuration plus extra seconds read from
 * PlayerPrefs. While a flag is set, Update sends GameManager the share of that duration one frame
 * covers. PlayerScript reads the flags to change gravity, lift and swipe handling.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour {

	public static PlayerPowerManager instance;

	internal bool isMagnetEnabled, isJetpackEnabled, isDoubleCoinsEnabled, isSuperPowerOn, isJetPackJustTurnedOff;

	void Awake () {
		instance = this;
	}

	void Start () {
	}

	void resetRunAnim () {
		PlayerAnimationController.instance.PlayRunAnimation();
	}

	/// <summary>
	/// A pending run animation is cancelled so it cannot replace the flight pose.
	/// hasJumpedFromGround is set so that PlayerScript.Update resets gravity and animation when the
	/// player next touches ground.
	/// </summary>
	internal void EnableJetPack () {
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		// A hide left from the last flight would end this one's look.
		CancelInvoke("UniCornHide");
		PlayerScript.instance.hasJumpedFromGround = true;
		PlayerScript.instance.playerFBX.gameObject.SetActive(false);
		GameManager.instance.fillBar[3].fillAmount = 1;

		SoundManager.Instance.otherLoop.Stop();

		// PlayerScript uses this factor and isJetPackActive when it builds ground velocity: lift
		// 0.8 × boost and forward 1 × boost, both multiplied by speed.
		PlayerScript.instance.speedBoostDueToJetPack = GameManager.instance.speedBoostDueToJetPack;
		PlayerScript.instance.jetPackObject.SetActive(true);
		PlayerScript.instance.isJetPackActive = 1;
		isJetpackEnabled = true;
		// Cancelling first lets a second pickup restart the full timer instead of ending at the
		// first pickup's time.
		CancelInvoke("DisableJetPack");
		Invoke("DisableJetPack", GameManager.instance.powerDuration + PlayerPrefs.GetFloat("Flying"));
		StartCoroutine(UpperCoinsScript.instance.CreateJetpackCoins());
	}

	/// <summary>
	/// Clearing isPowerOnScreen lets PowerUpGenerator spawn another power. isJetPackJustTurnedOff
	/// blocks up and down swipes until PlayerScript clears it on landing.
	/// </summary>
	internal void DisableJetPack () {
		PlayerScript.instance.speedBoostDueToJetPack = 1;
		PowerUpGenerator.instance.isPowerOnScreen = false;
		isJetPackJustTurnedOff = true;
		isJetpackEnabled = false;
		PlayerScript.instance.isJetPackActive = 0;
		// The jetpack stays on show for 1.2 s after the effect ends, then UniCornHide swaps the
		// player model back in.
		Invoke("UniCornHide", 1.2f);
	}

	void UniCornHide () {
		PlayerScript.instance.playerFBX.gameObject.SetActive(true);
		SoundManager.Instance.otherLoop.Play();
		PlayerScript.instance.jetPackObject.SetActive(false);
	}

	internal void EnableMagnet () {
		GameManager.instance.fillBar[0].fillAmount = 1;
		isMagnetEnabled = true;
		GameManager.instance.magnetText.SetActive(true);
		Invoke("DisableMagnetText", 2f);
		
		CancelInvoke("DisableMagnet");
		// Example: powerDuration 10 and a stored MagnetTime of 5 give a 15 s magnet.
		Invoke("DisableMagnet", GameManager.instance.powerDuration + PlayerPrefs.GetFloat("MagnetTime"));
	}

	void DisableMagnetText () {
		GameManager.instance.magnetText.SetActive(false);
	}

	internal void EnableDoubleCoin () {
		GameManager.instance.fillBar[2].fillAmount = 1;
		isDoubleCoinsEnabled = true;
		GameManager.instance.text2x.SetActive(true);
		Invoke("Disable2xText", 2f);

		CancelInvoke("DisableDoubleCoin");
		Invoke("DisableDoubleCoin", GameManager.instance.powerDuration + PlayerPrefs.GetFloat("DoubleCoins"));
	}

	void Disable2xText () {
		GameManager.instance.text2x.SetActive(false);
	}

	/// <summary>
	/// Only clears the flag. Unlike the magnet and jetpack, this does not reset isPowerOnScreen.
	/// </summary>
	public void DisableDoubleCoin () {
		isDoubleCoinsEnabled = false;
	}

	internal void EnableSuperPower () {
		GameManager.instance.superPowerShield.SetActive(true);
		isSuperPowerOn = true;
		GameManager.instance.fillBar[1].fillAmount = 1;
		CancelInvoke("DisableSuperPower");
		SoundManager.Instance.otherLoop.Stop();
		Invoke("DisableSuperPower", GameManager.instance.powerDuration + PlayerPrefs.GetFloat("Shield"));
	}

	public void DisableSuperPower () {
		GameManager.instance.superPowerShield.SetActive(false);
		isSuperPowerOn = false;
	}

	public void DisableMagnet () {
		PowerUpGenerator.instance.isPowerOnScreen = false;
		isMagnetEnabled = false;
	}

	/// <summary>
	/// Time.deltaTime divided by the total duration is the fraction of the bar this frame uses up.
	/// At 60 fps and 15 s, that is about 0.0011 per frame, which adds up to 1 over the full
	/// duration.
	/// </summary>
	void MagnetShowPowerBar () {
		float currentLerpValue = Time.deltaTime / (GameManager.instance.powerDuration + PlayerPrefs.GetFloat("MagnetTime"));
		GameManager.instance.ShowMagnetPowerUpBar(currentLerpValue);
	}

	void SuperPowerShowPowerBar () {
		float currentLerpValue = Time.deltaTime / (GameManager.instance.powerDuration + PlayerPrefs.GetFloat("Shield"));
		GameManager.instance.ShowSuperPowerUpBar(currentLerpValue);
	}
	
	void DoubleCoinsShowPowerBar () {
		float currentLerpValue = Time.deltaTime / (GameManager.instance.powerDuration + PlayerPrefs.GetFloat("DoubleCoins"));
		GameManager.instance.ShowDoubleCoinsPowerUpBar(currentLerpValue);
	}
	void FlyingShowPowerBar () {
		float currentLerpValue = Time.deltaTime / (GameManager.instance.powerDuration + PlayerPrefs.GetFloat("Flying"));
		GameManager.instance.ShowFlyingPowerUpBar(currentLerpValue);
	}

	/// <summary>
	/// The checks are independent, so several bars can advance in the same frame.
	/// </summary>
	void Update () {
		if (isJetpackEnabled) {
			FlyingShowPowerBar();
		}
		if (isMagnetEnabled) {
			MagnetShowPowerBar();
		}
		if (isSuperPowerOn) {
			SuperPowerShowPowerBar();
		}
		if (isDoubleCoinsEnabled) {
			DoubleCoinsShowPowerBar();
		}
	}
}
