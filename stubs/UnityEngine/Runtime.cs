// Stand-in for the Unity engine: time, input, chance, logging and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>One frame is 0.02 s.</summary>
        public static float deltaTime { get { return 0.02f; } }
        /// <summary>One physics step is one frame.</summary>
        public static float fixedDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
    }

    /// <summary>Axes and buttons as the start or a test sets them.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        static readonly HashSet<string> _held = new HashSet<string>();
        static HashSet<string> _heldBefore = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButton(string buttonName) { return _held.Contains(buttonName); }

        /// <summary>True only on the frame the button went down.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName != null && _held.Contains(buttonName) && !_heldBefore.Contains(buttonName);
        }

        public static bool anyKey
        {
            get
            {
                foreach (float value in _axes.Values)
                {
                    if (value != 0)
                    {
                        return true;
                    }
                }
                return _held.Count > 0;
            }
        }

        public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

        public static void SetButton(string buttonName, bool held)
        {
            if (held)
            {
                _held.Add(buttonName);
            }
            else
            {
                _held.Remove(buttonName);
            }
        }

        /// <summary>Lets every axis and button go.</summary>
        public static void Clear()
        {
            _axes.Clear();
            _held.Clear();
        }

        internal static void EndFrame()
        {
            _heldBefore = new HashSet<string>(_held);
        }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static int seed
        {
            set { _random = new System.Random(value); }
        }

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;

        /// <summary>At the end of the frame, destroys every object and builds the level.</summary>
        public static void LoadLevel(int index)
        {
            Engine._levelToLoad = index;
        }
    }
}
