using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene table: one builder per scene the game loads. A builder makes the scene's objects with
/// the game's scripts on them and wires their fields as the scene file would; fields of the same
/// name in one scene are the same object. There is no art: sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    static Dictionary<string, GameObject> named;
    static Camera mainCamera;

    public static void Register()
    {
        Player.scenes["Intro"] = Intro;
        Player.scenes["MainMenu"] = () => Menu<MainMenuManager>("mainCamera", "transitionPanel", "titleImage", "galleryImage", "extrasImage", "playImage");
        Player.scenes["LevelMenu"] = LevelMenu;
        Player.scenes["ExtrasMenu"] = () => Menu<ExtrasManager>("mainCamera", "transitionPanel");
        Player.scenes["MoreGames"] = () => Menu<MoreGamesManager>("transitionPanel");
        for (int level = 1; level <= 40; level++)
        {
            Player.scenes["ImageScene" + level] = () => Scene<ImageSceneManager>("mainCamera", "transitionPanel");
            Player.scenes["GameScene" + level] =
                level == 1 ? GameScene<GameSetupTutorial, PuzzleMovementTutorial>
                : level == 2 ? GameScene<GameSetupTutorial2, PuzzleMovementTutorial2>
                : level <= 10 ? GameScene<GameSetup1, PuzzleMovement>
                : level <= 20 ? GameScene<GameSetup2, PuzzleMovement2>
                : level <= 30 ? GameScene<GameSetup3, PuzzleMovement3>
                : GameScene<GameSetup4, PuzzleMovement4>;
        }
    }

    /// <summary>The scene's camera, which carries SaveLoad.</summary>
    static void Begin()
    {
        named = new Dictionary<string, GameObject>();
        GameObject camera = new GameObject("mainCamera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        mainCamera = camera.AddComponent<Camera>();
        camera.AddComponent<SaveLoad>();
        named["mainCamera"] = camera;
    }

    /// <summary>A script on its own object, with the AudioSource its taps play.</summary>
    static T Scene<T>(params string[] fields) where T : MonoBehaviour, new()
    {
        Begin();
        return Script<T>(fields);
    }

    static T Script<T>(params string[] fields) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.AddComponent<AudioSource>();
        T script = go.AddComponent<T>();
        Wire(script, fields);
        return script;
    }

    static void Menu<T>(params string[] fields) where T : MonoBehaviour, new()
    {
        Scene<T>(fields);
        Music();
    }

    /// <summary>Each menu scene holds its own music object; its source plays on awake.</summary>
    static void Music()
    {
        GameObject go = new GameObject("music");
        AudioSource source = go.AddComponent<AudioSource>();
        source.playOnAwake = true;
        go.AddComponent<MusicManagerScript>().musicAudio = source;
    }

    /// <summary>Sets each named field to the scene's object of that name, made when first asked for.</summary>
    static void Wire(MonoBehaviour script, IEnumerable<string> fields)
    {
        foreach (string field in fields)
        {
            FieldInfo info = script.GetType().GetField(field);
            info.SetValue(script, Named(field, info.FieldType));
        }
    }

    static object Named(string name, Type type)
    {
        if (type == typeof(Sprite)) return new Sprite { name = "placeholder" };
        if (!named.TryGetValue(name, out GameObject go))
        {
            go = named[name] = new GameObject(name);
            // Planes and the star burst carry what their scripts fetch from them.
            if (name.StartsWith("plane")) go.AddComponent<MeshRenderer>();
            if (name.StartsWith("starParticles")) go.AddComponent<ParticleSystem>();
        }
        if (type == typeof(GameObject)) return go;
        return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null) ?? Add(go, type);
    }

    static object Add(GameObject go, Type type) => typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);

    static void Intro()
    {
        Begin();
        Script<IntroManager>("layer0", "layer1", "layer2", "layer3", "plane0", "plane1", "plane2", "plane3", "starParticles1");
        // The layers wait off screen to the left, each turned its own way, before they slide in.
        for (int i = 0; i < 4; i++)
        {
            named["layer" + i].transform.position = new Vector3(-5f, 0f, 0f);
            named["layer" + i].transform.rotation = Quaternion.Euler(0f, 0f, 40f * (i + 1));
        }
    }

    /// <summary>The level list and a tile for each SetImageN class the game has.</summary>
    static void LevelMenu()
    {
        Menu<LevelMenuManager>("mainCamera", "transitionPanel", "contentObject");
        foreach (Type tile in typeof(SaveLoad).Assembly.GetTypes().Where(t => t.Name.StartsWith("SetImage")).OrderBy(t => t.Name.Length).ThenBy(t => t.Name))
        {
            string level = tile.Name.Substring("SetImage".Length);
            GameObject go = new GameObject("tile" + level);
            go.AddComponent<Image>().sprite = new Sprite { name = "picture" + level };
            object script = Add(go, tile);
            tile.GetField("mainCamera").SetValue(script, mainCamera);
            tile.GetField("m_Sprite").SetValue(script, new Sprite { name = "locked" });
            tile.GetField("ImageButton").SetValue(script, new GameObject("imageButton" + level));
        }
    }

    /// <summary>
    /// A level: its setup and movement scripts, every object field of both wired. The layers start
    /// stacked at the centre; the texts, prompts and win objects start hidden, and only the first
    /// layer button is lit.
    /// </summary>
    static void GameScene<TSetup, TMovement>() where TSetup : MonoBehaviour, new() where TMovement : MonoBehaviour, new()
    {
        Begin();
        Script<TSetup>(ObjectFields<TSetup>());
        Script<TMovement>(ObjectFields<TMovement>());
        named["borderTop"].transform.position = new Vector3(0f, 4f, 0f);
        named["borderBottom"].transform.position = new Vector3(0f, -4f, 0f);
        foreach (var (name, go) in named)
            if (name.EndsWith("Text") || name.EndsWith("Object") || name == "forwardButton" || name.EndsWith("ButtonHighlight") && name != "layer1ButtonHighlight")
                go.SetActive(false);
    }

    static string[] ObjectFields<T>() =>
        typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)).Select(f => f.Name).ToArray();
}
