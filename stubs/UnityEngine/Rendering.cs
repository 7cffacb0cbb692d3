// Stand-in for Unity's rendering and audio components (UnityEngine.Camera, Renderer, Material,
// SpriteRenderer, Sprite, Texture, Animator, AudioClip, AudioSource). Nothing is drawn or heard:
// art and clips are blank named placeholders, and a sound played is written to the console.
using System.Collections.Generic;

namespace UnityEngine {

    public class Camera : Component {
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; }

        public float aspect {
            get { return (float)Screen.width / Screen.height; }
        }
    }

    public class Renderer : Component {
        public Material material { get; set; } = new Material();

        internal override Component Copy() {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material(material);
            return copy;
        }
    }

    public class Material : Object {
        private readonly Dictionary<string, Texture> textures;

        public Material() {
            textures = new Dictionary<string, Texture>();
        }

        public Material(Material source) {
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value) {
            textures[name] = value;
        }
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }

        public Bounds bounds {
            get {
                Vector3 size = sprite.bounds.size;
                Vector3 scale = transform.localScale;
                return new Bounds { size = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) };
            }
        }
    }

    public class Sprite : Object {
        public Bounds bounds { get; set; }
    }

    public class Texture : Object {
    }

    public class Animator : Component {
        /// <summary>
        /// No animation is played here.
        /// </summary>
        public void SetTrigger(string name) {
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Component {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }

        public void Play() {
            System.Console.WriteLine("sound: " + clip.name);
        }
    }
}
