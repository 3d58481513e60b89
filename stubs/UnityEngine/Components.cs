// Stand-in for the game engine (UnityEngine): plain 2D physics bodies and circle triggers, audio,
// particles, renderers, and blank named placeholders for art and sound.
using System;

namespace UnityEngine
{
    /// <summary>Moves its object by velocity each physics step; no gravity, no drag.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;

        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);

        public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime / mass;
    }

    /// <summary>A circle of a radius around its object; overlaps raise OnTriggerEnter2D on both.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { name = $"{width}x{height}"; }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays a clip for its length in real time and prints "[audio] clip" when it starts.</summary>
    public class AudioSource : Behaviour
    {
        internal static double clock;
        [NonSerialized] double endsAt = -1;

        public AudioClip clip;

        public bool isPlaying => endsAt > clock;

        public void Play()
        {
            if (clip == null) return;
            Console.WriteLine("[audio] " + clip.name);
            endsAt = clock + clip.length;
        }

        public void Stop() => endsAt = -1;

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot != null) Console.WriteLine("[audio] " + oneShot.name);
        }
    }

    /// <summary>Nothing is drawn: playing and stopping change nothing that can be seen here.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }

        public void Stop() { }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
