// Stand-in for UnityEngine's Application and RuntimePlatform (engine not available here): scenes are built by the
// builders registered with PlayerLoop.RegisterScene; links and browser calls are printed, not carried out.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7
    }

    public static class Application
    {
        /// <summary>
        /// Always false, even with platform set to an editor value; in Unity it is true inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsWebPlayer;
        public static bool isWebPlayer
        {
            get { return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer; }
        }
        public static string dataPath { get; internal set; } = Environment.CurrentDirectory;
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            if (!PlayerLoop.HasScene(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            PlayerLoop.pendingLevel = name;
        }

        public static float GetStreamProgressForLevel(string levelName)
        {
            return PlayerLoop.HasScene(levelName) ? 1f : 0f;
        }

        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return PlayerLoop.HasScene(levelName);
        }

        public static void OpenURL(string url)
        {
            PlayerLoop.Write("OpenURL: " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            PlayerLoop.Write("ExternalCall: " + functionName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        public static void ExternalEval(string script)
        {
            PlayerLoop.Write("ExternalEval: " + script);
        }

        /// <summary>
        /// Unity ignores Quit in the web player and the editor; here it goes through on any
        /// platform.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.Quit();
        }
    }
}
