using System;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew with no saved PlayerPrefs, in the example's scene, and drives it with
/// the example's commands.
/// </summary>
public abstract class Oyun : IDisposable
{
    protected Oyun()
    {
        PlayerPrefs.DeleteAll();
        Basla("Menu");
    }

    // Starts the scene of that level on the saved PlayerPrefs; what the first two frames log is dropped.
    protected static void Basla(string level)
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Sahne.Kur(level);
        Engine.Frame(Sahne.Adim);
        Debug.lines.Clear();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Sahne.Komut(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // No script may have thrown.
    public void Dispose() => Assert.DoesNotContain(Debug.lines, line => line.Contains("Exception"));
}
