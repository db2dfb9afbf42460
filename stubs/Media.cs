// A plain stand-in for Unity (Unity itself is not rebuilt): vectors, colours, sprites, text, sound and the microphone device.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float this[int i]
        {
            get => i == 0 ? x : y;
            // Any index other than 0 reads or writes y, where Unity throws.
            set { if (i == 0) x = value; else y = value; }
        }

        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude == 0 ? this : this * (1 / magnitude);

        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class AudioSource : Component
    {
        public int plays;

        /// <summary>
        /// Only counts calls, where Unity plays the clip.
        /// </summary>
        public void Play() => plays++;
    }

    public class AudioClip : Object
    {
        internal float[] samples;
        internal int frequency;

        public bool GetData(float[] data, int offsetSamples)
        {
            // Reading past the end leaves the rest of data unchanged, where Unity wraps around to
            // the clip's start.
            Array.Copy(samples, offsetSamples, data, 0, Math.Min(data.Length, samples.Length - offsetSamples));
            return true;
        }
    }

    // The microphone device: it records into a looping clip whatever level the host puts into it.
    public static class Microphone
    {
        public static float level;
        static AudioClip clip;
        static int recorded;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            // The loop flag is ignored, so recording always wraps around, where Unity stops at the
            // clip's end when loop is false.
            clip = new AudioClip { samples = new float[lengthSec * frequency], frequency = frequency };
            recorded = GetPosition(deviceName);
            return clip;
        }

        public static int GetPosition(string deviceName) =>
            clip == null ? 0 : (int)((long)(Time.realtimeSinceStartup * clip.frequency) % clip.samples.Length);

        internal static void Record()
        {
            if (clip == null) return;
            for (int end = GetPosition(null); recorded != end; recorded = (recorded + 1) % clip.samples.Length) clip.samples[recorded] = level;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color;
    }
}
