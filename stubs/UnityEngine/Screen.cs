// Stand-in for UnityEngine's Screen, QualitySettings and SystemInfo (engine not available here): plain values that the
// code reads and writes; nothing is shown.
namespace UnityEngine
{
    public static class Screen
    {
        static readonly Resolution[] list =
        {
            Make(800, 600), Make(1024, 768), Make(1280, 720), Make(1280, 800), Make(1366, 768), Make(1600, 900), Make(1920, 1080)
        };

        static Resolution Make(int w, int h)
        {
            Resolution r = new Resolution();
            r.width = w;
            r.height = h;
            return r;
        }

        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool lockCursor { get; set; }
        /// <summary>
        /// Always the last entry of the list (1920 by 1080), whatever SetResolution was given; in
        /// Unity this reports the display's current mode.
        /// </summary>
        public static Resolution currentResolution { get { return list[list.Length - 1]; } }
        public static Resolution[] resolutions { get { return (Resolution[])list.Clone(); } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1024, 768, false);
            lockCursor = false;
        }
    }

    public static class QualitySettings
    {
        static int level = 2;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // Only levels 0 to 2 exist here; in Unity the number of levels comes from the
            // project's quality settings.
            level = Mathf.Clamp(index, 0, 2);
        }

        internal static void Reset()
        {
            level = 2;
        }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; }
        public static int graphicsMemorySize { get; set; }
        public static int graphicsPixelFillrate { get; set; }
        public static int graphicsShaderLevel { get; set; }
        public static int processorCount { get; set; }

        static SystemInfo()
        {
            Reset();
        }

        // The machine's figures as this stand-in reports them; tests set others.
        internal static void Reset()
        {
            supportsImageEffects = true;
            graphicsMemorySize = 512;
            graphicsPixelFillrate = 4000;
            graphicsShaderLevel = 30;
            processorCount = 4;
        }
    }
}
