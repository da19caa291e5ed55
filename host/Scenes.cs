// The scene builders: each scene that the code loads, made in code (no engine scene files).
// Menus are in MenuScenes.cs and MenuMainMenu.cs, the levels in LevelScenes.cs and LevelParts.cs, the tutorial in
// LevelTutorial.cs.
public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterMenus();
        RegisterLevels();
    }
}
