using System;
using System.IO;
using System.Linq;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the example's scenes.</summary>
public class JobTests : Play
{
    /// <summary>
    /// The switch to MainMenu falls between 4.9 and 5.1 seconds after loading, and Scene_0 is
    /// already logged right after the load.
    /// </summary>
    [Fact]
    public void Splash_logs_its_event_and_opens_the_main_menu_after_the_delay()
    {
        Load("Splash");
        Assert.Contains("[Firebase] event Scene_0", Output);
        Host.Wait(4.9f);
        Assert.Equal("Splash", Scene);
        Host.Wait(0.2f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void First_run_writes_the_defaults_once()
    {
        Boot();
        Assert.Equal(1, Pref("IS_SOUND_EFFECTS_ACTIVE"));
        Assert.Equal("0", PlayerPrefs.GetString("STARS_EARNED"));
        Assert.Equal(1, Pref("CURRENT_LEVEL"));
        Assert.Equal("0", PlayerPrefs.GetString("REMOVEADS_PURCHASED"));
        // Two keys are changed and Splash is loaded again, and they must stay 7 and 3, so the
        // first-run defaults do not overwrite saved values on a later load.
        PlayerPrefs.SetInt("STARS_EARNED", 7);
        PlayerPrefs.SetInt("CURRENT_LEVEL", 3);
        Load("Splash");
        Assert.Equal(7, Pref("STARS_EARNED"));
        Assert.Equal(3, Pref("CURRENT_LEVEL"));
    }

    [Fact]
    public void Sound_button_stops_and_starts_the_music_in_each_scene()
    {
        Boot();
        AudioSource music = BackgroundMusic.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Press("Sound");
        Assert.False(music.isPlaying);
        Assert.Equal(0, Pref("IS_SOUND_EFFECTS_ACTIVE"));
        Assert.Equal("SoundOn", SpriteOf("Sound"));
        Press("Play");
        // The muted state carries over to the LevelSelection scene's Sound button.
        Assert.Equal("SoundOn", SpriteOf("Sound"));
        Press("Sound");
        Assert.True(music.isPlaying);
        Assert.Equal("SoundOff", SpriteOf("Sound"));
        // The AudioSource fetched once in MainMenu is still playing in gameplay, so the music
        // object outlives the scene loads.
        Press("Level1");
        Assert.True(music.isPlaying);
        Press("Sound");
        Assert.False(music.isPlaying);
        // The gameplay button names its muted sprite soundOnBtn rather than SoundOn, so each
        // scene's sprite names are checked separately.
        Assert.Equal("soundOnBtn", SpriteOf("Sound"));
    }

    [Fact]
    public void Main_menu_shows_stars_plays_and_exits_through_its_exit_menu()
    {
        Boot();
        PlayerPrefs.SetInt("STARS_EARNED", 12);
        Load("MainMenu");
        Assert.Equal("12", TextOf("Stars"));
        // Escape toggles the exit menu, and the menu holds timeScale at 0 while it is open.
        Host.Key(KeyCode.Escape);
        Assert.NotNull(Find("ExitMenu"));
        Assert.Equal(0, Time.timeScale);
        Host.Key(KeyCode.Escape);
        Assert.Null(Find("ExitMenu"));
        Assert.Equal(1, Time.timeScale);
        Press("Play");
        Assert.Equal("LevelSelection", Scene);
        Load("MainMenu");
        Host.Key(KeyCode.Escape);
        Press("Exit");
        Assert.True(Host.quitting);
    }

    [Fact]
    public void Daily_reward_timer_counts_down_shows_the_claim_and_goes_on_after_a_quit()
    {
        // The same temporary file goes to both NewRun calls, so the second run sees what the first
        // one saved; finally deletes it even when an assertion fails.
        string file = Path.GetTempFileName();
        try
        {
            NewRun(file);
            Boot();
            // A fresh run starts a 24-hour countdown, and booting uses a few seconds of it, hence
            // 5\d.
            Assert.Matches(@"^23 : 59 : 5\d$", TextOf("RewardTimer"));
            Host.Wait(7200, 3600);
            Host.Quit();
            NewRun(file);
            Boot();
            // Two hours passed before the quit, so the second run resumes at 24 − 2 = 22 hours,
            // less boot time, which reads 21 : 59 : 4x or 5x.
            Assert.Matches(@"^21 : 59 : [45]\d$", TextOf("RewardTimer"));
            // Another 79200 seconds makes 7200 + 79200 = 86400, one full day, so the claim button
            // replaces the not-ready state and the timer text is hidden.
            Host.Wait(79200, 3600);
            Assert.NotNull(Find("ClaimReward"));
            Assert.Null(Find("RewardNotReady"));
            Assert.False(Find("RewardTimer").GetComponent<Text>().enabled);
            Press("ClaimReward");
            Load("MainMenu");
            Host.Frame();
            // Claiming restarts the day, so the timer again reads about 23 : 59 : 5x and the claim
            // button is gone.
            Assert.Matches(@"^23 : 59 : 5\d$", TextOf("RewardTimer"));
            Assert.Null(Find("ClaimReward"));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void Daily_challenge_plays_a_random_level_and_its_win_gives_ten_stars()
    {
        Boot();
        // A full day of 86400 seconds makes the claim available, and here claiming starts a
        // gameplay round flagged as the daily challenge.
        Host.Wait(86400, 3600);
        Press("ClaimReward");
        Assert.Equal("GamePlay", Scene);
        Assert.True(GameManager.Instance.isDailyChallenge);
        // Winning it returns to MainMenu instead of a next level, pays 10 stars from the default 0
        // and clears the flag.
        Win();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(10, Pref("STARS_EARNED"));
        Assert.False(GameManager.Instance.isDailyChallenge);
    }

    [Fact]
    public void Level_selection_fills_cleared_levels_opens_the_next_and_locks_the_rest()
    {
        Boot();
        // With CURRENT_LEVEL 9, Level4 and Level9 are filled, Level10 is open but unfilled and
        // Level11 is locked; Levels 5 and 10 use the boss sprites.
        PlayerPrefs.SetInt("CURRENT_LEVEL", 9);
        Press("Play");
        Func<string, string> state = level => Find(level).transform.Find("State").GetComponent<Image>().sprite.name;
        Assert.Equal("StarFilled", state("Level4"));
        Assert.Equal("BossStarFilled", state("Level5"));
        Assert.Equal("StarFilled", state("Level9"));
        Assert.Equal("BossStarUnFilled", state("Level10"));
        Assert.Equal("Lock", state("Level11"));
        Assert.True(Find("Level10").GetComponent<Button>().enabled);
        Press("Level11");
        Assert.Equal("LevelSelection", Scene);
        // Each arrival in LevelSelection shows one interstitial within 0.6 seconds, so going back
        // and pressing Play again raises the count to 2.
        Host.Wait(0.6f);
        Assert.Equal(1, Count("[IronSource] interstitial shown"));
        Press("Back");
        Assert.Equal("MainMenu", Scene);
        Press("Play");
        Host.Wait(0.6f);
        Assert.Equal(2, Count("[IronSource] interstitial shown"));
        Press("Level10");
        // Button Level10 sets currentLevel 9, so currentLevel is one less than the number in the
        // button name.
        Assert.Equal(9, GameManager.Instance.currentLevel);
    }

    [Fact]
    public void A_tap_fires_a_dot_into_the_next_clock_which_becomes_current()
    {
        PlayLevel(1);
        GameObject first = Find("Clock1"), second = Find("Clock2");
        // Level 1 has three clocks. Hitting Clock2 disables Clock1's image, makes Clock2 current
        // with the full-clock sprite and leaves 3 − 1 = 2 clocks.
        TapAt(second);
        Assert.False(first.GetComponent<Image>().enabled);
        Assert.Same(second, CurrentClock);
        Assert.Equal(2, Current.clocks.Count);
        Assert.Equal("BlackFullClockImage_large", second.GetComponent<Image>().sprite.name);
        Assert.Equal(1, Count("Dot collided with clock"));
    }

    [Fact]
    public void A_win_gives_stars_unlocks_reports_the_score_and_loads_the_next_level()
    {
        Boot();
        Press("Play");
        Press("Level2");
        // A win from a fresh start pays 5 stars, saves CURRENT_LEVEL 2 and reports 2 as the score,
        // and play stays in GamePlay with level[2] active.
        Win();
        Assert.Equal(5, Pref("STARS_EARNED"));
        Assert.Equal(2, Pref("CURRENT_LEVEL"));
        Assert.Contains("[Social] score 2 on YOUR_LEADERBOARD_ID reported", Output);
        Assert.Equal("GamePlay", Scene);
        Assert.True(Game.level[2].levelObj.activeSelf);
        Win();
        Assert.Equal(1, Count("[IronSource] interstitial shown"));
        Win();
        Assert.Equal(2, Count("[IronSource] interstitial shown"));
        // With currentLevel set to 79, a win goes to MainMenu rather than loading another level.
        GameManager.Instance.currentLevel = 79;
        Load("GamePlay");
        Win();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void A_dot_into_a_wall_fails_and_revive_slows_the_clocks_replay_and_home_restart()
    {
        PlayLevel(1);
        Miss();
        Assert.NotNull(Find("FailedPanel"));
        // closeNextVideoEarly ends the first rewarded video early, so no revive is given and
        // FailedPanel stays until the second press.
        IronSource.Agent.closeNextVideoEarly = true;
        Press("Revive");
        Assert.Contains("[IronSource] rewarded video shown", Output);
        Assert.NotNull(Find("FailedPanel"));
        Press("Revive");
        Assert.Null(Find("FailedPanel"));
        // A revive halves every clock's animation speed through the Circle Animator's
        // SpeedMultiplier.
        Assert.All(Current.clocks, c => Assert.Equal(0.5f, c.transform.Find("Circle").GetComponent<Animator>().GetFloat("SpeedMultiplier")));
        Win();
        Assert.Equal(5, Pref("STARS_EARNED"));
        Miss();
        Press("Replay");
        Assert.Null(Find("FailedPanel"));
        Assert.Equal(3, Current.clocks.Count);
        Miss();
        Press("Home");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Pause_catches_taps_resume_next_skip_and_home()
    {
        PlayLevel(1);
        Press("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("playSprite", SpriteOf("Pause"));
        Host.Tap();
        Assert.Contains("Clicked on the UI", Output);
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PausedPanel"));
        Assert.Equal("PauseSprite", SpriteOf("Pause"));
        // After resuming, 1.5 idle seconds neither fail the round nor remove a clock.
        Host.Wait(1.5f);
        Assert.Equal(3, Current.clocks.Count);
        Assert.Null(Find("FailedPanel"));
        Press("Next");
        Assert.Equal(1, GameManager.Instance.currentLevel);
        PlayerPrefs.SetInt("STARS_EARNED", 5);
        // Skip is pressed with exactly 5 stars and leaves 0, moving both the saved and the current
        // level to 2.
        Press("Skip");
        Assert.Equal(0, Pref("STARS_EARNED"));
        Assert.Equal(2, Pref("CURRENT_LEVEL"));
        Assert.Equal(2, GameManager.Instance.currentLevel);
        Assert.True(Current.levelObj.activeSelf);
        Press("Pause");
        Press("Home");
        Assert.Equal("MainMenu", Scene);
        // Home from the pause menu restores timeScale 1, so the paused 0 does not carry into the
        // menu.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Banner_is_Facebook_first_AdMob_after_ten_seconds_and_can_be_hidden_and_shown()
    {
        Boot();
        Assert.Equal(1, Count("[AudienceNetwork] banner shown at TOP"));
        Assert.True(DMAD.Instance.isBannerLoaded);
        Host.Wait(10);
        Assert.DoesNotContain("[AdMob] banner loaded", Output);
        DMAD.Instance.HideBanner();
        Assert.Contains("[AudienceNetwork] banner disposed", Output);
        Assert.False(DMAD.Instance.isBannerLoaded);
        DMAD.Instance.ShowBanner();
        Assert.Equal(2, Count("[AudienceNetwork] banner shown"));
        // With remote setting facebook off, AdMob fills in after the ten-second wait: it is absent
        // at 9.9 seconds and present by 10.1.
        RemoteSettings.Set("facebook", "false");
        DMAD.Instance.HideBanner();
        DMAD.Instance.ShowBanner();
        Host.Wait(9.9f);
        Assert.DoesNotContain("[AdMob] banner loaded", Output);
        Host.Wait(0.2f);
        Assert.Contains("[AdMob] banner loaded", Output);
        Assert.True(DMAD.Instance.isBannerLoaded);
    }

    [Fact]
    public void Interstitial_waterfall_shows_the_overlay_and_takes_the_first_network_left_on()
    {
        Boot();
        GameObject overlay = Find("Loading").transform.GetChild(0).gameObject;
        string[] keys = { "IronSource", "UnityAds", "Applovin", "Chartboost", "FaceBook", "Admob" };
        string[] events = { "ironsource_inter", "unity_inter", "applovin_inter", "chartboost_inter", "facebook_inter", "admob_inter" };
        // Each pass turns off the network that just served, so the next Play falls to the next
        // network in list order and logs its own event.
        for (int i = 0; i < keys.Length; i++)
        {
            Press("Play");
            Assert.True(overlay.activeSelf);
            Host.Wait(0.5f);
            Assert.Contains("[Firebase] event " + events[i], Output);
            Assert.False(overlay.activeSelf);
            Press("Back");
            RemoteSettings.Set(keys[i], "false");
        }
        // With all six networks off, the overlay stays up between 2.9 and 3.1 seconds and then
        // hides.
        Press("Play");
        Host.Wait(2.9f);
        Assert.True(overlay.activeSelf);
        Host.Wait(0.2f);
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void Rewarded_waterfall_reaches_the_revive_from_each_network()
    {
        PlayLevel(1);
        string[] keys = { "IronSource", "UnityAds", "Applovin", "Chartboost", "FaceBook", "Admob" };
        string[] events = { "ironsource_rew", "unity_rew", "applovin_rew", "chartboost_rew", "facebook_rew", "admob_rew" };
        // Rewarded revives use the same waterfall: the first network still on serves, and turning
        // it off moves the next revive down the list.
        for (int i = 0; i < keys.Length; i++)
        {
            Miss();
            Press("Revive");
            Assert.Contains("[Firebase] event " + events[i], Output);
            Assert.Null(Find("FailedPanel"));
            RemoteSettings.Set(keys[i], "false");
        }
    }

    [Fact]
    public void Rate_us_and_more_fun_open_their_addresses_with_their_events()
    {
        Boot();
        Press("RateUs");
        Assert.Contains("[Application] open market://details?id=com.example.clockshoot", Output);
        Assert.Contains("[Firebase] event RateUsBtnPressed", Output);
        Press("MoreFun");
        Assert.Contains("[Application] open market://search?q=Sample+Publisher+One&c=apps", Output);
        Assert.Contains("[Firebase] event MoreFunBtnPressed", Output);
        // Switching gameAccount to AUTOBOT changes which publisher More fun searches for.
        DMAD.Instance.gameAccount = GameAccount.AUTOBOT;
        Press("MoreFun");
        Assert.Contains("[Application] open market://search?q=Sample+Publisher+Two&c=apps", Output);
    }

    [Fact]
    public void Facebook_share_logs_in_first_then_shares()
    {
        Boot();
        Press("Facebook");
        Assert.Equal(1, Count("[Facebook] login"));
        Assert.Equal(1, Count("[Facebook] shared https://play.google.com/store/apps/details?id=com.example.clockshoot"));
        // The second share skips the login, so logins stay at 1 while shares reach 2.
        Press("Facebook");
        Assert.Equal(1, Count("[Facebook] login"));
        Assert.Equal(2, Count("[Facebook] shared"));
    }

    [Fact]
    public void Leaderboard_shows_the_score_of_a_win_after_the_sign_in_at_start()
    {
        PlayLevel(2);
        Win();
        Load("MainMenu");
        Press("Leaderboard");
        Assert.Contains("[Social] leaderboards: YOUR_LEADERBOARD_ID 2", Output);
    }

    [Fact]
    public void Remove_ads_is_answered_unpaid_a_paid_one_hides_ads_and_restore_is_Apple_only()
    {
        Boot();
        Assert.Contains("OnInitialized: PASS", Output);
        Press("RemoveAds");
        Assert.Equal(0, Pref("HideAds"));
        UnityPurchasing.PayNextPurchaseForTest();
        // Only the purchase made after PayNextPurchaseForTest sets HideAds, turns on isHideAds and
        // disposes the banner.
        Press("RemoveAds");
        Assert.Equal(1, Pref("HideAds"));
        Assert.True(DMAD.Instance.isHideAds);
        Assert.False(DMAD.Instance.isBannerLoaded);
        Assert.Contains("[AudienceNetwork] banner disposed", Output);
        Press("Restore");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Output);
        // Restore is refused on the default platform and starts once Application.platform is
        // IPhonePlayer.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Press("Restore");
        Assert.Contains("RestorePurchases started ...", Output);
    }

    [Fact]
    public void Scale_tweens_pulse_the_play_button_and_grow_the_logo_then_call_its_end_function()
    {
        Load("Splash");
        Transform logo = Find("Logo").transform;
        // The logo scale is between 0.7 and 0.8 at 0.5 seconds and exactly 1 by 1.1 seconds, and
        // only then does its oncomplete log Volume:1.
        Host.Wait(0.5f);
        Assert.InRange(logo.localScale.x, 0.7f, 0.8f);
        Assert.DoesNotContain("Volume:", Output);
        Host.Wait(0.6f);
        Assert.Equal(1, logo.localScale.x, 3);
        Assert.Contains("Volume:1", Output);
        // Four more seconds pass the splash delay into MainMenu, where the Play button pings-pongs
        // between scales 1 and 1.1 over 60 frames.
        Host.Wait(4);
        Transform play = Find("Play").transform;
        float[] scales = Enumerable.Range(0, 60).Select(i => { Host.Frame(); return play.localScale.x; }).ToArray();
        Assert.InRange(scales.Max(), 1.09f, 1.1f);
        Assert.InRange(scales.Min(), 1f, 1.01f);
    }

    [Fact]
    public void Facebook_example_menus_refresh_the_token_log_an_event_and_get_an_app_link()
    {
        Boot();
        Load("FacebookMenus");
        // Each Host.Gui label is a button of the Facebook example menus, and pressing it must
        // write its own Facebook log line.
        Assert.True(Host.Gui("Refresh Access Token"));
        Assert.Contains("[Facebook] token refresh", Output);
        Assert.True(Host.Gui("Log FB App Event"));
        Assert.Contains("[Facebook] app event", Output);
        Assert.Contains("showing up at https://www.facebook.com/analytics/", Output);
        Assert.True(Host.Gui("Get App Link"));
        Assert.Contains("[Facebook] app link", Output);
    }
}
