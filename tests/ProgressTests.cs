// Jobs 16-21 (trees and chainsaws, XP and levels, objectives, profile, happiness), played through the host driver on Main.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives Main through Play's helpers, taps UI objects by their path under the Canvas,
/// and reads the LevelManager and ObjectivesManager singletons directly. Restarting with
/// Play.StartMain on the same folder reloads saved data, which is how persistence is checked. The
/// tests share these singletons and the host, so they depend on Play's assembly setting that turns
/// off parallel test runs.
/// </summary>
public class ProgressTests
{
    static LevelManager LM => Play.LM;
    static ObjectivesManager OM => Singleton<ObjectivesManager>.Instance;

    /// <summary>
    /// Gives a new game with the tutorial done: a farm plane on FreeTile(15) with wheat planted.
    /// The folder is returned so a test can restart on the same saved data.
    /// </summary>
    static string NewGame()
    {
        var folder = Play.StartMain();
        Play.FinishTutorial();
        return folder;
    }

    /// <summary>
    /// Fails through Play.UI's assertion when the path is missing.
    /// </summary>
    static string Txt(string path) => Play.UI(path).GetComponent<Text>().text;
    /// <summary>
    /// Assumes the world has at least one tree, since GetChild(0) throws on an empty TreesRoot.
    /// </summary>
    static Building FirstTree() => LM.TreesRoot.transform.GetChild(0).GetComponent<Building>();
    /// <summary>
    /// Fails on any logged line that contains the word Exception, not only on lines with a
    /// particular exception type.
    /// </summary>
    static void NoExceptions() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));

    [Fact]
    public void CuttingATreeSpendsChainsawsGivesXpAndFreesItsTileAlsoAfterARestart()
    {
        var folder = NewGame();
        Play.StartMain(folder); // trees now come from TreeStorage.dat, which turns their tiles' colliders off
        // These counts are taken before the cut so the later checks can compare against them.
        int trees = LM.TreesRoot.transform.childCount, saws = LM.ChainsawCount, xp = LM.CurrentXP;
        var tree = FirstTree();
        // The tile is kept because the tree object is destroyed a few seconds after the cut.
        var tile = tree.baseTiles[0];
        Play.Open(tree);
        var panel = tree.uiInfo.UpgradePopup;
        Assert.True(panel.activeInHierarchy);
        Assert.Equal(saws.ToString(), panel.transform.Find("ChainsawCount").GetComponent<Text>().text);
        Assert.True(Play.Click(panel, "CutBtn"));
        // Chainsaws and XP change as soon as CutBtn is tapped, before the tree disappears.
        Assert.Equal(saws - tree.TreeCutCost, LM.ChainsawCount);
        Assert.Equal(xp + tree.XpReward, LM.CurrentXP);
        // After 3.5 s Unity's overloaded == reports the destroyed tree as null.
        Host.Run(3.5f);
        Assert.True(tree == null);
        Assert.True(tile.IsEmpty && !tile.isReserved && tile.occupiedBy == null);
        // Building on the freed tile proves the tile accepts a placement, not only that its flags
        // were cleared.
        var well = Play.Build(2, tile);
        Assert.Equal(tile, well.baseTiles[0]);
        Host.Run(0.2f); // the save that follows a placement

        Play.StartMain(folder);
        Assert.Equal(trees - 1, LM.TreesRoot.transform.childCount);
        // This only agrees with the earlier check of saws - TreeCutCost when the first tree's cut
        // cost is 1.
        Assert.Equal(saws - 1, LM.ChainsawCount);
        NoExceptions();
    }

    [Fact]
    public void TheChainsawShopFromATreeSellsTheEightGemBundle()
    {
        var folder = NewGame();
        int gems = LM.Gems, saws = LM.ChainsawCount;
        var tree = FirstTree();
        Play.Open(tree);
        Assert.True(Play.Click(tree.uiInfo.UpgradePopup, "BuyChainsawBtn"));
        // Opening the shop hides the tree popup, so the two panels never show together.
        Assert.False(tree.uiInfo.UpgradePopup.activeSelf);
        Assert.True(Play.UI("ChainsawPurchasePopup").activeSelf);
        Assert.True(Play.Click("ChainsawPurchasePopup/Buy8"));
        Assert.Equal(gems - 8, LM.Gems);
        // The Buy8 bundle costs 8 gems and gives 25 chainsaws.
        Assert.Equal(saws + 25, LM.ChainsawCount);
        Assert.True(Play.Click("ChainsawPurchasePopup/PurchaseSuccessfulPopup/OK"));
        Assert.False(Play.UI("ChainsawPurchasePopup/PurchaseSuccessfulPopup").activeSelf);
        Assert.True(Play.Click("ChainsawPurchasePopup/Close"));
        Assert.False(Play.UI("ChainsawPurchasePopup").activeSelf);

        Play.StartMain(folder);
        Assert.Equal(gems - 8, LM.Gems);
        Assert.Equal(saws + 25, LM.ChainsawCount);
    }

    [Fact]
    public void TooFewChainsawsOrGemsBuyNothingAndOnlyBundleAmountsGiveChainsaws()
    {
        NewGame();
        // With 0 chainsaws, cutting is unaffordable for any tree whose cut cost is at least 1.
        LM.ChainsawCount = 0;
        int xp = LM.CurrentXP, trees = LM.TreesRoot.transform.childCount;
        var tree = FirstTree();
        Play.Open(tree);
        var panel = tree.uiInfo.UpgradePopup;
        Assert.Equal("0", panel.transform.Find("ChainsawCount").GetComponent<Text>().text);
        // A red cost label marks an unaffordable cut.
        Assert.Equal(Color.red, panel.transform.Find("CutCost").GetComponent<Text>().color);
        // The tap still registers, but it changes nothing: the tree stays, its tile stays
        // reserved, and neither chainsaws nor XP move.
        Assert.True(Play.Click(panel, "CutBtn"));
        Host.Run(3.5f);
        Assert.True(tree != null);
        Assert.Equal(trees, LM.TreesRoot.transform.childCount);
        Assert.True(tree.baseTiles[0].isReserved);
        Assert.Equal(0, LM.ChainsawCount);
        Assert.Equal(xp, LM.CurrentXP);

        Assert.True(Play.Click(panel, "BuyChainsawBtn"));
        // 7 gems is one short of the 8 the bundle costs.
        LM.Gems = 7;
        Assert.True(Play.Click("ChainsawPurchasePopup/Buy8"));
        Assert.Equal(7, LM.Gems);
        Assert.Equal(0, LM.ChainsawCount);
        Assert.False(Play.UI("ChainsawPurchasePopup/PurchaseSuccessfulPopup").activeSelf);

        // Calls the purchase method directly with 5, an amount the shop has no bundle for, and no
        // chainsaws are added.
        Play.UI("ChainsawPurchasePopup").GetComponent<ChainsawManager>().PurchaseChainsaw(5);
        Assert.Equal(0, LM.ChainsawCount);
    }

    [Fact]
    public void XpPastTheTargetLevelsUpAndThePopupPaysAndListsTheUnlockedItems()
    {
        NewGame();
        int coins = LM.Coins, gems = LM.Gems, xp = LM.CurrentXP;
        // Pressing K grants XP. The next assertion shows that one press adds 63 XP and that the XP
        // left over after level 1's target carries into level 2.
        Host.PressKey(KeyCode.K);
        Host.Frame();
        Assert.Equal(2, LM.LevelNo);
        Assert.Equal(xp + 63 - Constants.TARGET_FOR_EACH_LEVEL[1], LM.CurrentXP);
        Assert.Equal("LEVEL 2", Txt("TopBar/LevelNo"));
        // Level 2's target is 100, and the bar's fill is CurrentXP / 100, checked to 3 decimals.
        Assert.Equal(LM.CurrentXP + " / 100", Txt("TopBar/Exp"));
        Assert.Equal(LM.CurrentXP / 100f, LM.xpBar.fillAmount, 3);
        Assert.True(Play.UI("LevelUpPopup").activeSelf);
        Assert.Equal("2", Txt("LevelUpPopup/LevelNo"));
        // Reaching level 2 pays 160 coins and 1 gem when the level is reached, not when OK is
        // tapped.
        Assert.Equal(coins + 160, LM.Coins);
        Assert.Equal(gems + 1, LM.Gems);
        Assert.Equal("+160", Txt("LevelUpPopup/CoinReward"));
        // Only as many slots as there are unlocked items are shown: here Slot0 and Slot1, while
        // Slot2 and Slot3 are hidden.
        for (int i = 0; i < 4; i++)
            Assert.Equal(i < 2, Play.UI("LevelUpPopup/Slot" + i).activeSelf);
        Assert.Equal("Villa", Txt("LevelUpPopup/Slot0/Text"));
        Assert.Equal("Market", Txt("LevelUpPopup/Slot1/Text"));
        Assert.True(Play.Click("LevelUpPopup/OK"));
        Assert.False(Play.UI("LevelUpPopup").activeSelf);
        // Closing the popup pays nothing more.
        Assert.Equal(coins + 160, LM.Coins);

        // Two more presses pass level 2's target of 100: level 3 lists the Smithy and the Corn seed.
        Host.PressKey(KeyCode.K);
        Host.Frame();
        Host.PressKey(KeyCode.K);
        Host.Frame();
        Assert.Equal(3, LM.LevelNo);
        Assert.Equal("Smithy", Txt("LevelUpPopup/Slot0/Text"));
        Assert.Equal("Corn", Txt("LevelUpPopup/Slot1/Text"));

        // Level 4 shows four unlocked items and level 5 two: the last two slots are hidden again.
        foreach (int level in new[] { 4, 5 })
        {
            Assert.True(Play.Click("LevelUpPopup/OK"));
            // Each press gets a frame so the key is read before the level is checked again.
            while (LM.LevelNo < level) { Host.PressKey(KeyCode.K); Host.Frame(); }
            // Slot3 is shown at level 4, which unlocks four items, and hidden at level 5.
            Assert.True(Play.UI("LevelUpPopup/Slot3").activeSelf == (level == 4));
        }
        Assert.True(Play.UI("LevelUpPopup/Slot1").activeSelf && !Play.UI("LevelUpPopup/Slot2").activeSelf);
    }

    [Fact]
    public void PassingTheLastLevelShowsTheMaxLabelWithoutALevelUpPopup()
    {
        var folder = NewGame();
        // Sets level 24 with XP one short of its target, so a single K press passes the last
        // level.
        LM.LevelNo = 24;
        LM.CurrentXP = Constants.TARGET_FOR_EACH_LEVEL[24] - 1;
        int coins = LM.Coins;
        Host.PressKey(KeyCode.K);
        Host.Frame();
        Assert.Equal("LV 24 MAX", Txt("TopBar/LevelNo"));
        // At the last level the XP text is emptied, and no popup or coin reward follows.
        Assert.Equal("", Txt("TopBar/Exp"));
        Assert.False(Play.UI("LevelUpPopup").activeSelf);
        Assert.Equal(coins, LM.Coins);
        Assert.True(Play.Click("RightBottomButtons/ProfileButton"));
        Assert.Equal("LV 24 MAX", Txt("ProfilePanel/Level"));
        NoExceptions();

        // The max label is rebuilt from the saved level after a restart.
        Play.StartMain(folder);
        Assert.Equal("LV 24 MAX", Txt("TopBar/LevelNo"));
        Assert.False(Play.UI("LevelUpPopup").activeSelf);
    }

    [Fact]
    public void BuildingAndHarvestingWhatTheGoalsAskCompletesThemAndPaysTheirRewards()
    {
        // StartMain and FinishTutorial are called directly, instead of through NewGame, so the
        // test keeps the farm plane.
        Play.StartMain();
        var farm = Play.FinishTutorial();
        Assert.True(Play.Click("ObjectiveButton"));
        Assert.Equal("Objective 1:", Txt("ObjectivesPanel/ObjectiveCount"));
        Assert.Equal("Build a Cottage", Txt("ObjectivesPanel/Objective"));
        Assert.Equal("0/1", Txt("ObjectivesPanel/Target"));
        Assert.Equal("+20", Txt("ObjectivesPanel/XpReward"));
        Assert.Equal("+100", Txt("ObjectivesPanel/CoinReward"));
        Assert.True(Play.Click("ObjectivesPanel/Close"));

        int xp = LM.CurrentXP, coins = LM.Coins;
        Play.Build(0, Play.FreeTile(0));
        // Building the cottage (type 0) gives 10 XP, and completing the goal adds its 20.
        Assert.Equal(xp + 10 + 20, LM.CurrentXP);
        // The cottage costs 200 coins and the goal pays 100, a net change of -100.
        Assert.Equal(coins - 200 + 100, LM.Coins);
        // ObjectiveNo counts completed goals, so it is 1 after the first goal.
        Assert.Equal(1, OM.ObjectiveNo);
        Assert.True(Play.UI("ObjectiveCompletePopup").activeSelf);
        Host.Run(0.5f);
        // After 0.5 s the popup body has grown to its full scale of 1.
        Assert.Equal(1f, Play.UI("ObjectiveCompletePopup/Body").transform.localScale.x, 3);
        Assert.True(Play.Click("ObjectiveCompletePopup/Body/Close"));

        Assert.True(Play.Click("ObjectiveButton"));
        Assert.Equal("Objective 2:", Txt("ObjectivesPanel/ObjectiveCount"));
        Assert.Equal("Harvest Wheat", Txt("ObjectivesPanel/Objective"));
        // The harvest goal hides the target counter that the build goal showed.
        Assert.False(Play.UI("ObjectivesPanel/Target").activeSelf);
        Assert.True(Play.Click("ObjectivesPanel/Close"));

        coins = LM.Coins;
        // 30 s lets the wheat grow, and tapping the farm plane then harvests it.
        Host.Run(30f);
        Play.Open(farm);
        Assert.Equal(2, OM.ObjectiveNo);
        Assert.Equal(coins + 25 + 50 + 160, LM.Coins); // the crop, the goal, and level 2 that the XP reaches
        Assert.True(Play.UI("ObjectiveCompletePopup").activeSelf);
    }

    [Fact]
    public void PastTheLastGoalTheComingSoonPopupOpensInstead()
    {
        NewGame();
        // Marks every goal as completed.
        OM.ObjectiveNo = OM.TotalObjectiveCount;
        Assert.True(Play.Click("ObjectiveButton"));
        Assert.False(Play.UI("ObjectivesPanel").activeSelf);
        Assert.True(Play.UI("ComingSoonPanel").activeSelf);
        Assert.True(Play.Click("ComingSoonPanel/Close"));
        Assert.False(Play.UI("ComingSoonPanel").activeSelf);
        // Completing another build with no goals left opens the coming-soon panel again.
        Play.Build(0, Play.FreeTile(0));
        Assert.True(Play.UI("ComingSoonPanel").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void RenamingInTheProfileSavesOnOkAndClosingWithoutOkReverts()
    {
        var folder = NewGame();
        Assert.True(Play.Click("RightBottomButtons/ProfileButton"));
        var field = Play.UI("ProfilePanel/NameField").GetComponent<InputField>();
        // A new profile is named NONAME, and the name field stays locked until ChangeBtn is
        // tapped.
        Assert.Equal("NONAME", field.text);
        Assert.Equal("1", Txt("ProfilePanel/Level"));
        Assert.Equal(LM.CurrentXP.ToString(), Txt("ProfilePanel/Exp"));
        Assert.False(field.interactable);

        Assert.True(Play.Click("ProfilePanel/ChangeBtn"));
        Assert.True(field.interactable);
        Host.Type(field, "Sam");
        Host.Run(0.6f);
        Assert.True(Play.Click("ProfilePanel/OkBtn"));
        Assert.Equal("Sam", LM.ProfileName);
        Assert.Equal("Sam", Txt("TopBar/ProfileName"));

        Assert.True(Play.Click("ProfilePanel/ChangeBtn"));
        Host.Run(0.1f);
        // While the field is being edited a bar is appended to its text, but OK still saves plain
        // "Sam".
        Assert.Equal("Sam|", field.text);
        Assert.True(Play.Click("ProfilePanel/OkBtn"));
        Assert.Equal("Sam", LM.ProfileName);

        Assert.True(Play.Click("ProfilePanel/ChangeBtn"));
        Host.Type(field, "Bob");
        // Closing without OK discards the typed name, and reopening the profile shows the saved
        // name again.
        Assert.True(Play.Click("ProfilePanel/Close"));
        Assert.Equal("Sam", LM.ProfileName);
        Assert.True(Play.Click("RightBottomButtons/ProfileButton"));
        Assert.Equal("Sam", field.text);

        Play.StartMain(folder);
        Assert.Equal("Sam", LM.ProfileName);
        Assert.Equal("Sam", Txt("TopBar/ProfileName"));
    }

    [Fact]
    public void TheHappinessPopupShowsTheTotalsProductionSmileysAndSatisfaction()
    {
        NewGame();
        // Buildings 0, 31 and 32 add -5 to the building total, 6 to the decor total and 3 to the
        // plantation total. Their sum of 4 is the overall happiness.
        Play.Build(0, Play.FreeTile(0));
        Play.Build(31, Play.FreeTile(1));
        Play.Build(32, Play.FreeTile(2));
        Host.Run(11f);
        Assert.True(Play.Click("TopBar/HappinessBtn"));
        Assert.Equal("-5", Txt("HappinessPopup/BuildingHappiness"));
        Assert.Equal("6", Txt("HappinessPopup/DecorHappiness"));
        Assert.Equal("3", Txt("HappinessPopup/PlantationHappiness"));
        Assert.Equal("4", Txt("HappinessPopup/OverallHappiness"));
        Assert.Equal(4, LM.Happiness);
        // An overall happiness of 4 gives 0% production. The popup text has two spaces before the
        // figure, while the profile text has one.
        Assert.Equal("Production  0%", Txt("HappinessPopup/Production"));
        Assert.Equal("UI/SmileyAngry", Play.UI("HappinessPopup/BuildingSmiley").GetComponent<Image>().sprite.name);
        Assert.Equal("UI/SmileySad", Play.UI("HappinessPopup/OverallSmiley").GetComponent<Image>().sprite.name);
        Assert.Equal("UI/SmileySad", LM.overallHappinessTopBarImage.sprite.name);
        Assert.Equal(0.25f, LM.SatisfactionLevel);
        Assert.True(Play.Click("HappinessPopup/Close"));
        Assert.False(Play.UI("HappinessPopup").activeSelf);

        Assert.True(Play.Click("RightBottomButtons/ProfileButton"));
        Assert.Equal("4", Txt("ProfilePanel/Happiness"));
        Assert.Equal("Production 0%", Txt("ProfilePanel/Production"));
    }

    [Fact]
    public void ProductionAndSmileysFollowTheHappinessThresholds()
    {
        NewGame();
        // Sets the three totals directly, closes the popup if it is open (the result of that tap
        // is ignored), and reopens it so the popup reads the new totals.
        string Open(int building, int decor, int plant)
        {
            (LM.BuildingTotalHappiness, LM.DecorationTotalHappiness, LM.PlantationTotalHappiness) = (building, decor, plant);
            Play.Click("HappinessPopup/Close");
            Assert.True(Play.Click("TopBar/HappinessBtn"));
            return Txt("HappinessPopup/Production");
        }
        // Substring(9) strips the "UI/Smiley" prefix, leaving Angry, Sad, Ok or Happy.
        string Smiley(string name) => Play.UI("HappinessPopup/" + name + "Smiley").GetComponent<Image>().sprite.name.Substring(9);

        // A building total of -20 gives -1% and -90 gives -3%, with the other two totals at 0.
        Assert.Equal("Production  -1%", Open(-20, 0, 0));
        Assert.Equal("Production  -3%", Open(-90, 0, 0));
        Assert.Equal("Angry", Smiley("Overall"));
        Assert.Equal("Angry", LM.overallHappinessTopBarImage.sprite.name.Substring(9));
        // -1 + 50 + 150 = 199 gives 13%. Building -1 is Angry, decor 50 is Ok and plantation 150
        // is Happy.
        Assert.Equal("Production  13%", Open(-1, 50, 150));
        Assert.Equal(new[] { "Happy", "Angry", "Ok", "Happy" }, new[] { "Overall", "Building", "Decor", "Plantation" }.Select(Smiley));
        // Building 0 is Sad, decor 49 is Sad and plantation 149 is Ok. Together with the previous
        // case this fixes the thresholds at 0/-1, 49/50 and 149/150.
        Open(0, 49, 149);
        Assert.Equal(new[] { "Sad", "Sad", "Ok" }, new[] { "Building", "Decor", "Plantation" }.Select(Smiley));
    }
}
