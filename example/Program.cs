/*
 * Runs the game headlessly from standard input. Command-line KEY=VALUE pairs become remote
 * settings before anything loads. Then prefs, scene builders and the Splash scene are set up, and
 * one frame runs at time 0. Each later line becomes a command word and its rest, which Run turns
 * into Host calls. The loop stops at end of input or once Host.quitting is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: registers the game's scenes, starts at Splash and plays from commands typed one a
/// line on standard input. PlayerPrefs are kept in game.prefs in the working folder.
/// </summary>
public static class Program
{
    const string Help = "commands: wait SECONDS [FRAME], tap, press NAME, key NAME, gui LABEL, load SCENE, remote KEY VALUE, pause, resume, show, quit";

    /// <summary>Arguments KEY=VALUE are the remote settings of the last fetch, in force from the start.</summary>
    public static void Main(string[] settings)
    {
        foreach (string setting in settings)
        {
            // A limit of 2 keeps later '=' signs in the value: "a=b=c" sets a to "b=c". An
            // argument with no '=' gives one part and is skipped.
            string[] pair = setting.Split('=', 2);
            if (pair.Length == 2) RemoteSettings.Set(pair[0], pair[1]);
        }
        Host.UsePrefsFile("game.prefs");
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        // The first frame runs at time 0.
        Host.Frame(0);
        Console.WriteLine(Help);
        string line;
        // quitting is tested before ReadLine, so after a quit command the loop ends without
        // waiting for another line.
        while (!Host.quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                // Only bad numbers and missing arguments are caught, such as 'wait' with no number
                // or 'remote' with one word; help is printed and reading goes on, while any other
                // exception ends the program.
                Run(words[0], arg);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("cannot read '" + line + "'. " + Help);
            }
        }
        Host.Quit();
    }

    static void Run(string command, string arg)
    {
        // wait and remote read these space-separated args, while press, key, gui and load take the
        // whole rest, so their names may hold spaces.
        string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode key;
        switch (command)
        {
            case "wait":
                // The optional second number is FRAME, 1/60 when omitted.
                Host.Wait(Number(args[0]), args.Length > 1 ? Number(args[1]) : 1f / 60);
                break;
            case "tap":
                // Taps always land at the middle of the play area, where the hidden panels built
                // by Scenes sit.
                Input.mousePosition = Scenes.PlayAreaMiddle;
                Host.Tap();
                break;
            case "press":
                if (!Host.Press(arg)) Console.WriteLine("no active button named " + arg);
                break;
            case "key":
                // TryParse is case-sensitive here and also accepts numbers: "Space" and "32"
                // parse, "space" does not.
                if (Enum.TryParse(arg, out key)) Host.Key(key);
                else Console.WriteLine("unknown key " + arg);
                break;
            case "gui":
                if (!Host.Gui(arg)) Console.WriteLine("no OnGUI button labelled " + arg);
                break;
            case "load":
                if (!Host.HasScene(arg)) Console.WriteLine("unknown scene " + arg);
                else
                {
                    SceneManager.LoadScene(arg);
                    // One frame runs at once, so the new scene has run a frame before the next
                    // command is read.
                    Host.Frame();
                }
                break;
            case "remote":
                RemoteSettings.Set(args[0], args[1]);
                break;
            case "pause":
            case "resume":
                Host.Pause(command == "pause");
                break;
            case "show":
                Show();
                break;
            case "quit":
                Host.Quit();
                break;
            default:
                Console.WriteLine("unknown command " + command + ". " + Help);
                break;
        }
    }

    /// <summary>
    /// Invariant culture: "0.5" always reads as a half, whatever the system locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Prints the active scene with its active objects, texts, sprites, enabled buttons, playing sounds and scales.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
        foreach (GameObject g in Host.Objects)
        {
            var parts = new List<string>();
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            Button button = g.GetComponent<Button>();
            AudioSource sound = g.GetComponent<AudioSource>();
            if (text && text.enabled) parts.Add("text \"" + text.text + "\"");
            if (image && image.enabled && image.sprite) parts.Add("sprite " + image.sprite.name);
            if (button && button.enabled) parts.Add("button");
            if (sound && sound.isPlaying) parts.Add("playing " + sound.clip.name);
            // Only x is printed, and only when the scale is not exactly one; the Splash logo at
            // its starting half size shows as "scale 0.50".
            if (!g.transform.localScale.Equals(Vector3.one)) parts.Add("scale " + g.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
            Console.WriteLine("  " + g.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
        }
    }
}
