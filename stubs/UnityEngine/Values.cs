// Stand-in for the Unity engine: its value types, Random, and the static classes the scripts read
// (time, screen, input, level loading, immediate-mode GUI).
namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public void Normalize() {
            float length = Distance(this, new Vector3());
            this = length > 1e-5f ? this * (1 / length) : new Vector3();
        }

        public override string ToString() {
            return System.FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity {
            get { return new Quaternion(0, 0, 0, 1); }
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Random {
        static int m_Seed;
        static System.Random m_Random = new System.Random();

        public static int seed {
            get { return m_Seed; }
            set { m_Seed = value; m_Random = new System.Random(value); }
        }

        // The maximum is excluded.
        public static int Range(int min, int max) {
            return max <= min ? min : m_Random.Next(min, max);
        }

        // Both ends are included.
        public static float Range(float min, float max) {
            return min + (max - min) * (m_Random.Next(0x1000001) / (float)0x1000000);
        }
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Screen {
        public static int width {
            // Fixed at 800 by 600, where Unity reports the real window size.
            get { return 800; }
        }

        public static int height {
            get { return 600; }
        }
    }

    // Buttons are held through Engine.Held, with the axis value each one gives.
    public static class Input {
        public static bool GetButton(string buttonName) {
            return Engine.Held.ContainsKey(buttonName);
        }

        public static float GetAxis(string axisName) {
            float value;
            // The held value is given at once. Unity smooths keyboard axes toward it, so here the
            // value starts and stops in the same frame as the hold.
            return Engine.Held.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetButtonUp(string buttonName) {
            return Engine.m_HeldBefore.Contains(buttonName) && !GetButton(buttonName);
        }
    }

    public static class Application {
        public static void LoadLevel(int index) {
            Engine.m_LevelToLoad = index;
        }
    }

    public class GUIStyle {
    }

    public static class GUI {
        public static void Label(Rect position, string text, GUIStyle style) {
            // The style is ignored and only the rect and text are recorded, where Unity draws the
            // text with the style.
            Engine.Shown.Add((position, text));
        }

        // A texture is recorded by its name in brackets.
        public static void DrawTexture(Rect position, Texture image) {
            Engine.Shown.Add((position, "[" + image.name + "]"));
        }
    }
}
