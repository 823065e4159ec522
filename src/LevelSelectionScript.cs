/*
 * Builds the level-selection grid from saved progress and handles its buttons. Start reads
 * CURRENT_LEVEL, marks every earlier level as done and unlocked, unlocks the next one, matches the
 * sound button to the stored sound flag and then asks DMAD for an interstitial. The button
 * handlers either load a scene or flip the sound flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject levels;
    public Sprite LockImage;
    public Sprite StarUnfilled,StarFilled;
    public Sprite BossStarUnFilled, BossStarFilled;


    [Space]
    public Image soundBtnImg;
    public Sprite soundOnBtn, soundOffBtn;
    // Use this for initialization

    void Start () {

        int level = PlayerPrefs.GetInt("CURRENT_LEVEL");

        // Children 0 to level-1 are finished levels. With level 7, children 0 to 6 get filled
        // stars and enabled buttons.
        for (int i = 0; i < level ; i++)
        {
            levels.transform.GetChild(i).transform.Find("State").gameObject.GetComponent<Image>().sprite = StarFilled;

            levels.transform.GetChild(i).gameObject.GetComponent<Button>().enabled = true;

            //Boss
            if ((i+1) % 5 == 0)
            {
                // Every fifth child (index 4, 9, 14 and so on) is a boss level, so it swaps in the
                // boss sprite and is resized to that sprite's own pixel size.
                levels.transform.GetChild(i).transform.Find("State").gameObject.GetComponent<Image>().sprite = BossStarFilled;
                levels.transform.GetChild(i).transform.Find("State").gameObject.GetComponent<Image>().SetNativeSize();
            }

        }
        // The child at index level is the next playable level, so the grid needs at least level+1
        // children. With level 7 this is child 7, which gets a plain unfilled star because 8 is
        // not a multiple of 5.
        levels.transform.GetChild(level).gameObject.GetComponent<Button>().enabled = true;

        if ((level + 1) % 5 == 0)
        {
            levels.transform.GetChild(level).transform.Find("State").gameObject.GetComponent<Image>().sprite = BossStarUnFilled;
            levels.transform.GetChild(level).transform.Find("State").gameObject.GetComponent<Image>().SetNativeSize();
        }
        else
        {
            levels.transform.GetChild(level).transform.Find("State").gameObject.GetComponent<Image>().sprite = StarUnfilled;
        }
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE"))
        {
            soundBtnImg.sprite = soundOffBtn;
        }
        else
        {
            soundBtnImg.sprite = soundOnBtn;
        }
        soundBtnImg.SetNativeSize();

        DMAD.Instance.ShowInterstitial();

    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void levelSelected(int n)
    {
        GameManager.Instance.currentLevel = n;
        SceneManager.LoadScene("GamePlay");
    }
    public void back()
    {
        SceneManager.LoadScene("MainMenu");

    }
    public void soundOnOff()
    {
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE"))
        {
            SoundManagerOld.Instance.stopMusic();
            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE",false);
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



}
