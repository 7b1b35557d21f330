/*
 * Holds one path segment's spawn and destroy points and its coin layouts, and switches which coin
 * layout is visible. Each Enable method turns one layout on and hides the others, choosing by
 * array length.
 */
using UnityEngine;

public class Paths: MonoBehaviour
{
	public Transform DestroyPoint;
	public bool active=false;
	public bool spawned=false;
	public bool tPath = false;
	public ObstacleManager obstacles;
	public Transform nextSpawnPoint;
	public Transform nextSpawnPoint2;
	public Transform DestroyPoint2;

	public GameObject[] coinPath;


	public void DisableAll()
	{
		for (int num = 0; num < coinPath.Length; num++) {
			coinPath [num].SetActive (false);
		}
	}

	public void EnableSingle()
	{
		// With two or three layouts, the others are hidden first. Any other length only turns on
		// index 0 and leaves the rest as they were.
		if (coinPath.Length == 2) {
			coinPath[1].SetActive (false);
			coinPath [0].SetActive (true);
		} else if (coinPath.Length == 3) {
			coinPath [1].SetActive (false);
			coinPath [2].SetActive (false);
			coinPath [0].SetActive (true);
		} else
			coinPath [0].SetActive (true);
	}

	public void EnableDouble()
	{
		if (coinPath.Length == 2) {
			coinPath[0].SetActive (false);
			coinPath [1].SetActive (true);
		} else if (coinPath.Length == 3) {
			coinPath [0].SetActive (false);
			coinPath [2].SetActive (false);
			coinPath [1].SetActive (true);
		} else
			coinPath [0].SetActive (true);
	}

	public void EnableTriple()
	{
		// With only two layouts, this falls back to index 1, the same as EnableDouble.
		if (coinPath.Length == 2) {
			coinPath[0].SetActive (false);
			coinPath [1].SetActive (true);
		} else if (coinPath.Length == 3) {
			coinPath [0].SetActive (false);
			coinPath [1].SetActive (false);
			coinPath [2].SetActive (true);
		} else
			coinPath [0].SetActive (true);
	}
}
