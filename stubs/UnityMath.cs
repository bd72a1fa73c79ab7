// Stand-in for the Unity engine's math (UnityEngine): Vector2, Vector3, Quaternion, Mathf and
// Random, with the engine's conventions (Euler angles in degrees, applied z, then x, then y).
// System.Numerics does the rotation work.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 n => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)System.Math.Sqrt(sqrMagnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.n * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;

        /// <summary>The angle between two directions in degrees, 0 to 180.</summary>
        public static float Angle(Vector3 a, Vector3 b)
        {
            float m = a.magnitude * b.magnitude;
            return m == 0 ? 0 : Mathf.Rad2Deg * (float)System.Math.Acos(Mathf.Clamp(N.Vector3.Dot(a.n, b.n) / m, -1, 1));
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    /// This stub normalizes the product of two quaternions, unlike Unity's operator, which returns
    /// the plain product.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        N.Quaternion n => new N.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * Mathf.Deg2Rad));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.n, b.n, Mathf.Clamp(t, 0, 1)));

        public static Quaternion Inverse(Quaternion q) => new Quaternion(N.Quaternion.Inverse(q.n));

        /// <summary>b first, then a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(N.Quaternion.Normalize(a.n * b.n));

        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, q.n));

        /// <summary>Angles in degrees from 0 to 360, in the order that Euler takes them.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float ax = (float)System.Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
                float ay = (float)System.Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float az = (float)System.Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180);
        public const float Rad2Deg = 1 / Deg2Rad;
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>min up to max, max left out; min when the two are equal.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}
