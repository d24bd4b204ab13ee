// Stand-in for the Unity engine's built-in components and assets. Physics is triggers only;
// rendering and animation are records of what was asked, not output; audio is recorded and each clip
// started is printed. Art is blank.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    // A marker: trigger messages of colliders below it reach it too (compound colliders).
    public class Rigidbody : Component { }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public string currentState;
        public void Play(string stateName) { currentState = stateName; }
        /// <summary>
        /// The layer and fixedTime arguments are ignored and only the state name is kept. Unity
        /// starts the state that many seconds in, on the given layer.
        /// </summary>
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) { currentState = stateName; }
        // Every state lasts a second.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = 1f };
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        public bool isPlaying;
        [NonSerialized] public readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();
        public void Play() { isPlaying = clip != null; if (clip != null) Heard(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { if (shot != null) Heard(shot); }

        // Each clip started is printed: the object, the clip and the volume heard.
        void Heard(AudioClip shot)
        {
            played.Add((shot, volume));
            Console.WriteLine($"sound {gameObject.name}: {shot.name} volume {volume * AudioListener.volume:0.##}");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float emissionRate;
        public EmissionModule emission => new EmissionModule(this);
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rate { get => system.emissionRate; set => system.emissionRate = value; }
        }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material instance;
        // A per-renderer copy, as in Unity.
        public Material material
        {
            get => instance ?? (instance = new Material(sharedMaterial));
            set => instance = sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The texture, rect and pivot are dropped, so the sprite holds none of them. Unity's
        /// sprite is cut from that area of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Hard;
    }

    public class Gradient { }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        public int width { get; }
        public int height { get; }
        readonly Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        // The screen is blank: reading it gives black pixels.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height && y + destY < height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width; x++)
                    pixels[(y + destY) * width + x + destX] = Color.black;
        }
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            // The PNG is built without an alpha channel, whatever format the texture was made
            // with. Unity keeps alpha for a format such as RGBA32.
            var builder = BigGustave.PngBuilder.Create(width, height, false);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[(height - 1 - y) * width + x];
                    builder.SetPixel((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), x, y);
                }
            return builder.Save();
        }
    }
}
