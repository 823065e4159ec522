/*
 * Drives the game through the shared Play harness by setting PlayerPrefs or game state, booting or
 * loading scenes, pressing buttons and advancing the host clock, then checks saved values, scene
 * objects and logged output. Each test sets its preferences before acting because the outcomes
 * depend on them.
 */
using System;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void Skip_needs_five_stars()
    {
        PlayLevel(1);
        // Four is one short of the five stars needed, so Skip must change neither the stars nor
        // either level value.
        PlayerPrefs.SetInt("STARS_EARNED", 4);
        Press("Skip");
        Assert.Equal(4, Pref("STARS_EARNED"));
        Assert.Equal(0, GameManager.Instance.currentLevel);
        Assert.Equal(1, Pref("CURRENT_LEVEL"));
    }

    [Fact]
    public void HideAds_stops_banners_and_interstitials_but_the_request_is_logged()
    {
        PlayerPrefs.SetInt("HideAds", 1);
        Boot();
        Host.Wait(10);
        Press("Play");
        Host.Wait(3);
        Assert.DoesNotContain("banner shown", Output);
        Assert.DoesNotContain("banner loaded", Output);
        Assert.DoesNotContain("interstitial shown", Output);
        Assert.Contains("[Firebase] event AdRequested", Output);
    }

    [Fact]
    public void Reward_timer_after_a_pause_takes_off_the_time_away_and_is_due_when_it_was_longer_than_what_was_left()
    {
        Boot();
        Host.Wait(68400, 3600);
        Host.Pause(true);
        // GameOff holds a tick count. Setting it one hour back while paused makes resuming count
        // an hour away, which takes the timer to just under four hours.
        PlayerPrefs.SetString("GameOff", (DateTime.Now.Ticks - TimeSpan.TicksPerHour).ToString());
        Host.Pause(false);
        Host.Frame();
        Assert.StartsWith("03 : 59 : 5", TextOf("RewardTimer"));
        Assert.Null(Find("ClaimReward"));
        Host.Pause(true);
        // Five hours away is more than the time left, so the reward becomes due.
        PlayerPrefs.SetString("GameOff", (DateTime.Now.Ticks - 5 * TimeSpan.TicksPerHour).ToString());
        Host.Pause(false);
        Host.Frame();
        Assert.NotNull(Find("ClaimReward"));
        Assert.True(Find("HourlyReward").GetComponent<HourlyReward>().isRewardReady);
    }

    [Fact]
    public void A_boss_clock_takes_two_visits_before_it_hides()
    {
        Boot();
        GameManager.Instance.currentLevel = 4;
        Load("GamePlay");
        Assert.True(Current.isBoss);
        GameObject first = Find("Clock1"), second = Find("Clock2");
        // Tapping the second clock first leaves the first clock visible with one visit counted.
        TapAt(second);
        Assert.True(first.GetComponent<Image>().enabled);
        Assert.Equal(1, first.GetComponent<VisitCounter>().visitCounter);
        Assert.Equal("whiteBossClockImage_large", first.GetComponent<Image>().sprite.name);
        Assert.Equal(2, Current.clocks.Count);
        TapAt(first);
        Assert.Equal("blackBossClockImage_large", first.GetComponent<Image>().sprite.name);
        Assert.Same(first, CurrentClock);
        // This tap is the second visit, so the first clock hides and the stars reach five.
        TapAt(second);
        Assert.False(first.GetComponent<Image>().enabled);
        Assert.Equal(5, Pref("STARS_EARNED"));
    }

    [Fact]
    public void Singletons_keep_the_first_copy_but_background_music_keeps_the_newest()
    {
        Boot();
        SoundManagerOld sound = SoundManagerOld.Instance;
        BackgroundMusic music = BackgroundMusic.Instance;
        DMAD dmad = DMAD.Instance;
        // The duplicate is added before the reload so that one frame later it can be checked as
        // destroyed.
        SoundManagerOld copy = new GameObject().AddComponent<SoundManagerOld>();
        Load("Splash");
        Host.Frame();
        Assert.False(copy);
        Assert.Same(sound, SoundManagerOld.Instance);
        Assert.Same(dmad, DMAD.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DMAD>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<HourlyReward>());
        // Unity reports a destroyed object as false, so the old music object is gone and a newer
        // playing instance replaced it.
        Assert.False(music);
        Assert.NotSame(music, BackgroundMusic.Instance);
        Assert.True(BackgroundMusic.Instance.GetComponent<AudioSource>().isPlaying);
    }
}
