/*
 * Runs one level of a clock-hopping game. On Start it shows the level chosen in GameManager, tints
 * its background and collects the level object's children as the clock list. Each press outside
 * the UI fires a dot along the current clock's needle. The dot's hit on another clock comes back
 * through DotCollidedwithClock, which retires the clock just left, makes the hit clock current and
 * declares a win when only that clock remains. isClickable and isClickAllowed together allow at
 * most one dot per press and none until the previous dot lands. Level progress, stars and the
 * sound setting are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameController : MonoBehaviour
{
    public GameObject DotPrefab;
    public Level [] level;
    /// <summary>
    /// Copied from GameManager in Start and not changed afterwards, so after the shared index is
    /// advanced this still names the level being played until the scene reloads.
    /// </summary>
    private int currentLevel;

    /// <summary>
    /// Each sprite group below has one entry per Clocksize value; the handlers pick the entry that
    /// matches the size on a clock's VisitCounter.
    /// </summary>
    public Sprite blackBossClockImage_large;
    public Sprite blackBossClockImage_medium;
    public Sprite blackBossClockImage_small;
    public Sprite blackBossClockImage_extraSmall;


    public Sprite whiteBossClockImage_large;
    public Sprite whiteBossClockImage_medium;
    public Sprite whiteBossClockImage_small;
    public Sprite whiteBossClockImage_extraSmall;

    public Sprite BlackFullClockImage_large;
    public Sprite BlackFullClockImage_medium;
    public Sprite BlackFullClockImage_small;
    public Sprite BlackFullClockImage_extraSmall;

    public Sprite WhiteNeedleCircleImage;
    public Sprite WhiteNeedleImage;
    public Sprite BlackNeedleCircleImage;
    public Sprite BlackNeedleImage;
    [Space]
    public GameObject successPanel;
    public GameObject challengeSuccessPanel;
    public GameObject failedPanel;
    public GameObject pausedPanel;
    public Image pauseBtn;
    public Sprite PauseSprite;
    public Sprite playSprite;
    public GameObject homeBtn;
    private bool isPaused;
    [Space]
    public Color[] backgroundColors;
    /// <summary>
    /// Set on a win or a side-wall hit; while it is set Update fires no dots, and within a scene
    /// only reviveSuccess clears it.
    /// </summary>
    private bool isGameOver;
    [Space]
    public Image soundBtnImg;
    public Sprite soundOnBtn;
    public Sprite soundOffBtn;

    public Text starsEarned;
    public GameObject starsParticles; 
    
    /// <summary>
    /// Cleared when a dot is fired and set again only when the dot lands on a clock or the player
    /// revives, so a second dot is never in flight.
    /// </summary>
    private bool isClickable = true;
    /// <summary>
    /// Cleared when a dot is fired and set again on mouse-up, so holding the button down fires only
    /// one dot.
    /// </summary>
    private bool isClickAllowed = true;
    // Start is called before the first frame update
    void Start()
    {
        currentLevel = GameManager.Instance.currentLevel;
        level[currentLevel].levelObj.SetActive(true);
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can come up; the failed panel gets the same color as the level.
        Color backgroundColor = backgroundColors[Random.Range(0, backgroundColors.Length)];
        level[currentLevel].levelObj.GetComponent<Image>().color = backgroundColor;
        failedPanel.GetComponent<Image>().color = backgroundColor;

        // Rebuilt on every scene load. Every direct child of the level object counts as a clock,
        // in hierarchy order, and Level.currentClock indexes this list.
        level[currentLevel].clocks = new List<GameObject>();

        for (int i = 0; i <level[currentLevel].levelObj.transform.childCount; i++)
        {
            level[currentLevel].clocks.Add(level[currentLevel].levelObj.transform.GetChild(i).gameObject);

        }
        // The button shows the state a tap would switch to: with sound on it shows the off sprite,
        // matching soundOnOff.
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE")) {
            soundBtnImg.sprite = soundOffBtn;
        } else {
            soundBtnImg.sprite = soundOnBtn;
        }
        soundBtnImg.SetNativeSize();
        starsEarned.text = PlayerPrefs.GetInt("STARS_EARNED").ToString();

       
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGameOver && isClickable)
        {
            if (Input.GetMouseButton(0))
            {
                // A press over any UI element only logs, so tapping a button such as pause never
                // fires a dot; this check runs on every frame while the button is held.
                if (IsPointerOverUIObject() && isClickAllowed)
                {
                    Debug.Log("Clicked on the UI");
                }
                else
                if(isClickAllowed)
                {
                    // Both flags drop before the dot is created, so later frames of the same press
                    // skip this branch.
                    isClickAllowed = false;
                    isClickable = false;
                    createDot();
                }
               
                
            }
        }

        // Runs even after game over, so a press still held when the level ended is released
        // normally.
        if (Input.GetMouseButtonUp(0) && !isClickAllowed)
        {
            isClickAllowed = true;
            print("Inside mouse up");
        }
        
    }

    /// <summary>
    /// Raycasts through every raycaster of the current EventSystem at the mouse position and
    /// returns true if anything at all was hit.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Launches a dot from the current clock and starts that clock's departure. MoveDot gets the
    /// Circle child's up vector as its direction, and the dot starts at Circle's DotPrefab child.
    /// </summary>
    private void createDot()
    {
        GameObject ob=Instantiate(DotPrefab);
        ob.GetComponent<MoveDot>().Direction = level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.up;
        ob.transform.position=level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.Find("DotPrefab").transform.position;
        // Circle's parent is the clock, so the dot becomes a child of the clock's own parent, the
        // level object. The clock list was filled in Start, so the dot never joins it.
        ob.transform.parent = level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.parent.transform.parent.transform;
        ob.transform.TransformDirection(level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.up);
        ob.SetActive(true);

        // A normal clock hides as soon as it is left. A boss clock must be left twice: its counter
        // goes from 0 to 1 on the first departure, which repaints it white with black needle art,
        // and from 1 to 2 on the second, which hides it.
        if (!level[currentLevel].isBoss)
            level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<Animator>().SetTrigger("Hide");
        else
        {
            level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<VisitCounter>().visitCounter++;
            if (level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<VisitCounter>().visitCounter == 2)
            {

                level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<Animator>().SetTrigger("Hide");

            }
            else
            {
                if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.large)
                    level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = whiteBossClockImage_large;
                else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.medium)
                    level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = whiteBossClockImage_medium;
                else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.small)
                    level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = whiteBossClockImage_small;
                else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.extrasmall)
                    level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = whiteBossClockImage_extraSmall;

                level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").GetComponent<Image>().sprite = BlackNeedleCircleImage;
                level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.Find("Needle").GetComponent<Image>().sprite = BlackNeedleImage;
                // Resizes the clock's Image so its rectangle matches the dimensions of the sprite
                // just assigned.
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().SetNativeSize();

            }

              
        }
    }

    /// <summary>
    /// Finishes a hop onto clock. The clock just left can collide again and, once spent, leaves the
    /// list; clock then becomes current and gets its active look. clock must be in the list,
    /// because IndexOf would return -1 and the next lookup would throw.
    /// </summary>
    public void DotCollidedwithClock(GameObject clock)
    {
        GameObject.Find("Click").GetComponent<AudioSource>().Play();
        // This still refers to the clock being left, because currentClock is only updated further
        // down.
        level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<BoxCollider2D>().enabled = true;

        // A normal clock is removed at its first departure; a boss clock stays until its counter
        // reaches 2.
        if (!level[currentLevel].isBoss)
            level[currentLevel].clocks.Remove(level[currentLevel].clocks[level[currentLevel].currentClock]);
        else if (level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<VisitCounter>().visitCounter >= 2)
        {
            level[currentLevel].clocks.Remove(level[currentLevel].clocks[level[currentLevel].currentClock]);
        }

        // Looked up after the removal, because removing the departed clock shifts later indexes
        // down by one: in [A, B, C], leaving A for C gives index 1, not 2.
        level[currentLevel].currentClock = level[currentLevel].clocks.IndexOf(clock);

        // A counter of 0 marks a first arrival, which gets the black full art with a white needle.
        // Normal clocks never increment the counter, so they always take this branch.
        if (level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<VisitCounter>().visitCounter == 0)
        {
            if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.large)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_large;
            else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.medium)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_medium;
            else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.small)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_small;
            else if(level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.extrasmall)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_extraSmall;
            level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").GetComponent<Image>().sprite = WhiteNeedleCircleImage;
            level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.Find("Needle").GetComponent<Image>().sprite = WhiteNeedleImage;

        }

        // A boss clock that was left once and is now revisited gets the black boss art, showing
        // that one more departure will retire it.
        if (level[currentLevel].isBoss && level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<VisitCounter>().visitCounter == 1)
        {
            if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.large)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = blackBossClockImage_large;
            else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.medium)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = blackBossClockImage_medium;
            else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.small)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = blackBossClockImage_small;
            else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.extrasmall)
                level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = blackBossClockImage_extraSmall;

            level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().SetNativeSize();
            level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").GetComponent<Image>().sprite = WhiteNeedleCircleImage;
            level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.Find("Needle").GetComponent<Image>().sprite = WhiteNeedleImage;


        }


        // Fired on every arrival, whichever branch above ran.
        level[currentLevel].clocks[level[currentLevel].currentClock].gameObject.GetComponent<Animator>().SetTrigger("EnableClock");

        // A win is the moment only the arrival clock is left: with normal clocks A, B and C,
        // leaving A leaves two, leaving B leaves one, so landing on C wins.
        if (level[currentLevel].clocks.Count == 1)
        {
            GameObject.Find("win").GetComponent<AudioSource>().Play();
            isGameOver = true;
            // A normal win adds 5 stars and moves on to the next level. A daily-challenge win
            // clears the challenge flag, adds 10 stars and returns to the menu.
            if (!GameManager.Instance.isDailyChallenge)
            {
                StartCoroutine(loadNextLevel());
                PlayerPrefs.SetInt("STARS_EARNED", PlayerPrefs.GetInt("STARS_EARNED") + 5);
            }
            else
            {
                GameManager.Instance.isDailyChallenge = false;
                claimChallengeReward();
                StartCoroutine(loadHome());
            }
                
           
        }
        // Re-arms firing for the next dot; after a win, isGameOver still keeps Update from firing.
        isClickable = true;
    }

    /// <summary>
    /// Advances after a win, with a one-second pause split by the stars effect. WaitForSeconds uses
    /// scaled time, so it would stall while timeScale is 0.
    /// </summary>
    IEnumerator loadNextLevel()
    {
        GameManager.Instance.successCounter++;

        // Every third win in the session (successCounter 3, 6, 9 ...) calls DMAD's
        // ShowInterstitial. The counter lives in GameManager, so it survives scene reloads.
        if (GameManager.Instance.successCounter %3==0)
        {
            DMAD.Instance.ShowInterstitial();
        }
        // Only the shared index moves; the local currentLevel keeps the level just won, and the
        // unlock check below relies on that.
        GameManager.Instance.currentLevel++;

        // Unlocks at most one level, and only when the level just won reaches the saved progress.
        // Winning index 4 with CURRENT_LEVEL 4 gives 5 > 4 and saves 5; replaying index 2 changes
        // nothing.
        if (currentLevel + 1 > PlayerPrefs.GetInt("CURRENT_LEVEL"))
        {
            PlayerPrefs.SetInt("CURRENT_LEVEL", PlayerPrefs.GetInt("CURRENT_LEVEL")+1);
            AddScoreToLeaderboard();
        }
        yield return new WaitForSeconds(0.5f);
        Instantiate(starsParticles);
        yield return new WaitForSeconds(0.5f);
        // Reaching totalLevels loads the menu. Otherwise the same scene reloads, and Start picks
        // up the new index.
        if (GameManager.Instance.currentLevel == GameManager.Instance.totalLevels)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Celebrates a daily-challenge win with the same half-second waits, then always returns to the
    /// main menu.
    /// </summary>
    IEnumerator loadHome()
    {
        yield return new WaitForSeconds(0.5f);
        Instantiate(starsParticles);
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("MainMenu");
    }

    public void claimChallengeReward()
    {
        PlayerPrefs.SetInt("STARS_EARNED", PlayerPrefs.GetInt("STARS_EARNED") + 10);
    }
    /// <summary>
    /// Shows the failed panel and stops firing. isClickable is still false from the shot, so firing
    /// only resumes through reviveSuccess or a scene reload.
    /// </summary>
    public void CollidedWithSideWall()
    {
        print("GameOver");
        failedPanel.SetActive(true);
        isGameOver = true;

    }

    /// <summary>
    /// Time scale is reset first because Pause may have set it to 0, and that value outlives a
    /// scene load.
    /// </summary>
    public void replay()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    /// <summary>
    /// Loads the next level by index without changing saved progress or stars.
    /// </summary>
    public void next()
    {
        GameManager.Instance.currentLevel++;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Toggles freezing. At timeScale 0 physics and scaled waits stop, the button shows the play
    /// sprite and the home button appears.
    /// </summary>
    public void Pause()
    {
        if (isPaused)
        {
            pauseBtn.sprite = PauseSprite;
            Time.timeScale = 1;
            homeBtn.SetActive(false);
            isPaused = false;
        }
        else
        {
            pauseBtn.sprite = playSprite;
            Time.timeScale = 0;
            homeBtn.SetActive(true);
            isPaused = true;
        }
    }

    public void Resume()
    {
        pausedPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public bool isDestroyAble( GameObject ob)
    {
        return false;
    }

    /// <summary>
    /// Flips the saved sound flag and starts or stops the music to match; the button then shows the
    /// opposite state, as in Start.
    /// </summary>
    public void soundOnOff()
    {
        if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE")) {
            MoreMountains.CorgiEngine.SoundManagerOld.Instance.stopMusic();
            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE", false);
            soundBtnImg.sprite = soundOnBtn;
        } else {
            MoreMountains.CorgiEngine.SoundManagerOld.Instance.playMusic();
            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE", true);
            soundBtnImg.sprite = soundOffBtn;
        }
        soundBtnImg.SetNativeSize();
    }
    /// <summary>
    /// Spends 5 stars to move past the current level, using the same unlock and last-level rules as
    /// loadNextLevel. With fewer than 5 stars nothing happens; with 7 stars, 2 remain.
    /// </summary>
    public void skipLevel()
    {
        if (PlayerPrefs.GetInt("STARS_EARNED") >= 5)
        {
            PlayerPrefs.SetInt("STARS_EARNED", PlayerPrefs.GetInt("STARS_EARNED")-5);
            if (currentLevel + 1 > PlayerPrefs.GetInt("CURRENT_LEVEL"))
                PlayerPrefs.SetInt("CURRENT_LEVEL", PlayerPrefs.GetInt("CURRENT_LEVEL")+1);
            GameManager.Instance.currentLevel++;

            if (GameManager.Instance.currentLevel == GameManager.Instance.totalLevels)
            {
                SceneManager.LoadScene("MainMenu");
            }
            else
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    /// <summary>
    /// Only asks DMAD to show a rewarded video; the board itself is restored by reviveSuccess.
    /// </summary>
    public void revive()
    {
        DMAD.Instance.ShowRewardBasedVideo();
       
    }

    /// <summary>
    /// Restores play after a failure. Every remaining clock loses 0.5 of clockSpeed, is re-enabled,
    /// runs its own reduceClockSpeed and has its visit count reset to 0, so boss clocks again need
    /// two departures.
    /// </summary>
    public void reviveSuccess()
    {

        foreach (var clock in level[currentLevel].clocks)
        {
            clock.GetComponent<VisitCounter>().clockSpeed = clock.GetComponent<VisitCounter>().clockSpeed - 0.5f;

            clock.GetComponent<Animator>().SetTrigger("EnableClock");

            clock.GetComponent<VisitCounter>().reduceClockSpeed();

            clock.GetComponent<VisitCounter>().visitCounter = 0;
        }

        // The current clock is repainted as a fresh arrival, with black full art and a white
        // needle, since its counter is now 0.
        if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.large)
            level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_large;
        else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.medium)
            level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_medium;
        else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.small)
            level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_small;
        else if (level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<VisitCounter>().size == Clocksize.extrasmall)
            level[currentLevel].clocks[level[currentLevel].currentClock].GetComponent<Image>().sprite = BlackFullClockImage_extraSmall;
        level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").GetComponent<Image>().sprite = WhiteNeedleCircleImage;
        level[currentLevel].clocks[level[currentLevel].currentClock].transform.Find("Circle").transform.Find("Needle").GetComponent<Image>().sprite = WhiteNeedleImage;

        // All three flags are cleared so Update can fire at once, even if the press that failed is
        // still held.
        failedPanel.SetActive(false);
        isGameOver = false;
        isClickable = true;
        isClickAllowed = true;

    }

    /// <summary>
    /// Submits the saved CURRENT_LEVEL value as the score to the leaderboard named in GPGSIds,
    /// through PlayGameScript.
    /// </summary>
    public void AddScoreToLeaderboard()
    {
        int currentHighestScore = PlayerPrefs.GetInt("CURRENT_LEVEL");
        PlayGameScript.AddScoreToLeaderboard(GPGSIds.leaderboard_time_shoot_scoreboard, currentHighestScore);
    }
}
