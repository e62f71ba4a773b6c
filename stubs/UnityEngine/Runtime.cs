// Stand-in for the Unity engine: logging, input, cursor, time, quitting, coroutines and the
// serialization attribute.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists here; Unity's KeyCode names every key.
        /// </summary>
        Escape
    }

    /// <summary>
    /// What the host sets through Engine: the axes held and the keys pressed in this frame.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>
        /// Returns the set value at once, whereas Unity smooths keyboard-driven axes toward their
        /// input over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
