using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with the example's scenes, and reads what the game and
/// the stand-ins print.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        NewRun();
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>A fresh start of the program: the engine, the SDKs and the game's statics.</summary>
    protected static void NewRun(string prefsFile = null)
    {
        Host.Reset();
        if (prefsFile != null) Host.UsePrefsFile(prefsFile);
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Register();
        Input.mousePosition = Scenes.PlayAreaMiddle;
    }

    protected string Output { get { return output.ToString(); } }
    protected int Count(string text) { return Regex.Matches(Output, Regex.Escape(text)).Count; }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static string SpriteOf(string name) { return Find(name).GetComponent<Image>().sprite.name; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static void Press(string name) { Assert.True(Host.Press(name), "no active button " + name); }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Splash, then the main menu.</summary>
    protected static void Boot()
    {
        Load("Splash");
        Host.Wait(5.1f);
        Assert.Equal("MainMenu", Scene);
    }

    /// <summary>From the main menu through the level selection into a level (1 is the first).</summary>
    protected static void PlayLevel(int n)
    {
        Boot();
        Press("Play");
        Press("Level" + n);
        Assert.Equal("GamePlay", Scene);
    }

    protected static GameController Game { get { return Find("GameController").GetComponent<GameController>(); } }
    protected static Level Current { get { return Game.level[GameManager.Instance.currentLevel]; } }
    protected static GameObject CurrentClock { get { return Current.clocks[Current.currentClock]; } }

    /// <summary>Runs frames until the current needle points at the target, taps, and lets the dot fly.</summary>
    protected static void TapToward(Vector3 target)
    {
        Transform circle = CurrentClock.transform.Find("Circle");
        for (int i = 0; i < 1200; i++)
        {
            Vector3 to = (target - circle.position).normalized, up = circle.up;
            if (up.x * to.x + up.y * to.y > 0.999f) break;
            Host.Frame();
        }
        Host.Tap();
        Host.Wait(1.5f);
    }

    protected static void TapAt(GameObject clock) { TapToward(clock.transform.position); }

    /// <summary>Fails the level: the dot flies into the left wall.</summary>
    protected static void Miss() { TapToward(CurrentClock.transform.position + new Vector3(-1000, 0)); }

    /// <summary>Visits the clocks until one is left: the level is won.</summary>
    protected static void Win()
    {
        Level level = Current;
        for (int i = 0; i < 6 && level.clocks.Count > 1; i++)
        {
            GameObject current = level.clocks[level.currentClock];
            TapAt(level.clocks.First(c => c != current));
        }
        Assert.Single(level.clocks);
    }
}
