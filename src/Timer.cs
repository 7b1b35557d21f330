using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//class which creates a countdown timer before the game starts
public class Timer : MonoBehaviour
{
    public static Timer instance;//singleton instance
    public Text timerText;
    public GameObject Player, hud;
    public GameObject mainCamera;
    public static Timer time;
    public GameObject mainMenuItmes;
    public Image barfill;
    public GameObject videoAdsPopUp;
    public bool rewardforCoinCheck = false;
    void Awake()
    {
        // Both names point at this timer.
        time = this;   
        instance = this;
    }     

    // Use this for initialization
    void Start()
    {
    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable means a disabled timer gets no reward
        // callbacks and never subscribes twice.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardAfterVideoForCoins;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardAfterVideoForCoins;
    }

    public void RewardedBtnClick()
    {
        rewardforCoinCheck = true;
        GameManager.instance.checkSaveMe = false;
        ConsoliAds.Instance.ShowRewardedVideo(2);
        if (!ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            videoAdsPopUp.SetActive(true);
            // Invoke finds the method by its string name, so renaming disableAdsPopUp stops the
            // popup from closing. The popup stays up for 0.3 s.
            Invoke("disableAdsPopUp", 0.3f);
        }
    }

    void disableAdsPopUp()
    {
        videoAdsPopUp.SetActive(false);
    }

    void RewardAfterVideoForCoins()
    {
        // Coins are granted only while this flag is set, and each completed video adds 200; the
        // other video buttons clear the flag.
        if (rewardforCoinCheck)
        {
            GameManagerNew.Instance.gameStats.CoinsCount += 200;
        }
    }
    
    //StartTimer Method of Timer Class
    public void StartTimer()
    {
        // The player is activated before StartGame runs.
        Player.SetActive(true);
        GameManager.instance.StartGame();
    }

    IEnumerator WaitTimer()
    {
        timerText.text = 3.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = 2.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = 1.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = "Go!!";
        yield return new WaitForSeconds(1.0f);
        timerText.gameObject.SetActive(false);
    }

    //function to reStart Wait Time
    public void RestartWait()
    {
        // The player stays hidden for the whole countdown: 3, 2, 1 and "Go!!" take 1 s each, so it
        // appears after 4 s.
        Player.SetActive(false);
        timerText.gameObject.SetActive(true);
        StartCoroutine(WaitTime());
    }

    // IEnumerator duration for starting the game
    IEnumerator WaitTime()
    {
        timerText.text = 3.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = 2.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = 1.ToString();
        yield return new WaitForSeconds(1.0f);
        timerText.text = "Go!!";
        yield return new WaitForSeconds(1.0f);
        timerText.gameObject.SetActive(false);
        Player.SetActive(true);
    }
}
