/*
 * Steps an Image through the sprite array on a coroutine, showing each sprite for animationSpeed
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{
	public Image image;
	public Sprite[] sprites;
	public float animationSpeed ;
    public bool isLoop;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(Animate());
	}
	// Update is called once per frame
	void Update () {
	}
	
	public IEnumerator Animate()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			image.sprite = sprites[i];
			yield return new WaitForSeconds(animationSpeed);
		}
        // isLoop is read after the last sprite, so clearing it ends the cycle once the current
        // pass finishes.
        if (isLoop)
        {
            StartCoroutine(Animate());
        }
	}
}
