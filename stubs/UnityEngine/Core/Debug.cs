// Stand-in for Unity's Debug (not the engine): prints each line, warnings and errors marked.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The log; every line also goes to Host.Log.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) => Write("", message);

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogError(object message) => Write("Error: ", message);

        public static void LogException(Exception exception) => Write("Exception: ", exception);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        private static void Write(string mark, object message)
        {
            string line = mark + message;
            Host.log.Add(line);
            Console.WriteLine(line);
        }
    }
}
