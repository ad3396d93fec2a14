// Stand-in for the Unity engine: UI graphics with the alpha their canvas renderer shows.
namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;
        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }

    /// <summary>Type only.</summary>
    public class CanvasGroup : Component { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        float from, to, duration, elapsed = 1f;

        /// <summary>Moves the renderer's alpha from where it is to alpha over duration seconds.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            from = canvasRenderer.GetAlpha();
            to = alpha;
            this.duration = duration;
            elapsed = 0f;
            if (duration <= 0f) canvasRenderer.SetAlpha(alpha);
        }

        internal void Advance()
        {
            if (elapsed >= duration) return;
            elapsed += Time.deltaTime;
            canvasRenderer.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic { }
}
