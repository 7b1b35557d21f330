/*
 * Starts the animation of hurdles that pass into this object's trigger and is the counterpart of
 * SmallHurdleAnimOffScript. By tag it sets the hurdle's animator bool true, turns on its first
 * child and picks an animator speed from PlayerScript.instance.speed.
 */
using UnityEngine;

public class SmallHurdleAnimScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// As in the off script, the entering object needs an Animator and a child at index 0, and
    /// unlisted tags are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        switch (other.tag)
        {
            case "SmallHurdleAnim":
                other.GetComponent<Animator>().SetBool("OnAnim",true);
                other.transform.GetChild(0).gameObject.SetActive(true);
                // From speed 45 the animator runs faster at each step reached (1.3, 2, 3). Below
                // 45 its speed is left unchanged.
                if (PlayerScript.instance.speed >= 65) {
                    // This case uses thresholds of 55 and 65 where the other three use 50 and 60,
                    // so a speed of 62 gives 2 here but 3 for a mushroom, box or rock hurdle.
                    other.GetComponent<Animator>().speed =  3;
                }
                else if (PlayerScript.instance.speed >= 55)
                {
                    other.GetComponent<Animator>().speed =  2;
                }
                else if (PlayerScript.instance.speed >= 45)
                {
                    other.GetComponent<Animator>().speed = 1.3f;
                    // Only in this band, speeds from 45 up to but not including 55, is this
                    // trigger object itself moved 5 units along world z. Each such entry adds
                    // another 5.
                    gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+5);
                }
                break;
            case "MashroomHurdle":
                other.GetComponent<Animator>().SetBool("MashroomAnim",true);
                other.transform.GetChild(0).gameObject.SetActive(true);
                if (PlayerScript.instance.speed >= 60) {
                    other.GetComponent<Animator>().speed =  3;
                }
                else if (PlayerScript.instance.speed >= 50)
                {
                    other.GetComponent<Animator>().speed =  2;
                }
                else if (PlayerScript.instance.speed >= 45)
                {
                    other.GetComponent<Animator>().speed = 1.3f;
                }
                break;
            case "BoxHurdle":
                other.GetComponent<Animator>().SetBool("BoxAnim",true);
                other.transform.GetChild(0).gameObject.SetActive(true);
                if (PlayerScript.instance.speed >= 60) {
                    other.GetComponent<Animator>().speed =  3;
                }
                else if (PlayerScript.instance.speed >= 50)
                {
                    other.GetComponent<Animator>().speed =  2;
                }
                else if (PlayerScript.instance.speed >= 45)
                {
                    other.GetComponent<Animator>().speed = 1.3f;
                }
                break;
            case "RockHurdle":
                other.GetComponent<Animator>().SetBool("RockAnim",true);
                other.transform.GetChild(0).gameObject.SetActive(true);
                if (PlayerScript.instance.speed >= 60) {
                    other.GetComponent<Animator>().speed =  3;
                }
                else if (PlayerScript.instance.speed >= 50)
                {
                    other.GetComponent<Animator>().speed =  2;
                }
                else if (PlayerScript.instance.speed >= 45)
                {
                    other.GetComponent<Animator>().speed = 1.3f;
                }
                break;
        }
    }
}
