/*
 * Main menu controller. Awake hands the menu's timer text and reward buttons to the HourlyReward
 * object, Start aligns the music and sound button with the stored flag and shows the saved star
 * count, and Update toggles an exit panel on Escape. The remaining public methods are button
 * handlers that load scenes, call DMAD or the play-games helper, or start a daily challenge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;

public class MainMenuScript : MonoBehaviour {

    public Image soundBtnImg;
    public Sprite soundOnBtn, soundOffBtn;


    public Text starsEarned;

    public GameObject dailyChallengeBtn;
    public Sprite activeDailyChallenge, inActiveDailyChallenge;

    bool isChallengeEnabled;
    HourlyReward HR_Obj;
    public Text HourlyRewardTimerText;
    public GameObject claimRewardBtn;
    public GameObject DailyReward_NotReady;

    public GameObject ExitMenu;



    void Awake()
    {
        // The scene must hold an object tagged HourReward with an HourlyReward component. This
        // runs in Awake, so HR_Obj and its UI references are set before any button handler uses
        // them.
        HR_Obj = GameObject.FindGameObjectWithTag("HourReward").GetComponent<HourlyReward>();

        HR_Obj.HourlyRewardTimerText = HourlyRewardTimerText;
        HR_Obj.claimRewardBtn = claimRewardBtn;
        HR_Obj.DailyReward_NotReady = DailyReward_NotReady;

    }
    void Start () {
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE"))
        {
            SoundManagerOld.Instance.playMusic();
            soundBtnImg.sprite = soundOffBtn;

        }
        else {
           SoundManagerOld.Instance.stopMusic();
            soundBtnImg.sprite = soundOnBtn;

        }

        soundBtnImg.SetNativeSize();

        starsEarned.text = PlayerPrefs.GetInt("STARS_EARNED").ToString();
        
      
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (ExitMenu.activeSelf == false)
            {
                // Escape pauses the game with timeScale 0 while the exit panel is open, and
                // restores it to 1 when the panel closes.
                Time.timeScale = 0;
                ExitMenu.SetActive(true);

            }
            else
            {
                Time.timeScale = 1;
                ExitMenu.SetActive(false);

            }
        }

    }
    public void playBtnPressed() {
        SceneManager.LoadScene("LevelSelection");
    }

    public void rateUs()
    {
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }
    public void moreFun()
    {
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }
    public void Exit()
    {
        Application.Quit();

    }
    public void facebook()
    {
        DMAD.Instance.ShareOnFacebook();
    }
    public void LeaderBoard()
    {


    }
    public void soundOnOff()
    {
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE"))
        {
            SoundManagerOld.Instance.stopMusic();
            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE", false);
            soundBtnImg.sprite = soundOnBtn;

        }
        else
        {
            SoundManagerOld.Instance.playMusic();
            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE", true);
            soundBtnImg.sprite = soundOffBtn;

        }
        soundBtnImg.SetNativeSize();


    }

    public void dailyChallenge()
    {
        GameManager m_instance = GameManager.Instance;
        m_instance.isDailyChallenge = true;
        // Random.Range with ints excludes the upper bound, so with totalLevels 30 the challenge
        // picks a level from 0 to 29.
        m_instance.currentLevel = Random.Range(0,m_instance.totalLevels);
        // The reward is claimed and the challenge settings are written before the scene load, so
        // they are already done when GamePlay loads.
        HR_Obj.claimReward();
        SceneManager.LoadScene("GamePlay");
    }
    public void ShowLeaderBoard()
    {

        PlayGameScript.SignIn();
        PlayGameScript.ShowLeaderboardsUI();
    }

}
