// Stand-in for the Unity engine, not the engine itself: vectors, rotations about z, colours, and
// the engine's clock, random numbers and keys.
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
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 left => new Vector3(-1, 0);
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            var m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }

        public override string ToString() => $"({x:0.0}, {y:0.0})";
    }

    // Only a rotation about z, in degrees: enough for a 2D game.
    public struct Quaternion
    {
        internal float angle;
        /// <summary>
        /// Here default is the identity; in Unity default(Quaternion) is all zeros and not a valid
        /// rotation.
        /// </summary>
        public static Quaternion identity => default;

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) => new Quaternion
        {
            angle = (float)((System.Math.Atan2(toDirection.y, toDirection.x) - System.Math.Atan2(fromDirection.y, fromDirection.x)) * 180 / System.Math.PI)
        };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)System.Math.Sin(f);
        public static float Cos(float f) => (float)System.Math.Cos(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? minInclusive + rng.Next(maxExclusive - minInclusive) : minInclusive;
        // Both bounds are in.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (rng.Next(0x1000001) / (float)0x1000000);
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { X, Z }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key.ToString().ToLowerInvariant());
        /// <summary>
        /// A name no key has gives false here; Unity throws an ArgumentException for an unknown key
        /// name.
        /// </summary>
        public static bool GetKey(string name) => Engine.keys.Contains(name);
    }
}
