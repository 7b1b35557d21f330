using UnityEngine;

public class MyButtonScript : MonoBehaviour
{
	public MonoBehaviour	scriptToCall;
	public string		methodToInvoke;
	public AudioSource	soundOnClick;

	void Start ()
	{
	}

	/// <summary>
	/// OnMouseDown fires only if this object has a collider.
	/// </summary>
	void OnMouseDown ()
	{
		//Check for the script to call, if it is null return
		if (scriptToCall == null) {
			return;
		}
		//If it has any sound assigned play it
		if (soundOnClick != null) {
			soundOnClick.Play ();
		}
		// Delaying the call by 0.2 s lets the click sound start first. methodToInvoke must name a
		// method on scriptToCall.
		scriptToCall.Invoke (methodToInvoke, 0.2f);
	}
}
