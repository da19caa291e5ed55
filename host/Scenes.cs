// The scene builders: each scene that the code loads, made in code (no engine scene files).
// Menus are in MenuScenes.cs, the tutorial and the levels in LevelScenes.cs.
public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterMenus();
        RegisterLevels();
    }
}
