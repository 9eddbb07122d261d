// Stand-in for the Unity engine (which can't run here): the vector, rotation, colour and rectangle
// values and the maths that the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        /// <summary>
        /// Any axis other than 0 or 1 reads z here, unlike Unity, which throws for an index outside
        /// 0 to 2.
        /// </summary>
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>Keeps the rotation as Euler angles in degrees, which is what the game turns by.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public Quaternion(float x, float y, float z, float w)
        {
            const float degrees = 57.29578f;
            eulerAngles = new Vector3((float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * degrees,
                (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * degrees,
                (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * degrees);
        }

        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// The angles are kept as given, so eulerAngles can read negative or past 360, unlike
        /// Unity, which reads them back within 0 to 360.
        /// </summary>
        public static Quaternion Euler(Vector3 angles) => new Quaternion { eulerAngles = angles };
    }

    /// <summary>A translation and a scale, all that the GUI layout uses.</summary>
    public struct Matrix4x4
    {
        internal Vector3 translation, scale;

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, whose TRS matrix also
        /// rotates.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) =>
            new Matrix4x4 { translation = position, scale = scale };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    /// <summary>A GUI rectangle, origin top left.</summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }
}
