// Stand-in for UnityEngine's Debug (engine not available here): lines go to PlayerLoop.Log.
namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            PlayerLoop.Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            // Unity marks warnings with a log type; this stub adds a text prefix instead.
            PlayerLoop.Write("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            PlayerLoop.Write("Error: " + Text(message));
        }
    }
}
