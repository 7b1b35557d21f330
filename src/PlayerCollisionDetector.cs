/*
 * Handles the player's trigger contacts by the other collider's tag. Obstacles end the run unless
 * an active power protects the player. Power-up pickups start their power and are destroyed, and
 * coins are counted and deactivated for reuse by the coin pool.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour {

	public ParticleEmitter coinPfx;
	static PlayerCollisionDetector instance;
	public Collider playerColliderTriger;

	PlayerCollisionDetector() { }

	/// <summary>
	/// Found by a scene search on first read; nothing in this class sets the field otherwise.
	/// </summary>
	public static PlayerCollisionDetector Instance
	{
		get
		{ 
			if(instance == null) {
				instance = FindObjectOfType<PlayerCollisionDetector>();
			}
			return instance;
		}
	}

	void OnGUI(){
	}
	void OnTriggerEnter(Collider other) {
		switch (other.tag) {
		case "Side Collider":
			// Without super power, touching a side wall undoes the lane change by restoring
			// previousLane.
			if (PlayerPowerManager.instance.isSuperPowerOn == false) {
				PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
			}
			break;

		// Protection differs by obstacle: small barricades yield only to the jetpack, large ones
		// also to rolling or super power, and trains to the jetpack or super power.
		case "SmallBarigade":
			if (PlayerPowerManager.instance.isJetpackEnabled == false) {
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.GetComponent<Animation> ().Play ("DeathOne");

			}
			break;
		case "LargeBarigade":
			if (PlayerPowerManager.instance.isJetpackEnabled == false && PlayerScript.instance.isRolling==false && PlayerPowerManager.instance.isSuperPowerOn == false) {
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.GetComponent<Animation> ().Play ("DeathOne");
			}
			break;
		case "Train":
			if (PlayerPowerManager.instance.isJetpackEnabled == false  && PlayerPowerManager.instance.isSuperPowerOn == false) {
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.GetComponent<Animation> ().Play ("DeathTwo");
			} 
			break;
		case "MagnetPower":
			PlayerPowerManager.instance.EnableMagnet ();
			GameManager.instance.playerSaveParticle.SetActive (true);
			SoundManager.Instance.Play_OneShot(SoundManager.Instance._Slide);
			Destroy (other.gameObject);
			break;
		case "JatPackPower":
			PlayerPowerManager.instance.EnableJetPack ();
			GameManager.instance.playerSaveParticle.SetActive (true);
			// Background music drops to 0.1 for one second while the pickup sounds play, then
			// BgSoundVolumeHigh restores 0.5.
			SoundManager.Instance.BGM.volume=0.1f;
			SoundManager.Instance.Play_OneShot(SoundManager.Instance._Slide);
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.unicornPowerUpSound);
			Invoke ("BgSoundVolumeHigh", 1f);
			Destroy (other.gameObject);
			break;
		case "DoubleCoin":
			PlayerPowerManager.instance.EnableDoubleCoin ();
			GameManager.instance.playerSaveParticle.SetActive (true);
			SoundManager.Instance.Play_OneShot(SoundManager.Instance._Slide);
			Destroy (other.gameObject);
			break;
		case "SuperPower":
			PlayerPowerManager.instance.EnableSuperPower ();
			SoundManager.Instance.Play_OneShot(SoundManager.Instance._objectPickUp);
			Destroy (other.gameObject);
			break;
		case "Coin":
			GamePlayGUI.instance.OnCoinCollected ();
			// Stopping before Play restarts the clip, so quick pickups each sound from the start.
			SoundFxManager.instance.coinCollectSound.Stop();
			SoundFxManager.instance.coinCollectSound.Play();
			coinPfx.emit = true;

			// Emission is switched off after 0.05 seconds, giving a short burst for each coin.
			Invoke ("StopCoinPfxEmition", 0.05f);
			// Deactivated rather than destroyed, so ObjectPooling.GetObject can hand the coin out
			// again.
			other.gameObject.SetActive (false);
			break;
		}
	}
	void BgSoundVolumeHigh(){
		SoundManager.Instance.BGM.volume=0.5f;
	}
	void StopCoinPfxEmition(){
		coinPfx.emit = false;
	}

}
