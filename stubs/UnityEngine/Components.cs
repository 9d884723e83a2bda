// Stand-in for Unity's built-in components and assets: plain physics (gravity, box triggers), renderers, materials, audio, particles, textures.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Provides the component and asset types used elsewhere, with physics reduced to per-frame
    /// gravity and axis-aligned box overlaps that raise trigger messages.
    /// </summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        internal static void Step(float deltaTime)
        {
            foreach (var body in Engine.components.OfType<Rigidbody>().ToArray())
            {
                if (body.useGravity && body.gameObject.activeInHierarchy)
                {
                    body.velocity += gravity * deltaTime;
                    body.transform.position += body.velocity * deltaTime;
                }
            }
            var colliders = Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var moving = colliders.Select(c => c.GetComponentInParent<Rigidbody>() != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if ((moving[i] || moving[j]) && Overlap(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                        if (!overlaps.Contains((colliders[i], colliders[j])))
                        {
                            entered.Add((colliders[i], colliders[j]));
                        }
                    }
                }
            }
            overlaps = now;
            foreach (var (a, b) in entered)
            {
                // Every new overlap of two enabled boxes, one having a rigidbody in its parents,
                // sends OnTriggerEnter both ways; Unity also needs a trigger collider and sends
                // OnTriggerExit, which this stub never does.
                a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Clear()
        {
            overlaps.Clear();
        }

        static bool Overlap(Collider a, Collider b)
        {
            var d = a.transform.position + a.center - b.transform.position - b.center;
            var s = (a.size + b.size) * 0.5f;
            return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string propertyName)
        {
            colors.TryGetValue(propertyName, out var value);
            return value;
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material own;

        public Material material
        {
            get { return own ?? (own = sharedMaterial == null ? new Material() : new Material(sharedMaterial)); }
        }

        internal override void OnCopied()
        {
            own = null;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        public bool mute;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Plays nothing, unlike Unity; isPlaying also stays true after Play until Stop instead of
        /// ending with the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class TextAsset : Object
    {
        /// <summary>
        /// Settable here, while Unity's TextAsset.text is read-only.
        /// </summary>
        public string text { get; set; }
    }
}
