/*
 * Builds every scene of the game in code: Register hands Host one builder per scene name, and each
 * builder makes GameObjects through the helpers below, adds the game's components and wires each
 * button's onClick to a method of a component created just before it. Objects made with active
 * false stay hidden until game code turns them on, and each sprite is a blank one named after its
 * object, so Show output names what is seen. GamePlay builds the largest tree: 80 levels of
 * clocks, the dot, panels, buttons and four trigger walls just outside the play area.
 */
using Facebook.Unity.Example;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the scene files would hold them (art is named blank
/// sprites), with each button wired to what the scene would call.
/// </summary>
public static class Scenes
{
    /// <summary>Distance between two clocks of a level, which stand in a column.</summary>
    public const float ClockSpacing = 200;

    /// <summary>The middle and the size of the play area inside the side walls; a tap presses there.</summary>
    public static readonly Vector3 PlayAreaMiddle = new Vector3(0, 200);
    /// <summary>
    /// Centred on PlayAreaMiddle, the area spans x from -350 to 350 and y from -400 to 800; the
    /// walls in GamePlay sit just outside it.
    /// </summary>
    static readonly Vector2 PlayAreaSize = new Vector2(700, 1200);

    public static void Register()
    {
        Host.Register("Splash", Splash);
        Host.Register("MainMenu", MainMenu);
        Host.Register("LevelSelection", LevelSelection);
        Host.Register("GamePlay", GamePlay);
        // The FacebookMenus scene holds only the SDK's example menus, each on its own root object.
        Host.Register("FacebookMenus", () =>
        {
            Obj("AccessTokenMenu").AddComponent<AccessTokenMenu>();
            Obj("AppEvents").AddComponent<AppEvents>();
            Obj("AppLinks").AddComponent<AppLinks>();
        });
    }

    #region Helpers
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            // Assigning transform.parent keeps the world position, so localPosition is reset
            // afterwards to put the child at its parent's origin.
            g.transform.parent = parent.transform;
            g.transform.localPosition = Vector3.zero;
        }
        // Active is set last; an inactive parent also hides children made active, as with the Exit
        // button under ExitMenu.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each call makes a new Sprite with no texture, so two calls with one name give two different
    /// objects.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static Image Img(string name, GameObject parent = null, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    /// <summary>A hidden panel over the play area, which catches taps on it.</summary>
    static GameObject Panel(string name)
    {
        Image image = Img(name, null, false);
        // Placed and sized over the play area, so a tap at PlayAreaMiddle falls inside the panel
        // once it is shown.
        image.transform.position = PlayAreaMiddle;
        image.size = PlayAreaSize;
        return image.gameObject;
    }

    static Text Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<Text>(); }

    static GameObject Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject g = Img(name, parent, active).gameObject;
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static AudioSource Sound(string name)
    {
        AudioSource source = Obj(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name };
        return source;
    }
    #endregion

    static void Splash()
    {
        Obj("Splash").AddComponent<SplashStory>();
        Obj("PlayGames").AddComponent<PlayGameScript>();
        GameObject dmadObj = Obj("DMAD");
        DMAD dmad = dmadObj.AddComponent<DMAD>();
        dmad.isLog = true;
        dmad.GP_AppId = "ca-app-pub-3940256099942544~3347511713";
        dmad.gPBannerID = "ca-app-pub-3940256099942544/6300978111";
        dmad.gPInterstitialID = "ca-app-pub-3940256099942544/1033173712";
        dmad.gPRewardedID = "ca-app-pub-3940256099942544/5224354917";
        dmad.iOSAppId = "ca-app-pub-3940256099942544~1458002511";
        dmad.iOSBannerID = "ca-app-pub-3940256099942544/2934735716";
        dmad.iOSInterstitialID = "ca-app-pub-3940256099942544/4411468910";
        dmad.iOSRewardedID = "ca-app-pub-3940256099942544/1712485313";
        dmad.FB_BannerID = "IMG_16_9_APP_INSTALL#YOUR_PLACEMENT_ID";
        dmad.FB_InterstitialID = "VID_HD_16_9_46S_APP_INSTALL#YOUR_PLACEMENT_ID";
        dmad.FB_RewardedID = "VID_HD_9_16_39S_APP_INSTALL#YOUR_PLACEMENT_ID";
        dmad.Unity_GameID = "1234567";
        dmad.IronSource_AppKey = "85460dcd";
        dmad.bundleIdentifier = "com.example.clockshoot";
        dmad.FB_URLToShare = "https://play.google.com/store/apps/details?id=com.example.clockshoot";
        dmad.AM_Status = Label("AM_Status", dmadObj);
        dmad.IS_Status = Label("IS_Status", dmadObj);
        dmad.UA_Status = Label("UA_Status", dmadObj);
        dmad.AL_Status = Label("AL_Status", dmadObj);
        dmad.CB_Status = Label("CB_Status", dmadObj);
        dmad.FB_Status = Label("FB_Status", dmadObj);
        Obj("facebook", dmadObj).AddComponent<Ads_Facebook_Script>();
        Obj("admob", dmadObj).AddComponent<Ads_Admob_Script>();
        Obj("ironsource", dmadObj).AddComponent<Ads_IronSource_Script>();
        Obj("unity", dmadObj).AddComponent<Ads_Unity_Script>();
        Obj("applovin", dmadObj).AddComponent<Ads_Applovin_Script>();
        Obj("CB", dmadObj).AddComponent<Ads_Chartboost_Script>();
        GameObject loading = Obj("Loading", dmadObj);
        loading.tag = "Loading";
        Img("LoadingOverlay", loading, false);
        Obj("LockInApps").AddComponent<LockInApps>();
        GameObject reward = Obj("HourlyReward");
        reward.tag = "HourReward";
        reward.AddComponent<HourlyReward>();
        BackgroundMusic music = Obj("BackgroundMusic").AddComponent<BackgroundMusic>();
        music.SoundClip = new AudioClip { name = "Music" };
        // The logo grows once, then sets the music volume.
        ScaleUpDownNew logo = Img("Logo").gameObject.AddComponent<ScaleUpDownNew>();
        // Starting at half size, scales of 1 mean the logo doubles over a time of 1.
        logo.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        logo.xScale = logo.yScale = logo.time = 1;
        logo.ScaleToOnceFlag = logo.callFuncOnEnd = true;
        logo.targetObject = music.gameObject;
        // The function is named by a string, so it has to keep matching the method's name on
        // BackgroundMusic.
        logo.targetFunction = "AdjustMusicVolume";
    }

    static void MainMenu()
    {
        GameObject root = Obj("MainMenu");
        // The menu component comes first because the buttons below take its methods as listeners.
        MainMenuScript menu = root.AddComponent<MainMenuScript>();
        menu.soundOnBtn = Art("SoundOn");
        menu.soundOffBtn = Art("SoundOff");
        menu.starsEarned = Label("Stars", root);
        menu.HourlyRewardTimerText = Label("RewardTimer", root);
        menu.claimRewardBtn = Btn("ClaimReward", root, menu.dailyChallenge, false);
        menu.DailyReward_NotReady = Img("RewardNotReady", root).gameObject;
        menu.soundBtnImg = Btn("Sound", root, menu.soundOnOff).GetComponent<Image>();
        // Play gets a ScaleUpDown with scales of 1.1, time 0.5 and ScaleToFlag set, unlike the
        // logo's one-time ScaleToOnceFlag.
        ScaleUpDown pulse = Btn("Play", root, menu.playBtnPressed).AddComponent<ScaleUpDown>();
        pulse.xScale = pulse.yScale = 1.1f;
        pulse.time = 0.5f;
        pulse.ScaleToFlag = true;
        Btn("RateUs", root, menu.rateUs);
        Btn("MoreFun", root, menu.moreFun);
        Btn("Facebook", root, menu.facebook);
        Btn("Leaderboard", root, menu.ShowLeaderBoard);
        menu.ExitMenu = Img("ExitMenu", root, false).gameObject;
        Btn("Exit", menu.ExitMenu, menu.Exit);
        // The store components sit on their own root object, outside MainMenu.
        GameObject store = Obj("IAP");
        store.AddComponent<IAPManager>();
        IAPModel model = store.AddComponent<IAPModel>();
        Btn("RemoveAds", root, model.CallBuy_RemoveAds);
        // The lambda reads IAPManager.Instance when clicked, not while building, so Instance only
        // has to be set by the first click.
        Btn("Restore", root, () => IAPManager.Instance.RestorePurchases());
    }

    static void LevelSelection()
    {
        GameObject root = Obj("LevelSelection");
        LevelSelectionScript selection = root.AddComponent<LevelSelectionScript>();
        selection.LockImage = Art("Lock");
        selection.StarUnfilled = Art("StarUnfilled");
        selection.StarFilled = Art("StarFilled");
        selection.BossStarUnFilled = Art("BossStarUnFilled");
        selection.BossStarFilled = Art("BossStarFilled");
        selection.soundOnBtn = Art("SoundOn");
        selection.soundOffBtn = Art("SoundOff");
        selection.levels = Obj("Levels", root);
        // Builds Level1 to Level80 under the Levels object; the count matches the 80 levels of
        // GamePlay.
        for (int i = 0; i < 80; i++)
        {
            // A copy per pass is needed because the lambda captures a variable: capturing i itself
            // would pass 80 from every button, while this way Level1 passes 0.
            int n = i;
            GameObject level = Btn("Level" + (i + 1), selection.levels, () => selection.levelSelected(n));
            // Buttons start disabled, and each State child shows the very LockImage object given
            // to the script.
            level.GetComponent<Button>().enabled = false;
            Img("State", level).sprite = selection.LockImage;
        }
        Btn("Back", root, selection.back);
        selection.soundBtnImg = Btn("Sound", root, selection.soundOnOff).GetComponent<Image>();
    }

    static void GamePlay()
    {
        GameObject root = Obj("GameController");
        GameController game = root.AddComponent<GameController>();
        // GetFields lists public fields, so every public Sprite field gets a blank sprite named
        // after the field.
        foreach (var field in typeof(GameController).GetFields())
        {
            if (field.FieldType == typeof(Sprite)) field.SetValue(game, Art(field.Name));
        }
        game.backgroundColors = new[] { new Color(0.2f, 0.6f, 0.9f), new Color(0.9f, 0.4f, 0.3f), new Color(0.3f, 0.8f, 0.5f) };
        game.level = new Level[80];
        for (int i = 0; i < 80; i++)
        {
            // Every fifth level is a boss: i = 4 is Level5 and i = 9 is Level10. Boss levels get
            // two clocks, others three.
            bool boss = (i + 1) % 5 == 0;
            GameObject levelObj = Img("Level" + (i + 1), null, false).gameObject;
            for (int k = 0; k < (boss ? 2 : 3); k++) Clock(levelObj, k, boss);
            game.level[i] = new Level { levelObj = levelObj, isBoss = boss };
        }
        // The dot is an inactive template handed over as DotPrefab, with speed 600, a 20 by 20
        // collider and a Rigidbody2D.
        GameObject dot = Img("Dot", null, false).gameObject;
        dot.AddComponent<MoveDot>().speed = 600;
        dot.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
        dot.AddComponent<Rigidbody2D>();
        game.DotPrefab = dot;
        game.starsParticles = Obj("StarsParticles", null, false);

        game.successPanel = Img("SuccessPanel", null, false).gameObject;
        game.challengeSuccessPanel = Img("ChallengeSuccessPanel", null, false).gameObject;
        // Only the failed and paused panels are full Panels over the play area; the success panels
        // are plain hidden images.
        game.failedPanel = Panel("FailedPanel");
        Btn("Replay", game.failedPanel, game.replay);
        Btn("Revive", game.failedPanel, game.revive);
        Btn("Home", game.failedPanel, game.home);
        // Pause opens the paused panel; its Resume un-pauses and closes it.
        game.pausedPanel = Panel("PausedPanel");
        game.pauseBtn = Btn("Pause", null, () =>
        {
            game.Pause();
            // Visibility is read from Time.timeScale after Pause returns, so the panel shows only
            // if Pause left time stopped.
            game.pausedPanel.SetActive(Time.timeScale == 0);
        }).GetComponent<Image>();
        Btn("Resume", game.pausedPanel, () =>
        {
            game.Pause();
            game.Resume();
        });
        // A second, hidden Home button inside the paused panel is the one handed to homeBtn; the
        // failed panel has its own Home.
        game.homeBtn = Btn("Home", game.pausedPanel, game.home, false);
        Btn("Next", null, game.next);
        Btn("Skip", null, game.skipLevel);
        game.soundBtnImg = Btn("Sound", null, game.soundOnOff).GetComponent<Image>();
        game.starsEarned = Label("Stars", null);
        Sound("Click");
        Sound("win");
        // Side walls round the play area, clear of the clocks.
        Wall(-400, 200, 100, 1400);
        Wall(400, 200, 100, 1400);
        Wall(0, 850, 900, 100);
        Wall(0, -450, 900, 100);
        Obj("EventSystem").AddComponent<EventSystem>();
    }

    static void Clock(GameObject levelObj, int k, bool boss)
    {
        GameObject clock = Img("Clock" + (k + 1), levelObj).gameObject;
        clock.tag = "Clock";
        // Clocks stand at local y 0, 200 and 400 (ClockSpacing times k), so a level's column runs
        // upward from its object.
        clock.transform.localPosition = new Vector3(0, ClockSpacing * k);
        clock.AddComponent<Animator>();
        // The first clock is current, so its collider is off.
        clock.AddComponent<BoxCollider2D>().enabled = k > 0;
        clock.AddComponent<VisitCounter>().size = Clocksize.large;
        // Circle must stay the clock's first child and keep a child named Needle, since ClockClips
        // finds them by GetChild(0) and Find.
        GameObject circle = Img("Circle", clock).gameObject;
        circle.AddComponent<Animator>();
        Img("Needle", circle);
        // A point 60 above the circle's centre, turning with the circle.
        Obj("DotPrefab", circle).transform.localPosition = new Vector3(0, 60);
        clock.AddComponent<ClockClips>();
    }

    static void Wall(float x, float y, float width, float height)
    {
        GameObject wall = Obj("SideWall");
        wall.tag = "SideWall";
        wall.transform.position = new Vector3(x, y);
        BoxCollider2D box = wall.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
    }
}

/// <summary>
/// The two animation clips a clock's scene holds: the needle (Circle) turns clockwise a quarter
/// turn a second times its SpeedMultiplier; the Hide trigger hides the clock (its images and its
/// collider) until the EnableClock trigger shows it again.
/// </summary>
public class ClockClips : MonoBehaviour
{
    /// <summary>
    /// At a SpeedMultiplier of 2 and a 1/60 s frame, the needle turns 90 × 2 / 60 = 3 degrees.
    /// </summary>
    public const float DegreesPerSecond = 90;
    /// <summary>
    /// Kept between frames, so a hidden clock stays hidden until EnableClock fires.
    /// </summary>
    bool hidden;

    void Update()
    {
        Transform circle = transform.GetChild(0);
        float speed = circle.GetComponent<Animator>().GetFloat("SpeedMultiplier");
        // Subtracting from z turns the circle clockwise as seen by the default 2D camera.
        circle.localEulerAngles = new Vector3(0, 0, (circle.localEulerAngles.z - DegreesPerSecond * speed * Time.deltaTime) % 360);
        Animator animator = GetComponent<Animator>();
        // Both triggers are checked every frame in this order, so if both are set at once,
        // EnableClock wins and the clock ends shown.
        foreach (string trigger in new[] { "Hide", "EnableClock" })
        {
            if (!animator.GetBool(trigger)) continue;
            // Resetting the trigger makes each firing act only once.
            animator.ResetTrigger(trigger);
            hidden = trigger == "Hide";
            GetComponent<Image>().enabled = circle.GetComponent<Image>().enabled = circle.Find("Needle").GetComponent<Image>().enabled = !hidden;
        }
        // The clip keeps the collider of a hidden clock off.
        if (hidden) GetComponent<BoxCollider2D>().enabled = false;
    }
}
