/*
 * Exercises NGUI widgets, the example inventory scripts and the TestBullet weapon bench through
 * the GameTest harness. Each test builds objects or loads a scene, drives input with Type, then
 * checks transforms, fill buffers, logs and found objects. The three BetterList fields are shared
 * fill buffers that OnFill appends to, and Quad reads corners back from them. BuildInventory is
 * registered as a scene so that Load runs it like a level.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The NGUI widgets and example inventory scripts that src holds, and the weapon test bench (TestBullet).
public class WidgetTests : GameTest
{
    /// <summary>
    /// OnFill appends rather than overwrites, so these must be cleared between fills (Tiles does
    /// this) or Quad(i) would read an earlier fill's vertices.
    /// </summary>
    readonly BetterList<Vector3> verts = new BetterList<Vector3>();
    readonly BetterList<Vector2> uvs = new BetterList<Vector2>();
    readonly BetterList<Color> cols = new BetterList<Color>();

    // Quad `i` of the last fill as "x,y" corners, then its uvs.
    string Quad(int i)
    {
        // Each quad is four consecutive vertices, so quad i spans indices 4i to 4i+3; Quad(5)
        // reads 20 to 23. Adding 0f turns a negative zero into positive zero, so it prints as 0.
        var r = Enumerable.Range(4 * i, 4);
        return string.Join(" ", r.Select(k => $"{verts[k].x:0.##},{verts[k].y + 0f:0.##}")) + " / " +
            string.Join(" ", r.Select(k => $"{uvs[k].x:0.##},{uvs[k].y:0.##}"));
    }

    /// <summary>
    /// The texture's pixel size is what MakePixelPerfect copies into the scale and what the tiled
    /// sprite's UVs are measured against.
    /// </summary>
    static Material Paint(int width, int height)
    {
        return new Material(Shader.Find("Unlit/Transparent Colored")) { mainTexture = new Texture2D(width, height) };
    }

    [Fact]
    public void UITextureTakesItsTexturesSizeAndFillsOneQuad()
    {
        var texture = new GameObject("Picture").AddComponent<UITexture>();
        texture.transform.localPosition = new Vector3(10.4f, 5.6f, 0);
        texture.transform.localScale = new Vector3(2.6f, 3.2f, 5);
        // With no material yet, the scale is only rounded: 2.6, 3.2, 5 becomes 3, 3, 1. Once the
        // 64 x 32 texture is set, the scale becomes 64, 32, 1 and the position 10.4, 5.6 rounds to
        // 10, 6.
        texture.MakePixelPerfect();
        Assert.Equal(new Vector3(3, 3, 1), texture.transform.localScale);
        texture.material = Paint(64, 32);
        texture.color = Color.red;
        texture.MakePixelPerfect();
        Assert.Equal(new Vector3(64, 32, 1), texture.transform.localScale);
        Assert.Equal(new Vector3(10, 6, 0), texture.transform.localPosition);
        texture.OnFill(verts, uvs, cols);
        Assert.Equal(4, verts.size);
        // Vertices are in local units, a unit square hanging down from the origin, so the 64 x 32
        // scale makes it pixel-sized; the UVs cover the whole texture.
        Assert.Equal("1,0 1,-1 0,-1 0,0 / 1,1 1,0 0,0 0,1", Quad(0));
        Assert.All(cols.buffer.Take(4), c => Assert.Equal(Color.red, c));
    }

    UITiledSprite Tiles(Rect inner, UIAtlas.Coordinates coordinates)
    {
        var tiles = new GameObject("Tiles").AddComponent<UITiledSprite>();
        tiles.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
        tiles.atlas.coordinates = coordinates;
        tiles.material = Paint(64, 64);
        // The private mInner field is written by reflection to choose the tile rect directly,
        // without an atlas sprite.
        typeof(UISprite).GetField("mInner", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tiles, inner);
        tiles.transform.localScale = new Vector3(80, 48, 1);
        verts.Clear();
        uvs.Clear();
        tiles.OnFill(verts, uvs, cols);
        return tiles;
    }

    // A 32 px tile over 80 x 48: three columns (the last cut at half) and two rows (the last cut at half).
    [Fact]
    public void UITiledSpriteTilesTheInnerRectAndCutsTheLastRowAndColumn()
    {
        // Worked case: 80 / 32 = 2.5 gives three columns and 48 / 32 = 1.5 gives two rows, so 6
        // quads and 24 vertices. One column is 32 / 80 = 0.4 units and one row 32 / 48 = 0.67. The
        // cut pieces use 16 px of the 64 px texture, hence the 0.25 and 0.75 UVs.
        Tiles(new Rect(0, 0, 32, 32), UIAtlas.Coordinates.Pixels);
        Assert.Equal(24, verts.size);
        Assert.Equal("0.4,0 0.4,-0.67 0,-0.67 0,0 / 0.5,1 0.5,0.5 0,0.5 0,1", Quad(0));
        Assert.Equal("1,0 1,-0.67 0.8,-0.67 0.8,0 / 0.25,1 0.25,0.5 0,0.5 0,1", Quad(2));
        Assert.Equal("1,-0.67 1,-1 0.8,-1 0.8,-0.67 / 0.25,1 0.25,0.75 0,0.75 0,1", Quad(5));
        string pixels = Quad(5);
        // In texture coordinates this rect is the same 32 px tile of the 64 px texture, so the
        // last quad must match the pixel result exactly.
        Tiles(new Rect(0, 0.5f, 0.5f, 0.5f), UIAtlas.Coordinates.TexCoords);
        Assert.Equal(pixels, Quad(5));

        // A half-pixel tile would need 160 x 96 = 15360 quads. The sprite logs a warning, and the
        // assertion expects between 10000 and 10201 quads.
        Tiles(new Rect(0, 0, 0.5f, 0.5f), UIAtlas.Coordinates.Pixels);
        Assert.Contains(Logs, l => l.StartsWith("Warning: The tiled sprite (\"Tiles\") is too small."));
        Assert.InRange(verts.size / 4, 10000, 10201);
        var blank = Tiles(new Rect(0, 0, 32, 32), UIAtlas.Coordinates.Pixels);
        // With no main texture, OnFill adds no vertices at all.
        blank.material.mainTexture = null;
        verts.Clear();
        blank.OnFill(verts, uvs, cols);
        Assert.Equal(0, verts.size);
    }

    [Fact]
    public void UIViewportSetsTheCameraRectAndSizeFromTwoCorners()
    {
        var main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        var source = main.AddComponent<Camera>();
        source.orthographic = true;
        source.orthographicSize = 384;
        var viewport = new GameObject("Viewport").AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("TopLeft").transform;
        viewport.topLeft.position = new Vector3(-256, 192, 10);
        viewport.bottomRight = new GameObject("BottomRight").transform;
        viewport.bottomRight.position = new Vector3(256, -192, 10);
        // The corners sit at half the camera's vertical extent (192 of 384), so the rect is the
        // central half each way, and fullSize 2 gives size 1.
        viewport.fullSize = 2;
        // One loop step lets the viewport find the MainCamera-tagged camera as its source and
        // apply the corners.
        PlayerLoop.Step();
        Assert.Same(source, viewport.sourceCamera);
        Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), viewport.camera.rect);
        Assert.Equal(1f, viewport.camera.orthographicSize);
    }

    // The NGUI example inventory: a database of three items, a knight that equips two of them (and an unknown id), a
    // button that equips a random one, an equipment slot and a bag of one slot, and a slot with no equipment.
    static void BuildInventory()
    {
        var sword = Kit.Obj("Sword");
        // As a prefab, the sword is instantiated as Sword(Clone) under the hand when it is
        // equipped.
        PlayerLoop.MakePrefab(sword);
        var db = Kit.Add<InvDatabase>("Database");
        db.databaseID = 1;
        db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = sword, minItemLevel = 3, maxItemLevel = 5 });
        db.items.Add(new InvBaseItem { id16 = 1, name = "Shield", slot = InvBaseItem.Slot.Shield });
        db.items.Add(new InvBaseItem { id16 = 2, name = "Boots", slot = InvBaseItem.Slot.Boots });
        var knight = Kit.Add<InvEquipment>("Knight");
        Kit.Add<InvAttachmentPoint>("Hand", knight.transform).slot = InvBaseItem.Slot.Weapon;
        // An ID packs databaseID above bit 16 and id16 below it, so 1 << 16 is the Sword and (1 <<
        // 16) + 1 the Shield. 99 names no database item and is only warned about.
        knight.gameObject.AddComponent<EquipItems>().itemIDs = new[] { 1 << 16, (1 << 16) + 1, 99 };
        Kit.Button("Random", null, "button").AddComponent<EquipRandomItem>().equipment = knight;
        var slot = Kit.Button("WeaponSlot", null, "slot").AddComponent<UIEquipmentSlot>();
        slot.equipment = knight;
        slot.slot = InvBaseItem.Slot.Weapon;
        Kit.Button("NoEquipment", null, "slot").AddComponent<UIEquipmentSlot>().slot = InvBaseItem.Slot.Weapon;
        var bag = Kit.Add<UIItemStorage>("Bag");
        // Two slots are built against a capacity of one, so Bag1 lies past the bag's size.
        bag.maxItemCount = 1;
        for (int i = 0; i < 2; i++)
        {
            var s = Kit.Button("Bag" + i, null, "slot").AddComponent<UIStorageSlot>();
            s.storage = bag;
            s.slot = i;
        }
    }

    [Fact]
    public void TheKnightEquipsItsItemsAndClicksEquipAndMoveThem()
    {
        PlayerLoop.RegisterScene("Inventory", BuildInventory);
        Load("Inventory");
        var knight = Find<InvEquipment>("Knight");
        var sword = knight.GetItem(InvBaseItem.Slot.Weapon);
        Assert.Equal("Sword", sword.baseItem.name);
        Assert.InRange(sword.itemLevel, 3, 5);
        Assert.Equal("Shield", knight.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
        Assert.Contains("Warning: Can't resolve the item ID of 99", Logs);
        // A null result shows EquipItems removes itself once it has equipped the items.
        Assert.Null(Find<EquipItems>("Knight"));
        var hand = GameObject.Find("Hand").transform;
        Assert.Equal(Vector3.zero, hand.Find("Sword(Clone)").localPosition);

        // Pick the sword up; a slot with no equipment and a slot past the bag's size hand it back; the bag takes it.
        Type("click WeaponSlot", "click NoEquipment", "click Bag1");
        Assert.Null(knight.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Null(hand.Find("Sword(Clone)"));
        Type("click Bag0");
        Assert.Same(sword, Find<UIItemStorage>("Bag").GetItem(0));

        var slots = new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Boots };
        var before = slots.Select(knight.GetItem).ToArray();
        Type("click Random");
        // Exactly one slot must differ: the random button equips a single item, replacing whatever
        // that slot held.
        Assert.Single(slots.Where((slot, i) => knight.GetItem(slot) != before[i]));
        Assert.Empty(Errors());
    }

    [Fact]
    public void AnAttachmentPointKeepsOneCopyOfItsPrefab()
    {
        var point = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
        point.transform.position = new Vector3(5, 0, 0);
        var prefab = new GameObject("Axe");
        prefab.transform.position = new Vector3(1, 2, 3);
        PlayerLoop.MakePrefab(prefab);
        // The copy is placed at the point, (5, 0, 0), not at the prefab's (1, 2, 3), and attaching
        // the same prefab again returns the same copy.
        var axe = point.Attach(prefab);
        Assert.Same(axe, point.Attach(prefab));
        Assert.Equal((point.transform, new Vector3(5, 0, 0)), (axe.transform.parent, axe.transform.position));
        point.Attach(null);
        // Destroy takes effect at the end of a frame, so a step must run before the copy reads as
        // null.
        PlayerLoop.Step();
        Assert.True(axe == null && point.Attach(null) == null);
    }

    static int Shots()
    {
        // The tests count shots as live Bullet objects plus BulletMarks objects.
        return Object.FindObjectsOfType(typeof(Bullet)).Length + Object.FindObjectsOfType(typeof(BulletMarks)).Length;
    }

    // OnGUI's buttons are top-left rects: weapons at (10, 10 + 30 i, 100, 20), bullets at (width - 110, 10 + 30 i);
    // `mouse X Y` (bottom-left origin) and a left-button press click them.
    [Fact]
    public void SpaceFiresTheBenchWeaponAtItsIntervalAndItsButtonsSwitchWeaponAndBullet()
    {
        Load("TestBullet");
        Type("hold Space", "wait 0.5", "release Space", "wait 1");
        // Half a second of Space with the default MP9 gives 5 in this count.
        Assert.Equal(5, Shots());
        Assert.NotNull(GameObject.Find("TestBullet/MP9"));

        // The first click is one 30 px row below the 748 used for the first weapon row, so it hits
        // the second weapon; the second click hits the second bullet button; the third hits a
        // weapon button near the bottom edge.
        Type("mouse 60 720", "key Mouse0", "mouse 960 720", "key Mouse0", "mouse 60 20", "key Mouse0");
        Assert.Null(GameObject.Find("TestBullet/MP9"));
        Assert.NotNull(GameObject.Find("TestBullet/Gatling"));
        Type("hold Space", "wait 0.2");
        // The chosen bullet makes the Gatling spawn EnemyBullet clones instead of Bullet clones.
        Assert.NotNull(GameObject.Find("EnemyBullet(Clone)"));
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Type("wait 0.3", "release Space", "wait 1");
        // Half a second of Gatling fire adds 9 to the earlier 5.
        Assert.Equal(5 + 9, Shots());
        Assert.Empty(Errors());
    }

    // The weapon already equipped, clicked again, stays shown; its fire sound, heard (the bench loads the save data,
    // sound on), stops with Space.
    [Fact]
    public void TheBenchKeepsTheWeaponClickedAgainAndItsFireSoundStopsWithSpace()
    {
        UIDatabaseScript.setSoundStatus(0);   // as at a new start, before a database has read the saved game
        Load("TestBullet");
        // Row 0 is the MP9, which is already equipped, so clicking it must leave it shown.
        Type("mouse 60 748", "key Mouse0");
        Assert.NotNull(GameObject.Find("TestBullet/MP9"));
        var sound = Find<AudioSource>("TestBullet/MP9");
        Type("hold Space", "wait 0.5");
        Assert.True(sound.isPlaying && !sound.mute);
        Type("release Space");
        // No wait follows the release, so the sound must stop in the same step that Space is let
        // go.
        Assert.False(sound.isPlaying);
        Assert.Empty(Errors());
    }
}
