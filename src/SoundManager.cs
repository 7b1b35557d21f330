/*
 * Keeps one persistent audio component with separate sources for music, other loops and one-shot
 * effects, plus the clips that other code passes to its Play methods. Instance finds the component
 * in the scene the first time it is asked for.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    private static SoundManager instance;
	
	public AudioSource BGM, oneshot, otherLoop;
	//Music
	public AudioClip bgm;
	public AudioClip _buttonClickSound;
	public AudioClip _deathSound;
	public AudioClip _objectPickUp;
	public AudioClip _coinsPickIp;
	public AudioClip _SlideSound;
	public AudioClip _jumpSound;
	public AudioClip _highScoreSound;
	public AudioClip _hitCar;
	public AudioClip _Running;
	public AudioClip _Slide;
	public AudioClip unicornPowerUpSound;
    public AudioClip bikeRun;

    SoundManager() { }

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<SoundManager>();

            return instance;
        }
    }

	// Use this for initialization
	void Start ()
    {
        // The tag count includes this object, so when another tagged object already exists this
        // copy is destroyed. Otherwise it survives scene loads.
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(this.gameObject);
        }

        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Play_BGM(AudioClip clip) {
		BGM.clip = clip;
		BGM.Play();
	}
	
	public void Play_OtherLoop(AudioClip clip) {
		otherLoop.clip = clip;
		otherLoop.Play();
	}
	
	public void Play_OneShot (AudioClip clip) {
		// Stopping first cuts off any sound still playing on this source.
		oneshot.Stop();
		oneshot.PlayOneShot(clip);
	}
	
}
