// Stand-in for the Unity engine: the application, screen, time, touch input and scene loading. The
// host sets what a device would give.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath = ".";
        public static string temporaryCachePath = ".";

        /// <summary>The URL goes to the host.</summary>
        public static void OpenURL(string url) => Player.Tell("URL opened: " + url);
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        /// <summary>The host's fixed step.</summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
        public static Touch GetTouch(int index) => current[index];

        /// <summary>Not an engine member: the host sets the touches of the frames to come.</summary>
        public static void SetTouches(params Touch[] frameTouches) => current = frameTouches;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, the named scene replaces the current one.</summary>
        public static void LoadScene(string sceneName) => Player.pendingScene = sceneName;
    }
}

namespace UnityEngine.iOS
{
    public static class Device
    {
        /// <summary>There is no store here: the request goes to the host.</summary>
        public static bool RequestStoreReview()
        {
            Player.Tell("store review requested");
            return true;
        }
    }
}
