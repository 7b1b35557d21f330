/*
 * Lays a line of coins at jetpack height ahead of the player during a flight, spawning one coin
 * per short wait so the work is spread over several frames. Coins come from the shared pool in
 * ObjectPoolingManager rather than new objects.
 */
using UnityEngine;
using System.Collections;

public class UpperCoinsScript : MonoBehaviour {

	public static UpperCoinsScript instance;

	void Awake () {
		instance = this;
	}

	public IEnumerator CreateJetpackCoins () {
		int count = 0;
		float xPos = GameManager.instance.lanePositions[PlayerScript.instance.currentLane];
		// The first coin goes 100 units plus one gap ahead of the player, because zPos grows
		// before each coin is placed.
		float zPos = PlayerScript.instance.transform.position.z + 100; 
		while (count < GameManager.instance.numberOfUpperCoins) {
			count ++;
			// Every 10th coin changes lane. With 30 coins, the switches happen at coins 10, 20 and
			// 30.
			if ((count % 10) == 0) {
				xPos = getCoinXPos(xPos);
			}
			float yPos = GameManager.instance.jetPackHeight;
			zPos += GameManager.instance.gapBetweenCoins;
			Vector3 pos = new Vector3(xPos, yPos, zPos);

			GameObject temp = ObjectPoolingManager.instance.coinPool.GetObject();
			temp.transform.position = pos;
			temp.SetActive(true);

			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// An x below or above 0 moves back to lanePositions[1]. An x of exactly 0 moves at random to
	/// lane 0 or lane 2.
	/// </summary>
	float getCoinXPos (float pos) {
		if (pos < 0) {
			return GameManager.instance.lanePositions[1];
		} else if (pos > 0) {
			return GameManager.instance.lanePositions[1];
		} else {
			if (Random.Range(0, 2) == 0) {
				return GameManager.instance.lanePositions[0];
			} else {
				return GameManager.instance.lanePositions[2];
			}
		}
	}
}
