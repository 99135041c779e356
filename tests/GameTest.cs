using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at MainMenu, as the start does, and drives it with the start's
/// commands. Web requests stay on this machine.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        foreach (string name in new[] { "http_proxy", "https_proxy" })
            if (Environment.GetEnvironmentVariable(name) == null) Environment.SetEnvironmentVariable(name, "http://127.0.0.1:9");
        Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json"));
    }

    protected GameTest()
    {
        Relaunch();
    }

    /// <summary>A new launch of the game; saved sets the PlayerPrefs an earlier session left.</summary>
    protected static void Relaunch(Action saved = null)
    {
        Host.Reset();
        // A new process would start with an empty translation table, which AdsManagerInfo fills.
        typeof(LangMgr).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(typeof(LangMgr), true));
        UnityEngine.Random.InitState(7);
        if (saved != null) saved();
        Scenes.Register();
        Host.LoadFirstScene("MainMenu");
        Run("wait 0.1");
    }

    /// <summary>Quick race from the menu into a highway scene, the throttle held.</summary>
    protected static TCS_PlayerHandler Drive(string environment = "CityButton")
    {
        Run("click playButton", "click Racingbutton", "click " + environment, "click SelectCar", "wait 3.5", "axis Vertical 1");
        return Find<TCS_PlayerHandler>();
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds; t += Host.FrameTime)
        {
            if (condition()) return true;
            Host.RunFrames(1);
        }
        return condition();
    }

    protected static string Run(params string[] commands)
    {
        return string.Join("\n", commands.Select(Commands.Run));
    }

    protected static GameObject Obj(string name)
    {
        return Host.Objects.First(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        return Host.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static bool Logged(string text)
    {
        return Host.Log.Any(line => line.Contains(text));
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
