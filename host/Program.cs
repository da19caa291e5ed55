// The start: plays the engine player's part. It registers a builder for each scene, loads StartMenu (or the scene
// named on the command line), runs the player loop and takes typed commands from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Help = "commands: click NAME | hover NAME | key K | hold K|NAME | release K|NAME | mouse X Y | wait SECONDS | show | prefs | scene | quit";

    public static int Main(string[] args)
    {
        PlayerLoop.PrefsPath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "tps-game", "prefs.txt");
        PlayerLoop.BundleRoot = AppContext.BaseDirectory;
        Scenes.RegisterAll();
        PlayerLoop.LoadScene(args.Length > 0 ? args[0] : "StartMenu");
        PlayerLoop.Run(0.1f);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Command(line.Trim())) break;
        }
        PlayerLoop.Quit();
        return 0;
    }

    // Carries out one typed command; false on quit.
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "quit":
                return false;
            case "click":
            case "hover":
                var go = FindAny(arg);
                if (go == null) { Console.WriteLine("no object named '" + arg + "'"); return true; }
                if (words[0] == "click") UICamera.Click(go); else UICamera.Hover(go, true);
                PlayerLoop.Run(0.1f);
                break;
            case "key":
            case "hold":
            case "release":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key))
                {
                    // hold NAME / release NAME: NGUI's press on the object held, then its release (and click).
                    var pressed = words[0] == "key" ? null : FindAny(arg);
                    if (pressed == null) { Console.WriteLine("no key or object '" + arg + "'"); return true; }
                    if (words[0] == "hold") { UICamera.Hover(pressed, true); UICamera.Press(pressed, true); } else UICamera.Release(pressed);
                    PlayerLoop.Step();
                    return true;
                }
                if (words[0] != "release") PlayerLoop.SetKey(key, true);
                PlayerLoop.Step();
                if (words[0] != "hold") { PlayerLoop.SetKey(key, false); PlayerLoop.Step(); }
                break;
            case "mouse":
                var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float x, y;
                if (xy.Length != 2 || !float.TryParse(xy[0], out x) || !float.TryParse(xy[1], out y)) { Console.WriteLine("mouse X Y"); return true; }
                var old = Input.mousePosition;
                PlayerLoop.AddMouseDelta(x - old.x, y - old.y);
                PlayerLoop.SetMousePosition(new Vector3(x, y, 0));
                PlayerLoop.Step();
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, out seconds)) { Console.WriteLine("wait SECONDS"); return true; }
                PlayerLoop.Run(seconds);
                break;
            case "show":
                Show();
                break;
            case "prefs":
                Console.WriteLine(File.Exists(PlayerLoop.PrefsPath) ? File.ReadAllText(PlayerLoop.PrefsPath) : "(no saved data)");
                break;
            case "scene":
                Console.WriteLine(Application.loadedLevelName);
                break;
            default:
                Console.WriteLine("unknown command '" + words[0] + "'; " + Help);
                break;
        }
        return true;
    }

    // An active object by name or by path ("Panel/Button").
    public static GameObject FindAny(string name)
    {
        var go = GameObject.Find(name);
        if (go != null || !name.Contains("/")) return go;
        string root = name.Split('/')[0];
        var top = GameObject.Find(root);
        var t = top == null ? null : top.transform.Find(name.Substring(root.Length + 1));
        return t == null ? null : t.gameObject;
    }

    // What the screen shows: the active labels' texts and sprites' names.
    public static void Show()
    {
        foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType(typeof(UIWidget)).Cast<UIWidget>())
        {
            if (!w.enabled || w.color.a == 0) continue;
            var label = w as UILabel;
            var sprite = w as UISprite;
            if (label != null && !string.IsNullOrEmpty(label.text))
                Console.WriteLine("  " + PathOf(w.transform) + ": \"" + label.text + "\"");
            else if (sprite != null)
                Console.WriteLine("  " + PathOf(w.transform) + ": [" + sprite.spriteName + "]");
            // A slider beside its foreground sprite: its value and, when it takes presses, where it lies on screen.
            var slider = w.transform.parent == null ? null : w.transform.parent.GetComponent<UISlider>();
            if (sprite != null && slider != null && slider.foreground == w.transform)
            {
                Rect r = slider.screenRect;
                Console.WriteLine("  " + PathOf(slider.transform) + ": slider " + slider.sliderValue.ToString("0.00")
                    + (slider.collider == null ? "" : " (mouse x " + r.xMin + ".." + r.xMax + ", y " + (r.yMin + r.height / 2) + ")"));
            }
        }
        // The OnGUI buttons drawn, with where to point the mouse (pixels from the bottom left) to click them.
        foreach (var b in GUI.Buttons())
            Console.WriteLine("  button \"" + b.Value + "\": mouse " + (b.Key.xMin + b.Key.width / 2) + " " + (Screen.height - b.Key.yMin - b.Key.height / 2));
        // The weapon bench's weapons shown.
        foreach (TestBullet t in UnityEngine.Object.FindObjectsOfType(typeof(TestBullet)))
            Console.WriteLine("  bench: " + string.Join("+", t.weapons.Where(w => w.gameObject.active).Select(w => w.name)) + " shown");
        // A level's bullet-time overlay on the camera, while it is shown.
        foreach (BulletTimeManager b in UnityEngine.Object.FindObjectsOfType(typeof(BulletTimeManager)))
            if (b.timePlane != null && b.timePlane.active) Console.WriteLine("  bullet-time overlay shown");
        // A level's player: the character playing.
        foreach (Player p in UnityEngine.Object.FindObjectsOfType(typeof(Player)))
            Console.WriteLine("  player: " + p.gameObject.name.Replace("(Clone)", ""));
        // MainMenu's character model: the one shown, the weapon in its hand (by the weapon's own flag, as Unity 3.5's
        // per-object active shows it under a switched-off hand) and how far it is turned.
        foreach (MilitaryRankAndEquipScript m in UnityEngine.Object.FindObjectsOfType(typeof(MilitaryRankAndEquipScript)))
            foreach (var c in m.character.Where(c => c.gameObject.active))
            {
                var hand = c.Find("Bip01/Bip01 R Hand");
                var held = MenuParts.Weapons.Where(n => hand != null && hand.Find(n) != null && hand.Find(n).gameObject.active);
                Console.WriteLine("  model: " + c.name + " holding " + (held.Any() ? string.Join("+", held) : "nothing")
                    + ", turned " + Mathf.RoundToInt(c.eulerAngles.y) + "°");
            }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
