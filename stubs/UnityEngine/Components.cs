// Stand-in for Unity: rendering, physics, audio and camera components. They draw nothing and play no sound;
// bounds are centred on the transform with a size that the scene sets.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class SpriteMask : Renderer
    {
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;

        /// <summary>
        /// The mode is ignored and the force is added to the velocity as is; in Unity an impulse
        /// changes velocity by force over mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Animator : Component
    {
        public float speed = 1f;
    }

    public class Canvas : Component
    {
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    // Plays for its clip's length, or until stopped when it loops.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float end;

        public bool isPlaying => playing && (loop || Time.time < end);

        public void Play()
        {
            playing = true;
            end = Time.time + (clip == null ? 0 : clip.length);
        }

        public void Stop() => playing = false;

        void Awake()
        {
            if (playOnAwake && clip != null)
                Play();
        }
    }

    // Orthographic, on a 960 x 540 pixel screen.
    public class Camera : Component
    {
        public const float width = 960, height = 540;
        public float orthographicSize = 5f;

        float PixelsPerUnit => height / (2 * orthographicSize);

        /// <summary>
        /// Unity's main is the first enabled camera tagged MainCamera; here it is the first Camera
        /// on any active object, and the tag is ignored.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - width / 2) / PixelsPerUnit, (p.y - height / 2) / PixelsPerUnit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x * PixelsPerUnit + width / 2, d.y * PixelsPerUnit + height / 2, d.z);
        }
    }
}
