/*
 * Runs a reward countdown that survives scene changes. Only one object is kept; its timer falls by
 * frame time, is shown as hh : mm : ss, and at zero the claim button replaces the not-ready
 * marker. Claiming restarts a 24-hour count. On pause or quit, the wall-clock ticks and the whole
 * seconds left are saved to PlayerPrefs. On later launches, and on resume when INAPPSLOCKED is 1,
 * doOnResumeTaks subtracts the real time that passed, so the count keeps running while the app is
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HourlyReward : MonoBehaviour
{
    public Text HourlyRewardTimerText;
    public GameObject claimRewardBtn;

    public GameObject DailyReward_NotReady;
    private float timer;
    

    private string minsString;
    private string secString;
    private string hourString;

    private float min;
    private float sec;
    private float hours;

    public bool isRewardReady;
    private bool isGamePaused;
    private ulong applicationPauseTime;

    // Use this for initialization
    void Awake()
    {
        // A duplicate created by a later scene load finds the existing survivor and destroys
        // itself before touching the timer.
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        // Only the very first launch starts a full count; later launches rebuild the timer from
        // the saved values.
        if (PlayerPrefs.GetInt("NOTFIRSTTIME") != 1)
        {
            Debug.Log("HEllo");
            PlayerPrefs.SetInt("NOTFIRSTTIME", 1);
            resetTimer();
        }
        else
        {
            doOnResumeTaks();
        }
    }
    void Start()
    {
    }


    private void Update()
    {

        timer -= Time.deltaTime;

        if (timer > 0)
        {
            // Example: a timer of 3725.4 gives hours 1, minutes 3725 / 60 = 62 minus 60 = 2, and
            // seconds 5, shown as 01 : 02 : 05.
            hours = (int)(timer / 3600);
            min = (int)timer / 60 - (int)(hours * 60);
            sec = (int)timer % 60;
            
            minsString = string.Empty + min;
            secString = string.Empty + sec;
            hourString = string.Empty + hours;

            if (sec < 10)
                secString = "0" + secString;
            if (min < 10)
                minsString = "0" + minsString;
            if (hours < 10)
                hourString = "0" + hourString;

            if (HourlyRewardTimerText)
                HourlyRewardTimerText.GetComponent<Text>().text = hourString + " : " + minsString + " : " + secString;
        }
        else
        {
            // The timer keeps falling below zero, and from then on the ready state is applied on
            // every frame until claimReward, but only when the button is assigned.
            if (claimRewardBtn)
            {
                claimRewardBtn.SetActive(true);
                DailyReward_NotReady.SetActive(false);
                HourlyRewardTimerText.gameObject.GetComponent<Text>().enabled = false;
                isRewardReady = true;
            }
        }

    }

    public void claimReward() {
        isRewardReady = false;
        HourlyRewardTimerText.gameObject.GetComponent<Text>().enabled = true;
        claimRewardBtn.SetActive(false);
        DailyReward_NotReady.SetActive(true);
        resetTimer();
    }

    private void resetTimer()
    {
        timer = 86400f; // 24 hours
    }

    private void OnApplicationQuit()
    {
        print("Inside quit method");
     
        applicationPauseTime = (ulong)DateTime.Now.Ticks;
        PlayerPrefs.SetString("GameOff", applicationPauseTime.ToString());
        // Fractional seconds are dropped when saved.
        PlayerPrefs.SetInt("TimeLeftForHourlyReward", (int)timer);
        isGamePaused = true;
    }

    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        

        {
            print("Inside quit method");

            applicationPauseTime = (ulong)DateTime.Now.Ticks;
            PlayerPrefs.SetString("GameOff", applicationPauseTime.ToString());
            PlayerPrefs.SetInt("TimeLeftForHourlyReward", (int)timer);
            isGamePaused = true;
        }
        else
        {
            print("Application Resumed");
            if (PlayerPrefs.GetInt("INAPPSLOCKED") == 1)
                doOnResumeTaks();
        }
    }

    private void doOnResumeTaks()
    {
        applicationPauseTime = ulong.Parse(PlayerPrefs.GetString("GameOff"));
        isGamePaused = false;
        int temTimeForHourlyReward = PlayerPrefs.GetInt("TimeLeftForHourlyReward");
        // DateTime ticks are 100 ns, so dividing by TicksPerMillisecond and then by 1000 gives
        // seconds. Being away 90 s with 100 s saved restarts the count at 10; being away 120 s
        // sets it to 0, so the reward is ready at once.
        ulong diff = ((ulong)DateTime.Now.Ticks - applicationPauseTime);
        ulong m_ClockTime = diff / TimeSpan.TicksPerMillisecond;
        float secondsAfterPause = (float)m_ClockTime / 1000;
        print("Coming after seconds" + secondsAfterPause);
        print("Time left for life fill in seconds: " + temTimeForHourlyReward);
        if (secondsAfterPause >= temTimeForHourlyReward) 
        {
            timer = 0;
        }
        else 
        {
            timer = temTimeForHourlyReward - secondsAfterPause;
			Debug.LogError("Timer will start from: "+timer);
        }
    }
}
