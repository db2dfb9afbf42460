// A plain stand-in for Unity (Unity itself is not rebuilt): the frame loop, time, input, random, scenes and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What Unity's player loop does, called by the host once a frame.
    public static class Engine
    {
        public const float step = 0.02f;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(float when, GameObject obj)> later = new List<(float, GameObject)>();

        public static void Frame()
        {
            Time.Advance();
            Microphone.Record();
            Collider2D.Simulate(Time.deltaTime);
            // Coroutines resume here, before Start and Update, whereas Unity resumes them after
            // Update.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && c.Due() && !c.routine.MoveNext()) coroutines.Remove(c);
            }
            List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour m in live.Where(m => !m.started && m.gameObject.activeInHierarchy))
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (MonoBehaviour m in live.Where(m => m.gameObject.activeInHierarchy)) m.Send("Update");
            foreach (var due in later.Where(d => Time.time >= d.when).ToList())
            {
                later.Remove(due);
                Object.Destroy(due.obj);
            }
            Input.pressed.Clear();
            SceneManager.EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            // Every frame lasts exactly 0.02 s scaled by timeScale, unlike Unity, where frame time
            // varies.
            deltaTime = Engine.step * timeScale;
            time += deltaTime;
            // Unscaled time also moves one fixed step per frame, not with the wall clock as in
            // Unity.
            realtimeSinceStartup += Engine.step;
        }
    }

    public enum KeyCode { None, Return, Escape, Space, A, D, I, J, K, L, S, W }

    public static class Input
    {
        // Set by the host between frames: the keys held down, and those pressed in this frame.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// The float range never returns max here, unlike Unity, whose float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host's builders by scene name: what Unity would read from the scene files.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
            active = new Scene { name = pending };
            pending = null;
            builders[active.name]();
        }
    }
}

namespace Unity.VisualScripting
{
    internal class Placeholder { }
}

namespace UnityEngine.Video
{
    internal class Placeholder { }
}
