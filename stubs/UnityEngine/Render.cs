// Stand-in for the Unity engine (which can't run here): what the game shows and plays. Nothing is
// drawn; renderers keep their state for the host to show, and sounds and GUI boxes are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class GUISkin : Object
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUIText : Component
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound: " + name);
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        public static GUISkin skin;
        internal static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

        /// <summary>Shows the text; it is printed when the box's text changes.</summary>
        public static void Box(Rect position, string text, string style)
        {
            if (shown.TryGetValue(style, out var old) && old == text)
                return;
            shown[style] = text;
            Console.WriteLine("GUI: " + text);
        }

        /// <summary>Flips when a touch of this frame falls inside the rectangle (origin top left, through matrix).</summary>
        public static bool Toggle(Rect position, bool value, string text)
        {
            foreach (var touch in Input.touches)
            {
                var point = new Vector2((touch.position.x - matrix.translation.x) / matrix.scale.x,
                    (Screen.height - touch.position.y - matrix.translation.y) / matrix.scale.y);
                if (position.Contains(point))
                    return !value;
            }
            return value;
        }
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
