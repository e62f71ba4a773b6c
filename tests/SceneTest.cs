using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scenes that the example builds and drives them as the example does; sets back the
/// shared state that the tests change.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Scenes.Register();
        GameManager.Scrap = 0;
    }

    public void Dispose()
    {
        Time.timeScale = 1;
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" })
        {
            Engine.SetAxis(axis, 0);
        }
        GameManager.Scrap = 0;
        Engine.QuitRequested = false;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++)
        {
            Engine.Frame();
        }
    }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
    }

    protected static void Touch(string name, string other = "Player")
    {
        Engine.Touch(Find(name), Find(other));
        Engine.Frame();
    }

    protected static void Leave(string name)
    {
        Engine.Leave(Find(name), Find("Player"));
        Engine.Frame();
    }

    protected static GameObject Find(string name, bool active = true)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name && (o.activeSelf || !active));
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static PlayerOxygen Oxygen()
    {
        return Get<PlayerOxygen>("Player");
    }

    protected static AudioSource Sound(int index)
    {
        return AudioManager.inst.AudioList[index];
    }

    /// <summary>
    /// What the scripts write to the console while the action runs.
    /// </summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
