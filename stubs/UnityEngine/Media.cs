// A plain stand-in for Unity's engine, not Unity: what a renderer, a speaker and the animation
// system would show, kept as state that the start prints. Art and sound are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds { size = size };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Mask : Behaviour { }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour { }
}
