/*
 * Shows up, down and left-right gesture hints while the tutorial is active and hides them two
 * seconds later, keeping the tutorial flag and a count in PlayerPrefs. Awake reads the flag and
 * exposes the stored count through the static Setvalue.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{

    public static TutorialManager Instance = null;

    [Header("Arrows Image")]
    [Header("____________________________________")]
    public Image upArrow;
    public Image DownArrow;
    public GameObject LeftRight;

    bool isTutorialPlay = true;
        
    string tutorialKey = "Tutorial";

    [HideInInspector]
    public static int Setvalue;
    private void Awake()
    {
        // Each Awake overwrites Instance, so the last one to wake is the one reached through it.
        Instance = this;
        // A stored 0 means the hints play and any other value turns them off; with no key, the
        // default true stays and 0 is written.
        if (PlayerPrefs.HasKey(tutorialKey))
        {
            if (PlayerPrefs.GetInt(tutorialKey, 0) == 0)
            {
                isTutorialPlay = true;
            }
            else
            {
                isTutorialPlay = false;
            }

        }
        else
        {
            PlayerPrefs.SetInt(tutorialKey, 0);
        }

        // A copy taken once in Awake; later writes to countValue do not change it.
        Setvalue = countValue;

    }

    public int countValue
    {
        get { return PlayerPrefs.GetInt("SETCOUNT", 0); }

        set
        {
            PlayerPrefs.SetInt("SETCOUNT", value);
        }
    }

    public void StartTutorail()
    {
      
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void JumpText()
    {
        if (isTutorialPlay)
        {
            upArrow.gameObject.SetActive(true);
            // Each call schedules its own hide, and DisAbleText hides all three hints, so an
            // earlier pending call can hide a hint shown later before its two seconds pass.
            Invoke("DisAbleText", 2);
        }
    }

    public void SlideText()
    {
        if (isTutorialPlay)
        {
            DownArrow.gameObject.SetActive(true);
            Invoke("DisAbleText", 2);
        }
    }

    public void TiltLeftRight()
    {
        if (isTutorialPlay)
        {
            LeftRight.SetActive(true);
            Invoke("DisAbleText", 2);
        }
    }

    void DisAbleText()
    {
        LeftRight.SetActive(false);
        DownArrow.gameObject.SetActive(false);
        upArrow.gameObject.SetActive(false);
    }
    public void GameOver()
    {
        LeftRight.SetActive(false);
        DownArrow.gameObject.SetActive(false);
        upArrow.gameObject.SetActive(false);
    }
    public void TutorailOff()
    {
        // Writing 1 keeps the hints off on later runs, since Awake reads any non-zero value as
        // finished.
        PlayerPrefs.SetInt(tutorialKey, 1);
        isTutorialPlay = false;
    }
}
