// Stand-in for Unity's math types (UnityEngine.Vector2, Vector3, Quaternion, Color, Color32, Bounds,
// Mathf and Random): plain values and arithmetic, no engine behind them.
namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 v, float f) {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }
    }

    /// <summary>
    /// Keeps the rotation as Euler angles in degrees.
    /// </summary>
    public struct Quaternion {
        private Vector3 euler;

        public static Quaternion Euler(Vector3 euler) {
            return new Quaternion { euler = euler };
        }

        public Vector3 eulerAngles {
            // Each angle is only wrapped into 0 to 360, so Euler(100, 0, 0) reads back as (100, 0,
            // 0), where Unity may give an equal rotation such as (80, 180, 180).
            get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); }
        }

        private static float Wrap(float angle) {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public static implicit operator Color(Color32 c) {
            return new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
        }
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds {
        public Vector3 size;
    }

    public static class Mathf {
        public const float Deg2Rad = (float)System.Math.PI / 180f;

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }

        public static float Max(float a, float b) {
            return System.Math.Max(a, b);
        }

        public static float Pow(float f, float p) {
            return (float)System.Math.Pow(f, p);
        }

        public static float Sqrt(float f) {
            return (float)System.Math.Sqrt(f);
        }

        public static float Tan(float f) {
            return (float)System.Math.Tan(f);
        }

        public static int RoundToInt(float f) {
            return (int)System.Math.Round(f, System.MidpointRounding.ToEven);
        }

        public static int CeilToInt(float f) {
            return (int)System.Math.Ceiling(f);
        }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }
}
