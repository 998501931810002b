// Jobs 6-10, 13 and 15 (construction menu, placing, construction, coins, upgrade, gems popup, farming),
// played from a new game through the host driver on the example's Main scene, then the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most tests start Main with NewGame and then call Play.FinishTutorial. The farm test shows that
/// this call returns the tutorial's farm plane, so the steps under test run with the tutorial over
/// and one farm plane already on the map.
/// </summary>
public class BuildingJobsTests
{
    // A new game on a fresh data folder, or the game saved in the folder.
    static LevelManager NewGame(string folder = null)
    {
        // With a null folder Play.StartMain picks the data folder itself. Passing a folder from
        // Play.NewFolder lets a later StartMain on that folder load the same save.
        Play.StartMain(folder);
        return Play.LM;
    }

    /// <summary>
    /// Resolves a slash-separated child path under the component and takes its Text. If the path is
    /// wrong, Find returns null and the GetComponent call throws, which fails the test.
    /// </summary>
    static Text Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>();
    static bool Interactable(GameObject g) => g.GetComponent<Button>().interactable;
    /// <summary>
    /// Fails the test if any line in the host log contains "Exception", even when every assertion
    /// before it passed.
    /// </summary>
    static void NoExceptions() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));

    // A cottage whose construction is sped up with gems: built, making coins.
    static Building BuiltCottage(int n = 0)
    {
        // Building type 0 is the cottage behind Play.Tower(0). The n argument picks which free
        // tile it goes on.
        var h = Play.Build(0, Play.FreeTile(n));
        Play.Open(h);
        // SpeedUpBtn pays gems to end construction at once; the construction test sees 2 gems go.
        Assert.True(Play.Click(h.uiInfo.ConstructionPopup, "SpeedUpBtn"));
        // 0.2 s of frames lets the finished cottage switch over to making coins before the caller
        // inspects it.
        Host.Run(0.2f);
        return h;
    }

    [Fact]
    public void ConstructionMenuShowsTabsCostsAndLocks()
    {
        NewGame();
        Play.FinishTutorial();
        Assert.True(Play.Click("ConstructionButton"));
        Host.Frame();
        Assert.False(Play.UI("ConstructionButton").activeSelf);
        var cottage = Play.Tower(0);
        // The cottage costs 200 coins and takes 10 seconds to build. Black cost text means the
        // player can pay; with only 5 coins the same text turns red, as a later test shows.
        Assert.Equal("200", Txt(cottage, "CoinImg/Cost").text);
        Assert.Equal(Color.black, Txt(cottage, "CoinImg/Cost").color);
        Assert.Equal("10 sec", Txt(cottage, "TimeReq/Time").text);
        Assert.True(Interactable(cottage.gameObject));
        var villa = Play.Tower(1);
        // The villa needs level 2, and while it is locked TapButton reports that the tap was not
        // taken.
        Assert.Equal("Unlock at Level 2", Txt(villa, "UnlockInfo/UnlockLevel").text);
        Assert.False(Host.TapButton(villa.gameObject));

        // CategoryBtn0, 1 and 2 switch between the buildings, decoration and plantation panels.
        // The selected tab's own button turns non-interactable, and the previously shown panel is
        // hidden.
        Assert.True(Play.Click("SelectionPanel/CategoryBtn1"));
        Assert.True(Play.UI("SelectionPanel/DecorationPanel").activeSelf);
        Assert.False(Play.UI("SelectionPanel/BuildingsPanel").activeSelf);
        Assert.False(Interactable(Play.UI("SelectionPanel/CategoryBtn1")));
        Assert.True(Play.Click("SelectionPanel/CategoryBtn2"));
        Assert.True(Play.UI("SelectionPanel/PlantationPanel").activeSelf);
        Assert.True(Play.Click("SelectionPanel/CategoryBtn0"));
        Assert.True(Play.UI("SelectionPanel/BuildingsPanel").activeSelf);
        Assert.False(Play.UI("SelectionPanel/PlantationPanel").activeSelf);

        Assert.True(Play.Click("SelectionPanel/Close"));
        Assert.False(Play.UI("SelectionPanel").activeSelf);
        Assert.True(Play.UI("ConstructionButton").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void PlacingAHouseChargesRewardsAndStartsConstruction()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        // Saved before the cancelled placement, so the cancel can be shown to cost nothing.
        int coins = lm.Coins, xp = lm.CurrentXP;

        // Cancel: nothing placed, nothing paid.
        Play.Click("ConstructionButton");
        // Tapping a tower starts placement. The Hover sprite then follows the pointer, checked
        // here against ScreenToWorldPoint of the same pixel to 3 decimals.
        Assert.True(Host.TapButton(Play.Tower(0).gameObject));
        var hover = GameObject.Find("Hover").GetComponent<SpriteRenderer>();
        Host.SetPointer(new Vector3(300, 200, 0));
        Host.Frame();
        Assert.True(hover.enabled);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(300, 200, 0)).x, hover.transform.position.x, 3);
        // Tapping a free tile opens PlacingObjectPanel with a preview there; canBuild is true
        // because FreeTile(0) has room for the footprint.
        Host.Tap(Play.FreeTile(0).gameObject);
        Assert.True(Play.UI("PlacingObjectPanel").activeSelf);
        Assert.True(lm.canBuild);
        Assert.True(Play.Click("PlacingObjectPanel/CancelBtn"));
        Host.Frame();
        // Only the tutorial's farm plane is under BuildingsRoot, so the cancelled cottage left
        // nothing behind.
        Assert.Equal(1, lm.BuildingsRoot.transform.childCount);
        Assert.Equal(coins, lm.Coins);

        var h = Play.Build(0, Play.FreeTile(0));
        Host.Run(0.2f);
        // 200 paid, 10 XP; the first objective (build a cottage) pays 100 coins and 20 XP.
        Assert.Equal(coins - 200 + 100, lm.Coins);
        Assert.Equal(xp + 10 + 20, lm.CurrentXP);
        // A cottage counts -5 towards building happiness; storing or cleaning one up gives 5 back
        // in the maintenance tests.
        Assert.Equal(-5, lm.BuildingTotalHappiness);
        Assert.Equal(1, ObjectivesManager.Instance.ObjectiveNo);
        Assert.True(Play.UI("ObjectiveCompletePopup").activeSelf);
        Assert.True(h.InUpgrade);
        Assert.True(h.uiInfo.ConstructionGO.activeSelf);
        // The cottage stands on four base tiles, each marked as no longer empty.
        Assert.Equal(4, h.baseTiles.Count);
        Assert.All(h.baseTiles, t => Assert.False(t.IsEmpty));
        NoExceptions();
    }

    [Fact]
    public void ConstructionCountsDownAndSpeedsUpWithGems()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        var h = Play.Build(0, Play.FreeTile(0));
        Host.Run(4f);
        // 4 s into the 10 s build leaves 10 - 4 = 6 s, shown as "6S". The bar's first child is
        // scaled to about 4 / 10 = 0.4.
        Assert.Equal("6S", h.uiInfo.timeLeft.text);
        Assert.InRange(h.bar.transform.GetChild(0).localScale.x, 0.35f, 0.45f);
        // The building's own sprite stays hidden while it is under construction.
        Assert.False(h.GetComponent<SpriteRenderer>().enabled);

        Play.Open(h);
        Assert.True(h.uiInfo.ConstructionPopup.activeSelf);
        // Speeding up costs 2 gems, so the new game's 10 gems fall to the 8 asserted below.
        Assert.Equal("2", h.uiInfo.speedUpUpgradeCostText.text);
        Assert.True(Play.Click(h.uiInfo.ConstructionPopup, "SpeedUpBtn"));
        Host.Run(0.2f);
        Assert.Equal(8, lm.Gems);
        Assert.False(h.InUpgrade);
        Assert.Equal(1, h.UpgradeLevel);
        Assert.True(h.GetComponent<SpriteRenderer>().enabled);
        Assert.False(h.uiInfo.ConstructionGO.activeSelf);
        Assert.False(h.bar.activeSelf);
        Assert.False(h.uiInfo.ConstructionPopup.activeSelf);
        // Finishing at level 1 starts the first coin cycle at once.
        Assert.True(h.CoinGenInProgress);
        Assert.True(h.uiInfo.coinsTimeLeft.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void HouseMakesCoinsCollectedByATapAndSpedUpWithGems()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        var h = Play.Build(0, Play.FreeTile(0));
        Host.Run(31f);
        Assert.Equal(1, h.UpgradeLevel);
        Assert.True(h.IsCoinsReady);
        Assert.True(h.uiInfo.coinsGO.activeSelf);
        int coins = lm.Coins, xp = lm.CurrentXP;
        // A tap on the building collects 20 coins and 5 XP and restarts the cycle, which then has
        // between 29 and 30 s left.
        Host.Tap(h.gameObject);
        Assert.Equal(coins + 20, lm.Coins);
        Assert.Equal(xp + 5, lm.CurrentXP);
        Assert.False(h.IsCoinsReady);
        Assert.False(h.uiInfo.coinsGO.activeSelf);
        Assert.True(h.CoinGenInProgress);
        Assert.InRange(h.CoinGenTimeLeft, 29f, 30f);

        Host.Run(1f);
        Play.Open(h);
        Assert.True(h.uiInfo.UpgradePopup.activeSelf);
        // After 1 s of the new cycle, SpeedUpCoinsBtn makes the coins ready for 1 gem: 10 - 1 = 9.
        Assert.True(Play.Click(h.uiInfo.UpgradePopup, "SpeedUpCoinsBtn"));
        Host.Run(0.2f);
        Assert.Equal(9, lm.Gems);
        Assert.True(h.IsCoinsReady);
        Assert.False(h.uiInfo.UpgradePopup.activeSelf);
        Host.Tap(h.gameObject);
        // Two collections of 20 coins each give coins + 40.
        Assert.Equal(coins + 40, lm.Coins);
        NoExceptions();
    }

    [Fact]
    public void UpgradingAHouseBuildsLevelTwo()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        var h = BuiltCottage();
        int coins = lm.Coins, xp = lm.CurrentXP;
        Play.Open(h);
        // Level 2 costs 300 coins and gives 10 XP. Both are applied as UpgradeBtn is pressed,
        // before any time passes.
        Assert.Equal("300", h.uiInfo.upgradeCostText.text);
        Assert.True(Play.Click(h.uiInfo.UpgradePopup, "UpgradeBtn"));
        Assert.Equal(coins - 300, lm.Coins);
        Assert.Equal(xp + 10, lm.CurrentXP);
        Assert.True(h.InUpgrade);
        Assert.True(h.uiInfo.ConstructionGO.activeSelf);
        Assert.False(h.uiInfo.UpgradePopup.activeSelf);
        // 10.5 s clears the 10 s upgrade with a margin for frame steps.
        Host.Run(10.5f);
        Assert.Equal(2, h.UpgradeLevel);
        // The level-2 cottage shows the Buildings/Upgraded/0 sprite, and its upgrade button is no
        // longer interactable.
        Assert.Equal("Buildings/Upgraded/0", h.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(h.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Interactable(h.uiInfo.upgradeGO));
        Assert.True(h.CoinGenInProgress);
        NoExceptions();
    }

    [Fact]
    public void FarmPlaneGrowsACropThatIsSpedUpAndHarvested()
    {
        var lm = NewGame();
        int coins = lm.Coins;
        var farm = Play.FinishTutorial();
        // The tutorial leaves one farm plane and 60 fewer coins, split 50 and 10 by the assertion.
        Assert.Equal(1, lm.FarmPlaneCount);
        Assert.Equal(coins - 50 - 10, lm.Coins);
        var seed = farm.transform.Find("seed").GetComponent<SpriteRenderer>();
        // Wheat sprites count down as the crop grows: stage 5 at planting, 4 after 8 s, and 1 once
        // sped up to ripe.
        Assert.Equal("Crops/Wheat/5", seed.sprite.name);
        Host.Run(8f);
        Assert.Equal("Crops/Wheat/4", seed.sprite.name);
        // A built cottage completes the first objective; its popup is closed before the farm is
        // opened.
        BuiltCottage();
        Play.Click("ObjectiveCompletePopup/Body/Close");

        Play.Open(farm);
        var ui = farm.uiInfo;
        Assert.True(ui.cropInfoPopup.activeSelf);
        // The wheat popup shows a 30 s growth time, a 25-coin reward and the wheat picture.
        Assert.Equal("30S", ui.farmPlaneDuration.text);
        Assert.Equal("+25Coins", ui.farmPlaneCoinsReward.text);
        Assert.Equal("CropPopup/Wheat", ui.cropImage.sprite.name);
        int gems = lm.Gems;
        // SpeedUpHarvestBtn costs 1 gem and leaves the crop ripe, no longer in upgrade.
        Assert.True(Play.Click(ui.cropInfoPopup, "SpeedUpHarvestBtn"));
        Host.Run(0.2f);
        Assert.Equal(gems - 1, lm.Gems);
        Assert.False(farm.InUpgrade);
        Assert.Equal("Crops/Wheat/1", seed.sprite.name);

        // Harvest: +25 coins, +5 XP; the second objective (harvest wheat) pays 50 coins and 15 XP,
        // which reaches level 2 (50 XP), paying 160 coins.
        coins = lm.Coins;
        int xp = lm.CurrentXP;
        // Opening a farm whose crop is ripe harvests it in the same call, without a button press.
        Play.Open(farm);
        Assert.Equal(coins + 25 + 50 + 160, lm.Coins);
        // Level 1's 50 XP target is subtracted from the XP on levelling up, hence the -50.
        Assert.Equal(xp + 5 + 15 - 50, lm.CurrentXP);
        Assert.Equal(2, lm.LevelNo);
        Assert.Equal(2, ObjectivesManager.Instance.ObjectiveNo);
        // After harvest the seed sprite is hidden and SeedType is back to 0.
        Assert.False(seed.gameObject.activeSelf);
        Assert.Equal(0, farm.SeedType);
        NoExceptions();
    }

    [Fact]
    public void GemsPopupOpensFromTheShopAndWhenGemsAreShort()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        Assert.True(Play.Click("RightBottomButtons/GemShopButton"));
        Assert.True(Play.UI("GemsPurchasePopup").activeSelf);
        Assert.True(Play.Click("GemsPurchasePopup/Close"));
        Assert.False(Play.UI("GemsPurchasePopup").activeSelf);

        var h = Play.Build(0, Play.FreeTile(0));
        // One gem is below the 2-gem speed-up cost.
        lm.Gems = 1;
        Play.Open(h);
        Assert.True(Play.Click(h.uiInfo.ConstructionPopup, "SpeedUpBtn"));
        Host.Run(0.2f);
        // The refused speed-up takes no gems and keeps construction running. It swaps the
        // construction popup for the gems popup and leaves the manager in CanPick.
        Assert.Equal(1, lm.Gems);
        Assert.True(h.InUpgrade);
        Assert.False(h.uiInfo.ConstructionPopup.activeSelf);
        Assert.True(Play.UI("GemsPurchasePopup").activeSelf);
        Assert.Equal(LevelManager.BuildingStatus.CanPick, lm._BuildingStatus);
        NoExceptions();
    }

    [Fact]
    public void TutorialAllowsOnlyTheFarmPlaneAndPlantingEndsItForGood()
    {
        // The folder is kept so that the restart at the end loads this same save.
        var folder = Play.NewFolder();
        var lm = NewGame(folder);
        // During the tutorial the objectives panel, the gem shop, Close on the menu and the
        // decoration tab all leave their panels unchanged.
        Play.Click("ObjectiveButton");
        Assert.False(Play.UI("ObjectivesPanel").activeSelf);
        Play.Click("RightBottomButtons/GemShopButton");
        Assert.False(Play.UI("GemsPurchasePopup").activeSelf);
        Assert.True(Play.Click("ConstructionButton"));
        Assert.True(Play.Click("SelectionPanel/Close"));
        Assert.True(Play.UI("SelectionPanel").activeSelf);
        Assert.True(Play.Click("SelectionPanel/CategoryBtn1"));
        Assert.False(Play.UI("SelectionPanel/DecorationPanel").activeSelf);
        // Tower 29 is the farm plane, placed here on FreeTile(15).
        Assert.True(Host.TapButton(Play.Tower(29).gameObject));
        Host.Tap(Play.FreeTile(15).gameObject);
        // Cancel is not clickable in the tutorial, so Place is the only way on.
        Assert.False(Play.Click("PlacingObjectPanel/CancelBtn"));
        Assert.True(Play.Click("PlacingObjectPanel/PlaceBtn"));
        Host.Frame();
        var farm = lm.BuildingsRoot.transform.GetChild(0);
        // The placed farm shows its TutorialHint sprite, and the construction button refuses
        // clicks until a crop is planted.
        Assert.True(farm.Find("TutorialHint").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Play.Click("ConstructionButton"));

        Play.Open(farm.GetComponent<Building>());
        // Planting wheat ends the tutorial. IsTutorial reads true from then on (a new game has it
        // false), and the construction button turns interactable.
        Assert.True(Play.Click("FarmingPanel/Crop1_Wheat"));
        Host.Run(0.2f);
        Assert.True(lm.IsTutorial);
        Assert.True(Interactable(Play.UI("ConstructionButton")));

        // A restart right after planting stays out of the tutorial.
        Play.StartMain(folder);
        Assert.True(Play.LM.IsTutorial);
        Assert.False(Play.UI("ConstructionButton/TutorialArrow").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TooFewCoinsBuyNeitherBuildingSeedNorUpgrade()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        var h = BuiltCottage();
        var farm = Play.Build(29, Play.FreeTile(14));
        // With 5 coins, the 200-coin cottage, the wheat seed and the 300-coin upgrade are all out
        // of reach.
        lm.Coins = 5;

        Play.Click("ConstructionButton");
        Host.Frame();
        // The tap on the tower is taken but starts no placement: GameState stays None and the menu
        // stays open.
        Assert.Equal(Color.red, Txt(Play.Tower(0), "CoinImg/Cost").color);
        Assert.True(Host.TapButton(Play.Tower(0).gameObject));
        Assert.Equal(LevelManager.GameState.None, lm._GameState);
        Assert.True(Play.UI("SelectionPanel").activeSelf);
        Play.Click("SelectionPanel/Close");

        Play.Open(farm);
        Assert.True(Play.UI("FarmingPanel").activeSelf);
        Assert.Equal(Color.red, Txt(Play.UI("FarmingPanel/Crop1_Wheat").transform, "CostGO/Cost").color);
        // The wheat button is clickable, but no crop starts and the coins stay at 5.
        Assert.True(Play.Click("FarmingPanel/Crop1_Wheat"));
        Host.Run(0.2f);
        Assert.False(farm.InUpgrade);
        Assert.Equal(5, lm.Coins);
        Play.Click("FarmingPanel/Close");

        Play.Open(h);
        Assert.True(Play.Click(h.uiInfo.UpgradePopup, "UpgradeBtn"));
        Assert.False(h.InUpgrade);
        Assert.Equal(5, lm.Coins);
        NoExceptions();
    }

    [Fact]
    public void BlockedOrOffMapFootprintShowsRedAndPlacesNothing()
    {
        var lm = NewGame();
        Play.FinishTutorial();
        Play.Build(0, Play.FreeTile(0));
        int coins = lm.Coins;
        // Each start tile is empty itself, yet its four-tile footprint is refused: every preview
        // tile is red, canBuild is false and Place does nothing.
        foreach (var tile in new[] { Play.Tile(44, 6), Play.Tile(59, 5) })
        {
            Assert.True(tile.IsEmpty);
            Play.Click("ConstructionButton");
            Host.TapButton(Play.Tower(0).gameObject);
            Host.Tap(tile.gameObject);
            var preview = lm.tempBuildingObject.transform.GetChild(0);
            Assert.False(lm.canBuild);
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(Color.red, preview.GetChild(i).GetComponent<SpriteRenderer>().color));
            Assert.True(Play.Click("PlacingObjectPanel/PlaceBtn"));
            Host.Frame();
            // Two children stay under BuildingsRoot, the tutorial farm and the cottage, and no
            // coins are taken.
            Assert.Equal(2, lm.BuildingsRoot.transform.childCount);
            Assert.Equal(coins, lm.Coins);
            Assert.True(tile.IsEmpty);
        }
        NoExceptions();
    }

    [Fact]
    public void FarmPlaneLimitAndLockedCrop()
    {
        var lm = NewGame();
        var farm = Play.FinishTutorial();
        var second = Play.Build(29, Play.FreeTile(14));
        // With two farm planes the farm tower shows its Lock child, hides its Building child and
        // is not interactable.
        Assert.Equal(2, lm.FarmPlaneCount);
        Play.Click("ConstructionButton");
        var tower = Play.Tower(29);
        Assert.False(Interactable(tower.gameObject));
        Assert.True(tower.transform.Find("Lock").gameObject.activeSelf);
        Assert.False(tower.transform.Find("Building").gameObject.activeSelf);
        Play.Click("SelectionPanel/Close");

        Play.Open(second);
        var corn = Play.UI("FarmingPanel/Crop2_Corn");
        Host.Frame();
        // Corn stays locked until level 3 and its button cannot be clicked, while wheat is open at
        // level 1.
        Assert.Equal("Availible at Level 3", Txt(corn.transform, "UnlockLevel").text);
        Assert.True(corn.transform.Find("UnlockLevel").gameObject.activeSelf);
        Assert.False(Play.Click("FarmingPanel/Crop2_Corn"));
        Assert.True(Interactable(Play.UI("FarmingPanel/Crop1_Wheat")));
        NoExceptions();
    }

    [Fact]
    public void SecToStringShowsTwoUnits()
    {
        // 90000 s is 25 hours, shown as 1 day 1 hour. 3725 s is 1 hour 2 minutes 5 seconds; the
        // seconds are dropped because only two units are shown.
        Assert.Equal("1 days 1 hours", TowerBtn.SecToString(90000));
        Assert.Equal("1 hours 2 mins", TowerBtn.SecToString(3725));
    }
}
