// Stand-in for the Unity engine: camera, sound, particles, renderers and textures. Nothing is drawn
// or heard; each keeps the state the game and the host read.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The first camera of the loaded objects.</summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// Orthographic: the screen rectangle maps onto the view around the camera. Perspective at
        /// depth 0: the camera's own position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            if (!orthographic) return eye;
            float aspect = (float)Screen.width / Screen.height;
            float x = eye.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = eye.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return new Vector3(x, y, eye.z + position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        /// <summary>There is no sound output; the source only records that it plays.</summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        /// <summary>The master volume.</summary>
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        internal readonly List<ParticleCollisionEvent> delivered = new List<ParticleCollisionEvent>();

        /// <summary>
        /// Not an engine member: stands for the physics the host lacks. The particles hit each
        /// collider given; OnParticleCollision(other) goes to the scripts on this system's object.
        /// </summary>
        public void Collide(GameObject other, params Component[] colliders)
        {
            delivered.Clear();
            foreach (Component c in colliders) delivered.Add(new ParticleCollisionEvent { colliderComponent = c });
            foreach (Component c in gameObject.components.ToArray())
                (c as MonoBehaviour)?.Send("OnParticleCollision", other);
            delivered.Clear();
        }
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent { get; internal set; }
    }

    public static class ParticlePhysicsExtensions
    {
        /// <summary>
        /// Writes the collisions of the current OnParticleCollision call into the first entries
        /// of the list, growing it when needed, and returns their count.
        /// </summary>
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            for (int i = 0; i < ps.delivered.Count; i++)
                if (i < collisionEvents.Count) collisionEvents[i] = ps.delivered[i];
                else collisionEvents.Add(ps.delivered[i]);
            return ps.delivered.Count;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class MeshRenderer : Component
    {
        /// <summary>The renderer's own material.</summary>
        public Material material { get; } = new Material();
    }

    /// <summary>Type only; a blank placeholder stands for the art.</summary>
    public class Sprite : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>There is no renderer, so the screen read is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            System.Array.Clear(pixels);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }
}
