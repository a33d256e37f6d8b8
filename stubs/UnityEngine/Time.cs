// Stands in for Unity's engine: Time, Screen and Application.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_Unscaled;
        internal static double s_FixedTime;
        internal static double s_LevelLoadTime;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;

        // Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
        public static float time => (float)(s_InFixedStep ? s_FixedTime : s_Time);
        public static float deltaTime => s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        /// <summary>
        /// This is the stored unscaled frame time, equal to unscaledTime and changing only when it
        /// is assigned, whereas Unity's reads the real clock on every call, even within a frame.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoadTime);
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = s_LevelLoadTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, unlike Unity, which reports the real screen or
        /// window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static string identifier => "com.example.bingo";

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        // A setting (BINGO_PERSISTENT_DATA_PATH) can move it; read on every get. It exists, as on a device.
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("BINGO_PERSISTENT_DATA_PATH");
                string path = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "BingoPersistent") : env;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Here the URL is only logged, unlike Unity, which hands it to the platform to open.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Log("open url: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log(Text(message));
        public static void LogWarning(object message) => EngineHost.Log("warning: " + Text(message));
        public static void LogError(object message) => EngineHost.Log("error: " + Text(message));
        public static void LogException(Exception e) => EngineHost.Log("error: " + e);

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }
}
