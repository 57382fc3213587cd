// Stand-in for the Unity engine's value types (UnityEngine): vectors and colours, with the members
// that the game's scripts use.
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return ((Vector3) this).ToString();
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float k)
        {
            return new Vector3(a.x * k, a.y * k, a.z * k);
        }

        public static Vector3 operator *(float k, Vector3 a)
        {
            return a * k;
        }

        public static Vector3 operator /(Vector3 a, float k)
        {
            return new Vector3(a.x / k, a.y / k, a.z / k);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            // Unity's Vector3 text shows x, y and z with fixed decimals. This stub drops z and
            // trailing zeros, so (130, 400, 0) prints as (130, 400).
            return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", x, y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public override string ToString()
        {
            // Unity prints RGBA with alpha and fixed decimals. This stub prints only r, g and b,
            // trimmed, so white prints as rgb(1, 1, 1).
            return string.Format(CultureInfo.InvariantCulture, "rgb({0:0.##}, {1:0.##}, {2:0.##})", r, g, b);
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
