/*
 * Every second, checks whether this marker has passed behind the main camera and, if so, asks
 * PlatformManager to reposition its parent.
 */
using UnityEngine;

public class DestroyPointOnPlatform : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("CheckForCameraPosition", 1, 1);
	}

	public void CheckForCameraPosition ()
	{
		if (transform.position.z < Camera.main.transform.position.z) {
			PlatformManager.instance.RePosition (transform.parent);
		}
	}
}
