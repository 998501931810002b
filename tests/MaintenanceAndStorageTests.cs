// Jobs 11 (decay, maintain, clean up), 12 (move, rotate, store) and 14 (storage sale), played on Main through the host driver.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests build type 3, type 2 and type 31 buildings to decay, move, store and sell them, restarting
/// on the same folder to check that each change was saved.
/// </summary>
public class MaintenanceAndStorageTests
{
    /// <summary>
    /// Looks up the Storage singleton on each use.
    /// </summary>
    static Storage St => Singleton<Storage>.Instance;

    // A new game past the tutorial.
    static string NewGame()
    {
        var folder = Play.StartMain();
        Play.FinishTutorial();
        return folder;
    }

    static Building Find(int type) =>
        Play.LM.BuildingsRoot.transform.Cast<Transform>().Select(t => t.GetComponent<Building>()).FirstOrDefault(b => b.BuildingType == type);

    /// <summary>
    /// Joins base tile names in list order; FreeTile(0) gives
    /// "Object4505,Object4506,Object4605,Object4606".
    /// </summary>
    static string Tiles(Building b) => string.Join(",", b.baseTiles.Select(t => t.name));

    // Long-press the building, optionally drag it onto a tile, and let go: the delete panel opens.
    static void Move(Building b, TileScript to = null)
    {
        // A 0.6 s long press picks the building up and puts the manager in GameState.Building.
        Host.LongPress(b.gameObject, 0.6f);
        Assert.Equal(LevelManager.GameState.Building, Play.LM._GameState);
        if (to != null)
        {
            Host.MoveTo(to.gameObject);
            Host.Frame();
            // Over free tiles the first footprint tile of the drag preview is white; over a taken
            // tile it turns red.
            Assert.Equal(Color.white, b.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color);
        }
        Host.Release();
        // 0.3 s of 0.02 s frames lets the drop complete before DeleteObjectPanel is checked.
        Host.Run(0.3f, 0.02f);
        Assert.True(Play.UI("DeleteObjectPanel").activeSelf);
    }

    static void Store(Building b)
    {
        Move(b);
        Assert.True(Play.Click("DeleteObjectPanel/StoreBtn"));
        Host.Run(0.3f);
    }

    /// <summary>
    /// Items are named StorageItem plus a two-digit type; ?. returns null once the item is gone.
    /// </summary>
    static StorageItem Item(string name) => St.BuildingStorageParent.transform.Find(name)?.GetComponent<StorageItem>();

    static string Qty => St.spinnerQtyText.text;

    static Button SellBtn => Play.UI("StoragePanel/ConfirmationPopup/ConfirmSellButton").GetComponent<Button>();

    static void OpenSell(string name)
    {
        Assert.True(Play.Click("RightBottomButtons/StorageButton"));
        Assert.True(Host.TapButton(Item(name).gameObject));
        Assert.True(Play.UI("StoragePanel/ConfirmationPopup").activeSelf);
    }

    static bool Spin(bool plus) => Play.Click("StoragePanel/ConfirmationPopup/" + (plus ? "PlusBtn" : "MinusBtn"));

    [Fact]
    public void DecayingBuildingTurnsPartialThenCompleteMaintainRestoresItAndCleanUpRemovesIt()
    {
        var folder = NewGame();
        var kept = Play.Build(3, Play.FreeTile(0));
        var gone = Play.Build(3, Play.FreeTile(2));
        // After 97 s UpgradeLevel 2 marks partial decay, and 40 s later level 3 marks complete
        // decay, so the level doubles as the decay stage.
        Host.Run(97f);
        Assert.Equal(2, kept.UpgradeLevel);
        Assert.True(kept.IsDecomposedPartially && !kept.IsDecomposedCompletely);
        Assert.True(kept.uiInfo.DecomposedGO.activeSelf);

        // A restart mid-decay keeps the stage and goes on counting to the next one.
        Play.StartMain(folder);
        kept = Find(3);
        Assert.Equal(2, kept.UpgradeLevel);
        Assert.True(kept.IsDecomposedPartially && kept.uiInfo.DecomposedGO.activeSelf);
        Host.Run(40f);
        Assert.Equal(3, kept.UpgradeLevel);
        Assert.True(kept.IsDecomposedCompletely);

        var dp = kept.uiInfo.DecomposePanel;
        int gems = Play.LM.Gems, level = Play.LM.LevelNo;
        Play.Open(kept);
        Assert.True(dp.activeSelf);
        Assert.Equal("Lev: 3", kept.uiInfo.decomposePanelLevTxt.text);
        // Maintain costs 2 gems and lasts about 10 s, ending at level 1 with decay counting again.
        Assert.True(Play.Click(dp, "MaintainBtn"));
        // Its XP may level up, which pays the level's gems.
        int bonus = Play.LM.LevelNo > level ? Constants.GEM_REWARD_FOR_EACH_LEVEL[Play.LM.LevelNo] : 0;
        Assert.Equal(gems - 2 + bonus, Play.LM.Gems);
        Assert.True(kept.InMaintenance);
        Assert.False(dp.activeSelf);
        Host.Run(10.5f);
        Assert.Equal(1, kept.UpgradeLevel);
        Assert.True(kept.DecompositionInProgress && !kept.IsDecomposedPartially);
        Assert.True(kept.GetComponent<SpriteRenderer>().enabled);
        Assert.False(kept.uiInfo.DecomposedGO.activeSelf);

        gone = Play.LM.BuildingsRoot.transform.Cast<Transform>().Select(t => t.GetComponent<Building>()).First(b => b.BuildingType == 3 && b != kept);
        Assert.True(gone.IsDecomposedCompletely);
        int happy = Play.LM.Happiness;
        gems = Play.LM.Gems;
        Play.Open(gone);
        Assert.True(Play.Click(gone.uiInfo.DecomposePanel, "CleanUpBtn"));
        Host.Run(0.3f);
        // Uses == because a destroyed Unity object equals null only through UnityEngine.Object's
        // operator.
        Assert.True(gone == null);
        Assert.True(Play.FreeTile(2).IsEmpty);
        // Clean up costs 1 gem, frees the tiles and gives back the building's 5 happiness.
        Assert.Equal(gems - 1, Play.LM.Gems);
        Assert.Equal(happy + 5, Play.LM.Happiness);

        Play.StartMain(folder);
        Assert.Equal(gems - 1, Play.LM.Gems);
        Assert.Equal(happy + 5, Play.LM.Happiness);
        // Only the maintained building remains after the restart, on FreeTile(0)'s tiles at level
        // 1.
        Assert.Equal("Object4505,Object4506,Object4605,Object4606", Tiles(Find(3)));
        Assert.Equal(1, Find(3).UpgradeLevel);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void LongPressDragMovesBuildingThenRotateAndStoreLastAcrossRestart()
    {
        var folder = NewGame();
        var b = Play.Build(3, Play.FreeTile(0));
        Host.Run(16f);
        Move(b, Play.FreeTile(2));
        // Dropping on FreeTile(2) moves the base tiles and the position there and empties the old
        // tiles.
        Assert.Equal("Object5105,Object5106,Object5205,Object5206", Tiles(b));
        Assert.True(Play.FreeTile(0).IsEmpty);
        Assert.False(Play.FreeTile(2).IsEmpty);
        Assert.Equal(Play.FreeTile(2).transform.localPosition.x, b.transform.localPosition.x, 3);
        Assert.True(Play.Click("DeleteObjectPanel/RotateBtn"));
        // Rotate flips the sprite on x, and the flip is saved along with the new tiles.
        Assert.True(b.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Play.Click("DeleteObjectPanel/InfoBtn"));
        Assert.True(Play.UI("BuildingInfoPanel").activeSelf);
        Assert.True(Play.Click("BuildingInfoPanel/Close"));
        Assert.False(Play.UI("BuildingInfoPanel").activeSelf);
        Assert.True(Play.Click("DeleteObjectPanel/DoneBtn"));
        Assert.False(Play.UI("DeleteObjectPanel").activeSelf);

        Play.StartMain(folder);
        b = Find(3);
        Assert.Equal("Object5105,Object5106,Object5205,Object5206", Tiles(b));
        Assert.True(b.GetComponent<SpriteRenderer>().flipX);
        int happy = Play.LM.Happiness;
        // Storing removes the building, frees its tiles, returns 5 happiness and adds one to
        // StorageItem03.
        Store(b);
        Assert.True(b == null);
        Assert.True(Play.FreeTile(2).IsEmpty);
        Assert.Equal(happy + 5, Play.LM.Happiness);
        Assert.Equal(1, Item("StorageItem03").QuantityCount);

        Play.StartMain(folder);
        Assert.Null(Find(3));
        Assert.Equal(1, Item("StorageItem03").QuantityCount);
        Assert.Equal("1", Item("StorageItem03").QuantityText.text);

        // A decoration gave its happiness when placed, so storing it takes that back.
        var fountain = Play.Build(31, Play.FreeTile(0));
        Host.Run(4f);
        happy = Play.LM.Happiness;
        Store(fountain);
        // Storing the type 31 fountain takes 6 happiness off.
        Assert.Equal(happy - 6, Play.LM.Happiness);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void SellingTwoOfThreeStoredItemsPaysAndLeavesOneAcrossRestart()
    {
        var folder = NewGame();
        // The first well is stored before a restart, so the count must survive loading for the
        // next two stores to reach 3.
        Store(Play.Build(2, Play.FreeTile(0)));
        Play.StartMain(folder);
        Store(Play.Build(2, Play.FreeTile(0)));
        Store(Play.Build(2, Play.FreeTile(0)));
        Assert.Equal(3, Item("StorageItem02").QuantityCount);

        int coins = Play.LM.Coins;
        OpenSell("StorageItem02");
        Assert.Equal("Sell Well", St.description.text);
        // Two plus presses select 2 wells at 50 coins each: 100.
        Assert.True(Spin(true));
        Assert.True(Spin(true));
        Assert.Equal("2", Qty);
        Assert.Equal("100", St.spinnerCoinText.text);
        Assert.True(Play.Click("StoragePanel/ConfirmationPopup/ConfirmSellButton"));
        Assert.Equal(coins + 100, Play.LM.Coins);
        // Selling 2 of 3 leaves 1, also shown in the quantity text.
        Assert.Equal(1, Item("StorageItem02").QuantityCount);
        Assert.Equal("1", Item("StorageItem02").QuantityText.text);
        Assert.False(Play.UI("StoragePanel/ConfirmationPopup").activeSelf);
        Assert.True(Play.Click("StoragePanel/Close"));
        Assert.False(Play.UI("StoragePanel").activeSelf);

        Play.StartMain(folder);
        Assert.Equal(coins + 100, Play.LM.Coins);
        Assert.Equal(1, Item("StorageItem02").QuantityCount);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void TooFewGemsRefusesMaintainAndCleanUpWithTheGemsPopup()
    {
        NewGame();
        var b = Play.Build(3, Play.FreeTile(0));
        // 137 s = 97 s + 40 s, the time the decay test needs for complete decay.
        Host.Run(137f);
        Assert.True(b.IsDecomposedCompletely);
        var dp = b.uiInfo.DecomposePanel;
        var popup = Play.UI("GemsPurchasePopup");

        // One gem is below the 2-gem maintain cost: nothing is spent, maintenance does not start
        // and the gems popup opens.
        Play.LM.Gems = 1;
        Play.Open(b);
        Assert.True(Play.Click(dp, "MaintainBtn"));
        Assert.False(b.InMaintenance);
        Assert.Equal(1, Play.LM.Gems);
        Assert.True(popup.activeSelf);
        Assert.True(Play.Click("GemsPurchasePopup/Close"));

        // With 0 gems clean up is refused the same way, and the building stays.
        Play.LM.Gems = 0;
        Play.Open(b);
        Assert.True(Play.Click(dp, "CleanUpBtn"));
        Host.Run(0.3f);
        Assert.True(b != null);
        Assert.True(popup.activeSelf);
        Assert.True(Play.Click("GemsPurchasePopup/Close"));

        // Clean up needs only its own cost (1 gem), not the maintenance cost (2).
        Play.LM.Gems = 1;
        Play.Open(b);
        Assert.True(Play.Click(dp, "CleanUpBtn"));
        Host.Run(0.3f);
        Assert.True(b == null);
        Assert.Equal(0, Play.LM.Gems);
    }

    [Fact]
    public void DroppingOntoOccupiedTilesPutsTheBuildingBack()
    {
        NewGame();
        var b = Play.Build(3, Play.FreeTile(0));
        // The well on tile (48, 5) makes tile (47, 5) a blocked drop for the type 3 footprint.
        var well = Play.Build(2, Play.Tile(48, 5));
        Host.Run(16f);
        var pos = b.transform.localPosition;
        Host.LongPress(b.gameObject, 0.6f);
        Host.MoveTo(Play.Tile(47, 5).gameObject);
        Host.Frame();
        Assert.Equal(Color.red, b.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color);
        Host.Release();
        Host.Run(0.3f, 0.02f);
        // Releasing over the red preview puts the building back on its old tiles and position.
        // Tile (47, 5) stays empty and the state returns to None.
        Assert.Equal("Object4505,Object4506,Object4605,Object4606", Tiles(b));
        Assert.Equal(pos, b.transform.localPosition);
        Assert.False(Play.FreeTile(0).IsEmpty);
        Assert.True(Play.Tile(47, 5).IsEmpty);
        Assert.Same(well.gameObject, Play.Tile(48, 5).occupiedBy);
        Assert.Equal(LevelManager.GameState.None, Play.LM._GameState);
    }

    [Fact]
    public void SellSpinnerStaysWithinZeroAndTheCountAndTheItemGoesAtZero()
    {
        var folder = NewGame();
        Store(Play.Build(2, Play.FreeTile(0)));
        int coins = Play.LM.Coins;
        OpenSell("StorageItem02");
        // Tab 1 shows decoration storage and tab 0 shows building storage, one at a time.
        Assert.True(Play.Click("StoragePanel/StorageCatBtn1"));
        Assert.True(Play.UI("StoragePanel/DecorationStoragePanel").activeSelf);
        Assert.False(Play.UI("StoragePanel/BuildingsStoragePanel").activeSelf);
        Assert.True(Play.Click("StoragePanel/StorageCatBtn0"));
        Assert.True(Play.UI("StoragePanel/BuildingsStoragePanel").activeSelf);
        // The spinner opens at 0 with Sell disabled. Minus stays at 0, and plus stops at the
        // stored count of 1.
        Assert.False(SellBtn.interactable);
        Assert.True(Spin(false));
        Assert.Equal("0", Qty);
        Spin(true);
        Spin(true);
        Assert.Equal("1", Qty);
        Assert.True(SellBtn.interactable);
        Spin(false);
        Assert.Equal("0", Qty);
        Assert.False(SellBtn.interactable);
        Spin(true);
        // Selling the last well removes the item and its list entry and pays 50 coins; storage is
        // still empty after a restart.
        Assert.True(Play.Click("StoragePanel/ConfirmationPopup/ConfirmSellButton"));
        Host.Frame();
        Assert.Null(Item("StorageItem02"));
        Assert.Empty(St.StorageItemsList);
        Assert.Equal(coins + 50, Play.LM.Coins);

        Play.StartMain(folder);
        Assert.Equal(0, St.BuildingStorageParent.transform.childCount);
        Assert.Empty(St.StorageItemsList);
    }
}
