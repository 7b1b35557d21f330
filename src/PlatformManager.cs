/*
 * Lays the track. At Start it places minNoOfPlatform pieces, one every 0.3 seconds, each at the
 * previous piece's "Spwan Point" child and filled with blocks. RePosition later moves a used piece
 * to the current end and adds blocks and a power-up there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformManager : MonoBehaviour {
	public static PlatformManager instance;
	public Vector3 startPos;
	public GameObject[] platform;
	internal Vector3 spawnPoint;
	internal Vector3 spawnPoint2;
	public ArrayList platformArrayList;
	public int minNoOfPlatform = 4;
	int Count=0;
	void Awake(){
		instance = this;
	}

	void Start () {
		platformArrayList = new ArrayList ();
		spawnPoint = startPos;
		StartCoroutine (GenerateInitialPlatforms ());
	}
	IEnumerator GenerateInitialPlatforms(){
		for (int i = 0; i < minNoOfPlatform; i++) {
			Count++;
			// Count walks the platform array in order, so the array needs at least minNoOfPlatform
			// entries.
			GameObject temp=Instantiate (platform[Count-1], spawnPoint, Quaternion.identity);
			spawnPoint=temp.transform.Find ("Spwan Point").position;
			platformArrayList.Add(temp);
			BlockManager.instance.GenerateBlock(temp.transform.position);
			yield return new WaitForSeconds (0.3f);
		}
	}

	internal void RePosition(Transform temp){
		temp.position = spawnPoint;
		spawnPoint=temp.Find ("Spwan Point").position;
		BlockManager.instance.GenerateBlock(temp.transform.position);
		PowerUpGenerator.instance.GenerateRandomPower (spawnPoint);
	}
}
