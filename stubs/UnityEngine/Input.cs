// A plain stand-in for Unity's input, screen, time, log and application (UnityEngine): Unity can't
// run here. The start sets the input state for a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        S = 115,
        W = 119
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1000;
        public static int height { get; set; } = 600;
    }

    public static class Time
    {
        public static float deltaTime { get; set; } = 1 / 60f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message as a line on standard output.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The folder the scripts read their data files from.
        /// </summary>
        public static string dataPath { get; set; } = ".";
    }
}
