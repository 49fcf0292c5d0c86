// Stand-in for Unity's Time, Input (the pointer, set by the host), Debug (the console log) and
// AsyncOperation.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static Vector3 s_Position;
        internal static bool s_Held, s_Down;

        public static Vector3 mousePosition => s_Position;

        /// <summary>
        /// Only the left button (0) is ever held or pressed here, while Unity also reports buttons
        /// 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;

        internal static void EndFrame()
        {
            s_Down = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture));
        public static void LogWarning(object message) => Host.Write("Warning: " + message);
        public static void LogError(object message) => Host.Write("Error: " + message);

        public static void LogException(Exception exception)
        {
            Host.Exceptions.Add(exception);
            Host.Write("Exception: " + exception);
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
