/*
 * Plays a random run clip, Run0 to Run6, during play and stores its index in gameStats so that
 * revives replay the same clip. isRolling is cleared even outside play.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {

	public static PlayerAnimationController instance;

	void Awake()
	{
		instance = this;
	}
	void Start () {
	}
	
	public void PlayRunAnimation()
	{
		PlayerScript.instance.isRolling = false;
		if(Game.gameState!=Game.GameState.Playing)
			return;
		
		if (PlayerPowerManager.instance.isMagnetEnabled == true) {
			int runRandom = Random.Range (0, 7);
			GameManagerNew.Instance.gameStats.BikeRunAnimation = runRandom;
			GetComponent<Animation>().Play("Run"+GameManagerNew.Instance.gameStats.BikeRunAnimation);
			transform.localRotation = Quaternion.identity;
		}

		// With super power on and magnet off, neither branch runs and the current clip continues.
		if (PlayerPowerManager.instance.isMagnetEnabled == false && PlayerPowerManager.instance.isSuperPowerOn == false) {
			int runRandom = Random.Range (0, 7);
			GameManagerNew.Instance.gameStats.BikeRunAnimation = runRandom;
			GetComponent<Animation>().Play("Run"+GameManagerNew.Instance.gameStats.BikeRunAnimation);
			transform.localRotation = Quaternion.identity;
		}

		}
	}
