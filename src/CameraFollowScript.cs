/*
 * Follows a target after movement each frame. The x position eases toward the target. The height
 * base snaps to the target's y while grounded, jetpacking or just off the jetpack, and otherwise
 * eases; the camera then moves toward it at up to 50 units per second. The z offset taken in Awake
 * stays fixed.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
	public Transform target;
	private float           distance = 0;
	private float height;
	float currentHeight;
	float currentXPos;
	float currentBaseHeight;
	public float baseHeight;
	public Transform lerpHeight;
	public Transform lerpBase;

	[AddComponentMenu("Camera-Control/Smooth Follow")]

	public float horizontalSpeed = 2;

	void Awake ()
	{
		height = transform.position.y;
		// Measured once, so the camera must start placed where it should trail the target.
		distance = transform.position.z - target.position.z;
		currentHeight = height;
	}

	void LateUpdate ()
	{
		if (!target)
			return;

		//Calculate Horizontal Movement
		currentXPos = Mathf.Lerp (currentXPos, target.position.x, horizontalSpeed * Time.deltaTime);
		baseHeight = Mathf.Lerp (baseHeight, target.position.y, horizontalSpeed * Time.deltaTime);

		if (PlayerScript.instance.controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled) {
			baseHeight = target.transform.position.y;
		}

		if (PlayerPowerManager.instance.isJetPackJustTurnedOff) {
			baseHeight = target.transform.position.y;
		}

		currentBaseHeight = Mathf.MoveTowards (currentBaseHeight, baseHeight, 50 * Time.deltaTime);

		//Create new vector based on the horizontal and vertical position
		transform.position = new Vector3 (currentXPos, currentHeight + currentBaseHeight, target.position.z + distance);
	}
}
