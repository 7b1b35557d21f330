using UnityEngine;

/// <summary>
/// The run's music and sound effects, reached through the static instance.
/// </summary>
public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance;
	public AudioSource gameMusic;
	public AudioSource coinCollectSound;
	public AudioSource jumpSound;
	public AudioSource buttonTapSound;

	void Awake () {
		instance = this;
	}
}
