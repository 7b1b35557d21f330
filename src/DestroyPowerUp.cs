using UnityEngine;

public class DestroyPowerUp : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Polls once per second, so a power-up can linger up to a second after passing the camera.
		InvokeRepeating ("CheckForCameraPosition", 1, 1);
	}
	
	void CheckForCameraPosition ()
	{
		if (transform.position.z < Camera.main.transform.position.z) {
			//we need to set this bool to false to make sure we spawn more powers.
			PowerUpGenerator.instance.isPowerOnScreen = false;
			Destroy (transform.parent.gameObject);
		}
	}
}
