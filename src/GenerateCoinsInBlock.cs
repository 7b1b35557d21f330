/*
 * Places coin rows over a block once, at Start. For each slot in the block's three lane arrays
 * that holds Coin or Barigade, a coin flip decides whether three pooled coins are placed in that
 * lane.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour {

	BlockScript myBlockScript;
	ItemType[] leftLaneItem;
	ItemType[] centerLaneItem;
	ItemType[] rightLaneItem;

	int noOfCoinInOneRow = 3;

	void Start () {
		myBlockScript = this.GetComponent<BlockScript> ();
		leftLaneItem = myBlockScript.leftLaneItem;
		centerLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;
		GenerateCoins ();
	}

	void GenerateCoins () {
		// The left array sets the loop bound, so the centre and right arrays must be at least as
		// long.
		for (int i = 0; i < myBlockScript.leftLaneItem.Length; i++) {

			if (leftLaneItem [i] == ItemType.Coin || leftLaneItem [i] == ItemType.Barigade) {
				GenerateCoins (0, i);
			} 
			if (centerLaneItem [i] == ItemType.Coin || centerLaneItem [i] == ItemType.Barigade) {
				GenerateCoins (1, i);
			} 
			if (rightLaneItem [i] == ItemType.Coin || rightLaneItem [i] == ItemType.Barigade) {
				GenerateCoins (2, i);
			}
		}
	}
	public void GenerateCoins(int laneIndex, int positionIndex){
		// On average, half of the eligible slots get no coins.
		if (Random.value <0.5f) {
		return;
		}

		float posX = GameManager .instance.lanePositions [laneIndex];
		float posY = 0;
		float posZ = 0;

		for (int i=0;i<noOfCoinInOneRow;i++){
			// Row start: slot 2 with trainLength 25 and initialTrainGap 150 is block z + 203, then
			// each coin is gapBetweenCoins further.
			posZ = transform.position.z+positionIndex*myBlockScript.trainLength+myBlockScript.initialTrainGap+3f;
			posZ += i*GameManager.instance.gapBetweenCoins;
			GameObject coin =
			ObjectPoolingManager.instance.coinPool.GetObject();
			coin.transform.position = new Vector3(posX,posY,posZ);
			coin.SetActive (true);
		}

	}

}
