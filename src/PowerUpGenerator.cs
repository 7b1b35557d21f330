/*
 * Spawns one random power-up prefab at a time in a random lane.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour {
	public static PowerUpGenerator instance;
	public GameObject[] powerUps;
	internal bool isPowerOnScreen;

	void Awake () {
		instance = this;
	}

	internal void GenerateRandomPower (Vector3 pos) {
		// Only one power can exist at a time. PlayerPowerManager.DisableMagnet and DisableJetPack
		// clear this flag again.
		if (isPowerOnScreen) {
			return;
		}
		isPowerOnScreen = true;
		// Integer Random.Range excludes its upper bound, so this picks lane 0, 1 or 2. The
		// caller's x is replaced.
		pos.x = GameManager.instance.lanePositions[Random.Range(0, 3)];
		Instantiate (powerUps [Random.Range (0, powerUps.Length)], pos, Quaternion.identity);
	}
}
