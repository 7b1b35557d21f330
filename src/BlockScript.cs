using UnityEngine;

public enum ItemType { Empty, Train, SlantTrain, Barigade, Coin }

/// <summary>
/// Places trains, slant trains and barricades for one block from three per-lane item lists. Item
/// index i becomes a row along z.
/// </summary>
public class BlockScript : MonoBehaviour
{
	public static BlockScript instance;
	//Leftlane, center lane and right lane items
	public ItemType[]	leftLaneItem;
	public ItemType[]	centerLaneItem;
	public ItemType[]	rightLaneItem;
	//Train variables
	internal float		initialTrainGap = 150f;	//	Initial Gap from the block before spawning the First train
	internal float		trainLength = 25f;//		Length between one train to another
	string currentTrainType = string.Empty;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Swapping must come before populating, because populating reads the lane arrays.
		SwapLanes ();
		PopulateBlocks ();
	}

	void SwapLanes ()
	{
		float r = Random.value;

		//Swap Items 50% of the time
		if (r < 0.5f) {
			// Only the array references swap, so the side lanes trade contents and the center lane
			// stays.
			ItemType[] temp = leftLaneItem;
			leftLaneItem = rightLaneItem;
			rightLaneItem = temp;
		}
	}

	//Populate all columns with their respective items
	internal void PopulateBlocks ()
	{
		PopulateAColumn (leftLaneItem, 0);
		PopulateAColumn (centerLaneItem, 1);
		PopulateAColumn (rightLaneItem, 2);
	}

	//Populate a single column eg: Left lane
	void PopulateAColumn (ItemType[] data, int lanePos)
	{
		// Reset per column so a train run never carries its colour into the next lane.
		currentTrainType = string.Empty;
		for (int i = 0; i < data.Length; i++) {
			//Last train is done reset the type
			if (data [i] != ItemType.Train) {
				currentTrainType = string.Empty;
			}
			//If it is an empty space continue
			if (data [i] == ItemType.Empty) {
				continue;
			}
			//Find out which type of item is it and instantiate that accordingly
			if (data [i] == ItemType.Train) {
				CreateTrain (i, lanePos);
			}
			if (data [i] == ItemType.SlantTrain) {
				CreateSlantTrain (i, lanePos);
			}
			if (data [i] == ItemType.Barigade) {
				CreateBarigade (i, lanePos);
			}
		}
	}

	//Create a single train
	void CreateTrain (int i, int lanePos)
	{
		float x = GameManager.instance.lanePositions [lanePos];
		float y = 0;
		// Row i sits at 150 + 25·i from the block origin; for example, i = 2 gives z = 200.
		float z = initialTrainGap + i * trainLength;
		Vector3 pos = new Vector3 (x, y, z) + transform.position;
		GameObject tempTrain;
		//If this is the start of the train sequence randomly select one train type
		if (currentTrainType == string.Empty) {
			//This means it is the first train. So we will randomly select the type of train we want here
			int j = Random.Range (0, 2);
			// Random.Range with ints excludes the upper bound, so j is 0 or 1 with an even split.
			if (j == 0) {
				tempTrain = ObjectPoolingManager.instance.redTrainPool.GetObject ();
				currentTrainType = "Red";
			} else {
				tempTrain = ObjectPoolingManager.instance.greenTrainPool.GetObject ();
				currentTrainType = "Green";
			}
		} else if (currentTrainType == "Red") {
			// Consecutive Train cells reuse the colour chosen at the start of the run.
			tempTrain = ObjectPoolingManager.instance.redTrainPool.GetObject ();
		} else if (currentTrainType == "Green") {
			tempTrain = ObjectPoolingManager.instance.greenTrainPool.GetObject ();
		} else {
			// Any other stored value falls back to green.
			tempTrain = ObjectPoolingManager.instance.greenTrainPool.GetObject ();
		}
		// Positioned before SetActive so anything reacting to enabling sees the new spot.
		tempTrain.transform.position = pos;
		tempTrain.SetActive (true);
	}

	//Create a single slant train
	void CreateSlantTrain (int i, int lanePos)
	{
		float x = GameManager.instance.lanePositions [lanePos];
		float y = 0;
		float z = initialTrainGap + i * trainLength;
		Vector3 pos = new Vector3 (x, y, z) + transform.position;
		GameObject tempTrain = ObjectPoolingManager.instance.slantTrainPool.GetObject ();
		tempTrain.transform.position = pos;
		tempTrain.SetActive (true);
	}

	//Create a single barigade
	void CreateBarigade (int i, int lanePos)
	{
		// lanePos 0, 1 and 2 index GameManager.lanePositions, which needs at least three entries.
		float x = GameManager.instance.lanePositions [lanePos];
		float y = 0;
		float z = initialTrainGap + i * trainLength;
		Vector3 pos = new Vector3 (x, y, z) + transform.position;
		GameObject tempBarigade;
		// Small and large barricades are equally likely.
		if (Random.value < 0.5f) {
			tempBarigade = ObjectPoolingManager.instance.smallBarigadePool.GetObject ();
		} else {
			tempBarigade = ObjectPoolingManager.instance.largeBarigadePool.GetObject ();
		}
		tempBarigade.transform.position = pos;
		tempBarigade.SetActive (true);

	}
}
