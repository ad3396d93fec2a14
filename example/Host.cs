using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine player's part: starts the game at Intro and turns typed commands into taps, touches
/// and frames.
/// </summary>
public static class Host
{
    /// <summary>Where two fingers of a twist and the finger of a drag touch the screen.</summary>
    static Vector2 Middle => new Vector2(Screen.width / 2f, Screen.height / 2f);

    public static void Start(string dataPath, string cachePath)
    {
        Application.persistentDataPath = dataPath;
        Application.temporaryCachePath = cachePath;
        Scenes.Register();
        Player.Load("Intro");
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "tap" when words.Length == 2: Tap(words[1]); break;
            case "drag" when words.Length == 3: Drag(Number(1), Number(2)); break;
            case "twist" when words.Length == 2: Twist(Number(1)); break;
            case "wait" when words.Length == 2: Wait(Number(1)); break;
            case "show": Console.Write(Show()); break;
            case "quit": return false;
            default: Console.WriteLine("commands: tap NAME, drag DX DY, twist DEG, wait S, show, quit"); break;
        }
        return true;
    }

    /// <summary>A button press: the public method of the current scene's script that has it, then a frame.</summary>
    public static void Tap(string method)
    {
        foreach (MonoBehaviour script in Player.sceneObjects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (info == null) continue;
            try { info.Invoke(script, null); }
            catch (TargetInvocationException e) { Player.Fault(script, method, e); }
            Player.Frame();
            return;
        }
        Console.WriteLine("no script in " + Player.currentScene + " has " + method);
    }

    /// <summary>One finger moves dx, dy pixels within one frame.</summary>
    public static void Drag(float dx, float dy)
    {
        Vector2 delta = new Vector2(dx, dy);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = Middle, deltaPosition = delta });
        Player.Frame();
        Input.SetTouches();
    }

    /// <summary>Two fingers turn degrees about their midpoint within one frame.</summary>
    public static void Twist(float degrees)
    {
        const float radius = 200f;
        float radians = degrees * Mathf.Deg2Rad;
        Vector2 before = new Vector2(radius, 0f);
        Vector2 after = new Vector2(radius * (float)Math.Cos(radians), radius * (float)Math.Sin(radians));
        Vector2 mid = Middle;
        Input.SetTouches(
            new Touch { phase = TouchPhase.Moved, position = Offset(mid, after, -1f), deltaPosition = before - after },
            new Touch { phase = TouchPhase.Moved, position = Offset(mid, after, 1f), deltaPosition = after - before });
        Player.Frame();
        Input.SetTouches();
    }

    static Vector2 Offset(Vector2 from, Vector2 by, float sign) => new Vector2(from.x + by.x * sign, from.y + by.y * sign);

    /// <summary>Seconds of frames with no touch.</summary>
    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Player.Frame();
    }

    /// <summary>The current scene, each of its objects and the master volume.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder("scene " + Player.currentScene + "\n");
        foreach (GameObject go in Player.sceneObjects)
        {
            Vector3 at = go.transform.position;
            text.Append(FormattableString.Invariant($"  {go.name}: {(go.activeSelf ? "active" : "inactive")}, at {at.x:0.00} {at.y:0.00}, angle {go.transform.eulerAngles.z:0.0}"));
            if (go.GetComponent<Graphic>() is Graphic graphic) text.Append(FormattableString.Invariant($", alpha {graphic.canvasRenderer.GetAlpha():0.00}"));
            if (go.GetComponent<Image>() is Image image && image.sprite != null) text.Append(", sprite " + image.sprite.name);
            if (go.GetComponent<MeshRenderer>() is MeshRenderer mesh) text.Append(FormattableString.Invariant($", material alpha {mesh.material.color.a:0.00}"));
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) text.Append(FormattableString.Invariant($", audio playing at {audio.volume:0.00}"));
            if (go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying) text.Append(", particles playing");
            text.Append('\n');
        }
        text.Append(FormattableString.Invariant($"master volume {AudioListener.volume:0.00}\n"));
        return text.ToString();
    }
}
