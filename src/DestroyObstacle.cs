/*
 * Every second from enabling, deactivates the parent once this object's z falls behind the main
 * camera.
 */
using UnityEngine;

public class DestroyObstacle : MonoBehaviour {

	void OnEnable () 
	{
		InvokeRepeating ("CheckForCameraPosition", 1, 1);
	}
	
	void CheckForCameraPosition () {
		if (transform.position.z < Camera.main.transform.position.z) {
			transform.parent.gameObject.SetActive (false);
		}
	}
}
