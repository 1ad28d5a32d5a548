// Stand-in for Unity's Time, PlayerPrefs, Screen and Debug (no Unity on these machines).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta, frameTime;
        static bool inFixedStep;

        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float fixedTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Returns the simulated unscaled time from Advance; in Unity it reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        internal static void Reset()
        {
            timeScale = 1f;
            time = fixedTime = unscaledTime = frameDelta = 0f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }

        internal static void Advance(float dt)
        {
            unscaledTime += dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
            frameTime = time;
        }

        internal static void BeginFixedStep()
        {
            fixedTime += fixedDeltaTime;
            time = fixedTime;
            inFixedStep = true;
        }

        internal static void EndFixedStep()
        {
            inFixedStep = false;
            time = frameTime;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held only in memory and Save writes nothing, unlike Unity, which persists prefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the actual screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class Debug
    {
        internal static readonly List<string> errors = new List<string>();

        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            Console.Error.WriteLine("Error: " + message);
        }
        public static void LogException(Exception exception)
        {
            errors.Add(exception.ToString());
            Console.Error.WriteLine(exception);
        }
        /// <summary>
        /// Both draw calls do nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
