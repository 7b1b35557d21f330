using UnityEngine;

/// <summary>
/// Spinning coin that homes in on the player every frame once the collector trigger touches it
/// while the magnet is on.
/// </summary>
public class CoinScript : MonoBehaviour
{
	public GameObject coinRenderer;
	bool moveCoinTowardsPlayer;
	public float speed = 50f;

	// Use this for initialization
	void Start ()
	{
		moveCoinTowardsPlayer = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate (Vector3.up * Time.deltaTime * 120);
		//if magnet power subscribed by user, move the coin towards the player
		if (moveCoinTowardsPlayer) {
			// At 50 units per second, a coin 10 units away reaches the player in 0.2 s.
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, PlayerScript.instance.transform.localPosition, speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		//if magnet power subscribed by user, make the bool true to start chasing player
		if (other.CompareTag ("CoinCollector") && PlayerPowerManager.instance.isMagnetEnabled) {
			moveCoinTowardsPlayer = true;
		}
	}

	void OnDisable ()
	{
		//For object pooling to work, need to reset the bool. 
		moveCoinTowardsPlayer = false;
	}
}
