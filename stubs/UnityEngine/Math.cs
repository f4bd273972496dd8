// Stand-in for the Unity engine (not Unity itself): the value types the game's scripts use.
// System.Numerics does the sums; angles are degrees in Unity's convention (y yaw, x pitch with
// looking down positive, rotations applied z, then x, then y).
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Num.Vector3 n => new Num.Vector3(x, y, z);
        internal float[] axes => new[] { x, y, z };

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.n / d);

        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.n, b.n);
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => new Vector3(Num.Vector3.Reflect(inDirection.n, inNormal.n));
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.n.Length() * to.n.Length();
            return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp(Num.Vector3.Dot(from.n, to.n) / lengths, -1, 1)) * 180 / Math.PI);
        }
        /// <summary>
        /// Unity prints a fixed number of decimals. This stub drops trailing zeros, so a position
        /// prints as (0, 0, 2.8), which the logged sound lines are matched against.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        internal Num.Quaternion q;
        internal Quaternion(Num.Quaternion q) { this.q = q; }

        static Num.Quaternion Turn(float x, float y, float z, float degrees) => Num.Quaternion.CreateFromAxisAngle(new Num.Vector3(x, y, z), degrees * MathF.PI / 180);
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        /// <summary>
        /// A zero forward divides by zero here and gives NaN angles, whereas Unity returns the
        /// identity rotation.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) =>
            Euler(-MathF.Asin(forward.y / forward.n.Length()) * 180 / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI, 0);
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(Num.Vector3.Transform(point.n, rotation.q));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
            }
        }
        static float Degrees(float radians) => ((radians * 180 / MathF.PI) % 360 + 360) % 360;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.n.Length(); }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }
}
