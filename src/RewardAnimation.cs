/*
 * Shows the reward popup for an action on a building. EnableRewardAnimation puts the reward icons
 * on the UI sorting layer. ShowRewardAccToTags then picks which icons appear for the action tag,
 * writes signed amounts from the building into their text meshes and applies the same amounts to
 * the LevelManager totals. The tag therefore decides both what is shown and what the player's
 * resources become, and each call ends with DataControl saving the game. The RewardImages
 * animation plays from its start, and a coroutine switches it off three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardAnimation : Singleton<RewardAnimation>
{
    /// <summary>
    /// Holds the UIInfo from the latest EnableRewardAnimation call; ShowRewardAccToTags reads
    /// visibility toggles and building values through it, so it must be set before that method is
    /// called on its own.
    /// </summary>
    public UIInfo uiinfo;
    public GameObject go;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Entry point for one reward display; tag selects the case in ShowRewardAccToTags, and
    /// isWildTree only controls whether the chainsaw icon is moved to the UI layer.
    /// </summary>
    public void EnableRewardAnimation(UIInfo ui, int tag, bool isWildTree = false)
    {
        Debug.Log("Rewardddd");
        uiinfo = ui;
        if (uiinfo == null)
        {
            Debug.Log("Yeh hai NULL2");
        }
        if (ui.building == null)
        {
            Debug.Log("BUILDING NULL");
        }

        // Each icon's sprite and its text mesh get the same layer and order 3, so the number
        // renders together with its icon.
        ui.coinReward.GetComponent<SpriteRenderer>().sortingOrder = 3;
        ui.coinMeshR.sortingLayerName = "UI";
        ui.coinMeshR.sortingOrder = 3;

        ui.xpReward.GetComponent<SpriteRenderer>().sortingOrder = 3;
        ui.xpMeshR.sortingLayerName = "UI";
        ui.xpMeshR.sortingOrder = 3;

        ui.hapiness.GetComponent<SpriteRenderer>().sortingOrder = 3;
        ui.hapinessMeshR.sortingLayerName = "UI";
        ui.hapinessMeshR.sortingOrder = 3;

        ui.gems.GetComponent<SpriteRenderer>().sortingOrder = 3;
        ui.gemsMeshR.sortingLayerName = "UI";
        ui.gemsMeshR.sortingOrder = 3;

        // Only this step relayers the chainsaw icon, and tag 10 is the case that shows it, so
        // callers passing tag 10 should pass isWildTree as true for the chainsaw to sort like the
        // other icons.
        if (isWildTree)
        {
            ui.chainsaw.GetComponent<SpriteRenderer>().sortingOrder = 3;
            ui.chainsawMeshR.sortingLayerName = "UI";
            ui.chainsawMeshR.sortingOrder = 3;
        }

        ShowRewardAccToTags(tag, ui);

        Debug.Log("Reeeeee " + ui.RewardImages.name);
        ui.RewardImages.transform.GetChild(0).gameObject.SetActive(true);
        ui.RewardImages.GetComponent<Animator>().enabled = true;
        // Layer -1 with normalized time 0 restarts the RewardAnimation state from its first frame
        // even if it was already playing.
        ui.RewardImages.GetComponent<Animator>().Play("RewardAnimation", -1, 0f);
        // Each call starts its own timer; if a second call comes within three seconds, the first
        // timer still turns the popup off at its own deadline.
        StartCoroutine(StopAnimation(ui));

        if (uiinfo == null)
        {
            Debug.Log("Yeh hai NULL3");
        }
    }

    /// <summary>
    /// Undoes the two steps that start the animation: it hides child 0 of RewardImages and disables
    /// its Animator.
    /// </summary>
    IEnumerator StopAnimation(UIInfo ui)
    {
        yield return new WaitForSeconds(3f);
        Debug.Log("STop");
        ui.RewardImages.transform.GetChild(0).gameObject.SetActive(false);
        ui.RewardImages.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Switches the reward icons on or off for the tag, prefixes each shown amount with - for a
    /// cost or + for a gain, and applies that amount to LevelManager; unmatched tags change nothing
    /// before the save.
    /// </summary>
    public void ShowRewardAccToTags(int tag, UIInfo ui)
    {
        Debug.Log("TUGGGGGG : " + tag);
        if (tag == 1 || tag == 4 || tag == 14)
        {
            uiinfo.xpReward.SetActive(true);
            uiinfo.coinReward.SetActive(true);
            uiinfo.hapiness.SetActive(true);
            uiinfo.gems.SetActive(false);

            // Tag 1 example: with PlaceItemCost 100, HapinessReward 5 and XpReward 10, the texts
            // show -100, -5 and +10, 100 coins and 5 happiness are removed and 10 XP is added; tag
            // 14 differs only by adding the happiness.
            if (tag == 1)
            {
                Debug.Log("PlaceItemCost : " + uiinfo.building.PlaceItemCost);
                ui.coinTextMesh.text = "-" + ui.building.PlaceItemCost;
                Singleton<LevelManager>.Instance.SubstractCoins(uiinfo.building.PlaceItemCost);

                ui.hapinessTextMesh.text = "-" + ui.building.HapinessReward;
                Singleton<LevelManager>.Instance.SubstractHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
            }
            else if (tag == 4)
            {
                // Tag 4 charges FarmPlaneCost instead of PlaceItemCost and, like tag 1, takes
                // happiness away.
                ui.coinTextMesh.text = "-" + ui.building.FarmPlaneCost;
                Singleton<LevelManager>.Instance.SubstractCoins(uiinfo.building.FarmPlaneCost);

                ui.hapinessTextMesh.text = "-" + ui.building.HapinessReward;
                Singleton<LevelManager>.Instance.SubstractHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
            }
            else if (tag == 14)
            {
                Debug.Log("PlaceItemCost : " + uiinfo.building.PlaceItemCost);
                ui.coinTextMesh.text = "-" + ui.building.PlaceItemCost;
                Singleton<LevelManager>.Instance.SubstractCoins(uiinfo.building.PlaceItemCost);

                ui.hapinessTextMesh.text = "+" + ui.building.HapinessReward;
                Singleton<LevelManager>.Instance.AddHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
            }

            ui.xpTextMesh.text = "+" + ui.building.XpReward;
            Singleton<LevelManager>.Instance.AddXP(uiinfo.building.XpReward);
        }
        else if (tag == 2 || tag == 3 || tag == 9)
        {
            // Tags 2, 3 and 9 show only coins and XP; the happiness and gems icons are hidden.
            uiinfo.coinReward.SetActive(true);
            uiinfo.xpReward.SetActive(true);
            uiinfo.hapiness.SetActive(false);
            uiinfo.gems.SetActive(false);

            if (tag == 2)
            {
                ui.coinTextMesh.text = "-" + ui.building.UpgradeBuildingCost;
                Singleton<LevelManager>.Instance.SubstractCoins(uiinfo.building.UpgradeBuildingCost);

                Singleton<LevelManager>.Instance.AddXP(uiinfo.building.XpReward);
                ui.xpTextMesh.text = "+" + ui.building.XpReward;
            }
            else if (tag == 3)
            {
                ui.coinTextMesh.text = "+" + ui.building.CoinGenQuantity;
                Singleton<LevelManager>.Instance.AddCoins(uiinfo.building.CoinGenQuantity);

                // Collecting coins overwrites the building's XpReward with XpRewardRepetitive, so
                // from then on this case and every later tag that reads XpReward grant the
                // repetitive amount.
                uiinfo.building.XpReward = uiinfo.building.XpRewardRepetitive;
                Singleton<LevelManager>.Instance.AddXP(uiinfo.building.XpReward);
                ui.xpTextMesh.text = "+" + ui.building.XpReward;

            }
            else if (tag == 9)
            {
                // Tag 9 takes both its coin and XP amounts from the crop-cutting fields, not from
                // XpReward.
                ui.coinTextMesh.text = "+" + ui.building.CutCropsRewardCoins;
                Singleton<LevelManager>.Instance.AddCoins(uiinfo.building.CutCropsRewardCoins);

                Singleton<LevelManager>.Instance.AddXP(uiinfo.building.CutCropsRewardXp);
                ui.xpTextMesh.text = "+" + ui.building.CutCropsRewardXp;
            }
        }
        else if (tag == 5)
        {
            // Tag 5 charges MaintainBuildingCost in gems and grants XpReward.
            uiinfo.xpReward.SetActive(true);
            uiinfo.gems.SetActive(true);
            uiinfo.hapiness.SetActive(false);
            uiinfo.coinReward.SetActive(false);

            if (tag == 5)
            {
                ui.gemsTextMesh.text = "-" + ui.building.MaintainBuildingCost;
                Singleton<LevelManager>.Instance.SubstractGems(uiinfo.building.MaintainBuildingCost);
            }
            ui.xpTextMesh.text = "+" + ui.building.XpReward;
            Singleton<LevelManager>.Instance.AddXP(uiinfo.building.XpReward);

           
        }
        else if (tag == 6)
        {
            // Tag 6 charges DeleteItemCost in gems and adds HapinessReward, with the XP and coins
            // icons hidden.
            uiinfo.gems.SetActive(true);
            uiinfo.hapiness.SetActive(true);
            uiinfo.xpReward.SetActive(false);
            uiinfo.coinReward.SetActive(false);

            ui.gemsTextMesh.text = "-" + ui.building.DeleteItemCost;
            ui.hapinessTextMesh.text = "+" + ui.building.HapinessReward;

            Singleton<LevelManager>.Instance.AddHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
            Singleton<LevelManager>.Instance.SubstractGems(uiinfo.building.DeleteItemCost);

        }
        else if (tag == 7)
        {
            uiinfo.hapiness.SetActive(true);
            uiinfo.coinReward.SetActive(false);
            uiinfo.xpReward.SetActive(false);
            uiinfo.gems.SetActive(false);

            ui.hapinessTextMesh.text = "+" + ui.building.HapinessReward;

            Singleton<LevelManager>.Instance.AddHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
        }
        else if (tag == 8)
        {
            uiinfo.hapiness.SetActive(true);
            uiinfo.coinReward.SetActive(true);
            uiinfo.gems.SetActive(false);
            uiinfo.xpReward.SetActive(false);

            ui.hapinessTextMesh.text = "+" + ui.building.HapinessReward;
            ui.coinTextMesh.text = "+" + ui.building.SellItemCost;

            Singleton<LevelManager>.Instance.AddHappiness(uiinfo.building.HapinessReward, uiinfo.building.CategoryType);
            Singleton<LevelManager>.Instance.AddCoins(uiinfo.building.SellItemCost);
        }
        else if (tag == 10)
        {
            // Tag 10 removes TreeCutCost from the chainsaw count and grants XpReward.
            uiinfo.xpReward.SetActive(true);
            uiinfo.chainsaw.SetActive(true);
            uiinfo.hapiness.SetActive(false);
            uiinfo.coinReward.SetActive(false);

            ui.chainsawTextMesh.text = "-" + ui.building.TreeCutCost;
            Singleton<LevelManager>.Instance.SubstractChainsaw(uiinfo.building.TreeCutCost);

            ui.xpTextMesh.text = "+" + ui.building.XpReward;
            Singleton<LevelManager>.Instance.AddXP(uiinfo.building.XpReward);
        }
        else if (tag == 11 || tag == 12 || tag == 15)
        {
            // Tags 11, 12 and 15 pay gems for speeding up an upgrade, coin generation and a
            // harvest; they show only the gems icon and grant no XP.
            uiinfo.gems.SetActive(true);
            uiinfo.hapiness.SetActive(false);
            uiinfo.coinReward.SetActive(false);
            uiinfo.xpReward.SetActive(false);

            if (tag == 11)
            {
                ui.gemsTextMesh.text = "-" + ui.building.SpeedUpUpgradeCost;
                Singleton<LevelManager>.Instance.SubstractGems(uiinfo.building.SpeedUpUpgradeCost);
            }
            else if (tag == 12)
            {
                ui.gemsTextMesh.text = "-" + ui.building.SpeedUpCoinGenCost;
                Singleton<LevelManager>.Instance.SubstractGems(uiinfo.building.SpeedUpCoinGenCost);
            }
            else if(tag==15)
            {
                ui.gemsTextMesh.text = "-" + ui.building.SpeedUpHarvestCost;
                Singleton<LevelManager>.Instance.SubstractGems(uiinfo.building.SpeedUpHarvestCost);
            }
        }
        else if (tag == 13)
        {
            // Tag 13 charges SeedCropCost in coins, with only the coins icon visible.
            uiinfo.coinReward.SetActive(true);
            uiinfo.hapiness.SetActive(false);
            uiinfo.gems.SetActive(false);
            uiinfo.xpReward.SetActive(false);

            ui.coinTextMesh.text = "-" + ui.building.SeedCropCost;
            Singleton<LevelManager>.Instance.SubstractCoins(uiinfo.building.SeedCropCost);
        }

        // Runs after the LevelManager totals change, so the saved game includes this reward; it
        // runs for any tag value.
        Singleton<DataControl>.Instance.SaveGame();
    }

}
