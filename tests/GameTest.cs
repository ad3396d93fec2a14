using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh with its own data folder, through the example's scene table.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory("puzzle-test").FullName;
    protected readonly List<string> reports = new List<string>();

    protected GameTest()
    {
        Restart();
        Player.Report += reports.Add;
        Application.persistentDataPath = dataPath;
        Application.temporaryCachePath = Directory.CreateDirectory(Path.Combine(dataPath, "cache")).FullName;
        Scenes.Register();
    }

    public void Dispose()
    {
        Player.Report -= reports.Add;
        Player.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>What a new run of the program starts with: no objects, the game's state unset.</summary>
    protected static void Restart()
    {
        Player.Reset();
        DataScript.data = new DataScript();
        DataScript.introPlayed = false;
    }

    /// <summary>Loads a scene and runs its first frame, where the scripts start.</summary>
    protected static void Open(string scene)
    {
        Player.Load(scene);
        Player.Frame();
    }

    protected static GameObject Find(string name) => Player.sceneObjects.First(o => o.name == name);
    protected static Vector3 At(string name) => Find(name).transform.position;
    protected static float Alpha(string name) => Find(name).GetComponent<Graphic>().canvasRenderer.GetAlpha();
    protected static bool Active(string name) => Find(name).activeSelf;
    protected static bool Playing(string name) => Find(name).GetComponent<AudioSource>().isPlaying;

    /// <summary>Writes the save file through the game's SaveLoad, from the given state.</summary>
    protected static void Saved(int levelSelected, bool soundOn = true, params int[] solved)
    {
        DataScript.data.levelSelected = levelSelected;
        DataScript.data.soundOn = soundOn;
        foreach (int level in solved) UnlockFlag(level).SetValue(DataScript.data, true);
        new GameObject("saver").AddComponent<SaveLoad>().Save();
        Restart();
    }

    /// <summary>What a new run reads back from the save file.</summary>
    protected static void ReadSave()
    {
        Restart();
        new GameObject("loader").AddComponent<SaveLoad>().Load();
    }

    /// <summary>DataScript's unlock flag for a level.</summary>
    protected static FieldInfo UnlockFlag(int level) => typeof(DataScript).GetField($"level{level}Unlocked");

    protected static bool Unlocked(int level) => (bool)UnlockFlag(level).GetValue(DataScript.data);

    /// <summary>Taps a button, then waits out the 0.25 s transition to the scene it loads.</summary>
    protected static void TapAndLoad(string method)
    {
        Host.Tap(method);
        Host.Wait(0.25f);
    }
}
