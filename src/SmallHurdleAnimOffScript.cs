/*
 * Switches off the animation of hurdles that pass into this object's trigger. For each of four
 * tags it sets the matching animator bool false, turns off the hurdle's first child and adjusts
 * the animator speed from PlayerScript.instance.speed. SmallHurdleAnimScript does the reverse,
 * setting the same bools true.
 */
using UnityEngine;

public class SmallHurdleAnimOffScript : MonoBehaviour
{

    public GameObject animParticle;

    void Start()
    {
    }
	
    /// <summary>
    /// The entering object must carry an Animator and at least one child transform, since both are
    /// used without checks. Tags other than the four listed fall through the switch and nothing
    /// happens.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        switch (other.tag)
        {
            case "SmallHurdleAnim":
                other.GetComponent<Animator>().SetBool("OnAnim",false);
                other.transform.GetChild(0).gameObject.SetActive(false);
                // Only speeds of 45 and up change the animator speed, the highest step reached
                // setting it (1.3, 2, 3). Below 45 it keeps whatever speed it had.
                if (PlayerScript.instance.speed >= 60) {
                    // For example, a player speed of 55 fails the 60 test and passes the 50 test,
                    // so the animator runs at double speed.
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
            // This case and the two below repeat the same steps and speed thresholds, differing
            // only in the animator bool they clear.
            case "MashroomHurdle":
                other.GetComponent<Animator>().SetBool("MashroomAnim",false);
                other.transform.GetChild(0).gameObject.SetActive(false);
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
                other.GetComponent<Animator>().SetBool("BoxAnim",false);
                other.transform.GetChild(0).gameObject.SetActive(false);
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
                other.GetComponent<Animator>().SetBool("RockAnim",false);
                other.transform.GetChild(0).gameObject.SetActive(false);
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
