// Test helpers: start the example's scenes on a data folder and play them as a player would, through the host driver.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static LevelManager LM => Singleton<LevelManager>.Instance;

    public static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "town-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // Loads Main on the folder (a new game when the folder is new) and lets the delayed loads run.
    public static string StartMain(string folder = null)
    {
        folder = folder ?? NewFolder();
        Host.Reset();
        Host.SetDataFolder(folder);
        Scenes.Register();
        Host.LoadScene("Main");
        Host.Run(2f);
        return folder;
    }

    // An object under the Canvas by path, active or not, e.g. "SelectionPanel/BuildingsPanel".
    public static GameObject UI(string path)
    {
        var t = GameObject.Find("Canvas").transform.Find(path);
        Assert.True(t != null, "no UI object " + path);
        return t.gameObject;
    }

    public static bool Click(string path) => Host.TapButton(UI(path));

    public static bool Click(GameObject parent, string path) => Host.TapButton(parent.transform.Find(path).gameObject);

    public static TowerBtn Tower(int type)
    {
        foreach (var panel in new[] { "BuildingsPanel", "DecorationPanel", "PlantationPanel" })
            foreach (Transform t in UI("SelectionPanel/" + panel).transform)
                if (t.GetComponent<TowerBtn>() != null && t.GetComponent<TowerBtn>().TagNo == type) return t.GetComponent<TowerBtn>();
        throw new Exception("no tower " + type);
    }

    // Tile at [row, column] of the grid (TileIndex is addressed [indexY, indexX]).
    public static TileScript Tile(int x, int y) => LM.TileIndex[y, x];

    // A free tile: away from the blocked areas and the wild trees.
    public static TileScript FreeTile(int n = 0) => Tile(45 + 3 * (n % 4), 5 + 3 * (n / 4));

    // Opens the construction menu, picks the building, taps the tile and confirms: the new building.
    public static Building Build(int type, TileScript tile)
    {
        Assert.True(Click("ConstructionButton"), "construction button");
        var tb = Tower(type);
        var cat = tb.CategoryType;
        Click("SelectionPanel/CategoryBtn" + (cat - 1));
        Assert.True(Host.TapButton(tb.gameObject), "tower " + type);
        Host.Tap(tile.gameObject);
        Assert.True(Click("PlacingObjectPanel/PlaceBtn"), "place");
        Host.Frame();
        var root = LM.BuildingsRoot.transform;
        var placed = root.GetChild(root.childCount - 1);
        Assert.Equal("placedBuilding", placed.name);
        placed.name = "Building" + type + "_" + tile.name;
        return placed.GetComponent<Building>();
    }

    // Taps a building and waits for its panel, which opens a moment later.
    public static void Open(Building b)
    {
        Host.Tap(b.gameObject);
        Host.Run(0.3f, 0.02f);
    }

    // The tutorial: build a farm plane, tap it, plant the first crop. Returns the farm plane.
    public static Building FinishTutorial()
    {
        var farm = Build(29, FreeTile(15));
        Open(farm);
        Assert.True(Click("FarmingPanel/Crop1_Wheat"), "seed");
        Host.Run(0.5f);
        Assert.True(LM.IsTutorial);
        return farm;
    }
}
