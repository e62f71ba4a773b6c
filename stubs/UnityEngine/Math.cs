// Stand-in for the Unity engine: vectors, rotations, bounds and the maths helpers the scripts call.
using System;
using System.Globalization;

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
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? this * (1 / length) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Comparison here is exact, while Unity's == counts vectors within about 1e-5 of each
        /// other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Keeps the Euler angles, each in 0..360.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Only Euler angles are kept, wrapped to 0..360 and read back as set. Unity stores a
        /// quaternion, so its eulerAngles can come back as another equivalent triple.
        /// </summary>
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        private static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        public Vector3 min { get; }
        public Vector3 max { get; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Max included.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next(16777217) / 16777216.0);

        /// <summary>
        /// Max left out.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do
                {
                    point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (point.magnitude > 1);
                return point;
            }
        }
    }
}
