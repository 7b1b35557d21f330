/*
 * Spawns level blocks at positions given by callers and parents each one under a single container
 * created in Awake. If testBlocks is non-empty it cycles through them in order. Otherwise it
 * places firstBlock once, then random picks from blockPrefabs.
 */
using UnityEngine;

public class BlockManager : MonoBehaviour
{
	public static BlockManager instance;
	public GameObject firstBlock;
	public GameObject[] blockPrefabs;
	public GameObject[] testBlocks;
	GameObject blockContainer;
	bool isFirstBlock = true;
	int count;
	GameObject tempBlock;

	void Awake ()
	{
		instance = this;
		blockContainer = new GameObject ("All Blocks");
	}

	internal void GenerateBlock (Vector3 pos)
	{
		if (testBlocks.Length != 0) {
			tempBlock = Instantiate (testBlocks [count], pos, Quaternion.identity);
			tempBlock.transform.parent = blockContainer.transform;
			count ++;
			// Wraps the index: with three test blocks, count runs 0, 1, 2, 0.
			count %= testBlocks.Length;
			return;
		} else {
			if (isFirstBlock) {
				tempBlock = Instantiate (firstBlock, pos, Quaternion.identity);
				tempBlock.transform.parent = blockContainer.transform;
				isFirstBlock = false;
				return;
			}
		}
		int i = Random.Range (0, blockPrefabs.Length);
		tempBlock = Instantiate (blockPrefabs [i], pos, Quaternion.identity);
		tempBlock.transform.parent = blockContainer.transform;
	}
}
