// Stand-in for the Unity engine: the player's frame loop and scene loading, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Not an engine class: the part of the player that the host drives. The host fills the scene
    /// table, loads the first scene, runs frames and hears what the game hands outside.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingScene;
        static bool building;
        static long frame;

        /// <summary>Builders by scene name: each makes that scene's objects and wires them.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>What the game hands outside: scene loads, URLs, shares, review requests, exceptions.</summary>
        public static event Action<string> Report;

        public static string currentScene { get; private set; }

        public static IEnumerable<GameObject> sceneObjects => objects.Where(o => !o.destroyed);

        /// <summary>Hands a message to the host.</summary>
        public static void Tell(string message) => Report?.Invoke(message);

        /// <summary>An exception a script's message threw: reported, as the engine logs it.</summary>
        public static void Fault(MonoBehaviour script, string message, Exception e) =>
            Tell("exception in " + script.GetType().Name + "." + message + ": " + (e is TargetInvocationException { InnerException: Exception inner } ? inner : e).Message);

        /// <summary>Destroys every object, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            pendingScene = null;
            currentScene = null;
            frame = 0;
            Input.SetTouches();
            AudioListener.volume = 1f;
        }

        /// <summary>Loads a scene at once, as the player does with the first one.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects)
                if (!go.keptOnLoad) Kill(go);
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            currentScene = scene;
            int first = objects.Count;
            building = true;
            try
            {
                if (scenes.TryGetValue(scene, out Action build)) { build(); Tell("scene loaded: " + scene); }
                else Tell("scene loaded: " + scene + " (not in the scene table: it is empty)");
            }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeSelf)
                    foreach (Component c in go.components.ToList()) Awaken(c);
            DestroyPending();
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, end-of-frame waits, destroys, scene load.</summary>
        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.gameObject.activeSelf && !b.destroyed)
                {
                    b.started = true;
                    if (b.Send("Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            foreach (MonoBehaviour b in Live()) if (Runs(b)) b.Send("Update");
            Resume(c => c.waitingOn == null || c.waitingOn is WaitForSeconds && Now >= c.resumeAt - 1e-6);
            foreach (Graphic g in objects.SelectMany(o => o.components).OfType<Graphic>().ToList()) g.Advance();
            foreach (MonoBehaviour b in Live()) if (Runs(b)) b.Send("LateUpdate");
            Resume(c => c.waitingOn is WaitForEndOfFrame);
            DestroyPending();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static double Now => frame * (double)Time.deltaTime;

        static List<MonoBehaviour> Live() =>
            objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => b.started && !b.destroyed && b.gameObject.activeSelf;

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.lastFrame < frame && ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Step(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeSelf) { c.done = true; return; }
            c.lastFrame = frame;
            try { if (!c.routine.MoveNext()) { c.done = true; return; } }
            catch (Exception e) { c.done = true; Fault(c.owner, "coroutine", e); return; }
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds wait) c.resumeAt = Now + wait.seconds;
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == go) c.done = true;
        }

        /// <summary>Awake and OnEnable for a script, play-on-awake for a sound.</summary>
        internal static void Awaken(Component c)
        {
            if (building || c is not Behaviour b || b.awoken) return;
            b.awoken = true;
            if (b is MonoBehaviour m)
            {
                m.Send("Awake");
                if (!m.destroyed && !pendingDestroys.Contains(m.gameObject)) m.Send("OnEnable");
            }
            if (b is AudioSource source && source.playOnAwake) source.Play();
        }

        static void DestroyPending()
        {
            foreach (Object o in pendingDestroys.ToList())
                if (o is GameObject go) Kill(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            pendingDestroys.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            StopCoroutines(go);
        }
    }
}
