// Stand-in for the Unity engine's GUI, sound, animation, light, camera and renderer
// (UnityEngine): draws are recorded for the start program's `look`, a sound that starts prints
// a line, and the rest only keeps its state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class AudioClip : Object { }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static List<string> drawn = new List<string>();

        static void Add(string what, Rect position, string more)
        {
            drawn.Add(what + " " + position + more + (color.Equals(Color.white) ? "" : " color " + color));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Add("texture " + (image == null ? "none" : image.name), position, "");
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            Add("texture " + (image == null ? "none" : image.name), position, " uv " + texCoords);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Add("label \"" + text + "\"", position, " size " + style.fontSize);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float level = 1;
        public float pitch = 1;

        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

        static string Name(AudioClip c) { return c == null ? "none" : c.name; }

        public void Play()
        {
            Engine.Print("sound " + gameObject.name + ": " + Name(clip));
        }

        /// <summary>
        /// Stop does nothing in this stub, unlike Unity, which halts the clip that is playing.
        /// </summary>
        public void Stop() { }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Print("sound " + gameObject.name + ": " + Name(clip) + (volumeScale == 1 ? "" : " at " + Engine.F(volumeScale)));
        }
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string playing = "";

        public bool Play() { return Play("default"); }
        /// <summary>
        /// Any name is recorded and true returned here, unlike Unity, which returns false when
        /// there is no clip to play.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Live())
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class Material
    {
        public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
