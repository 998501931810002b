/*******************************************************************
 * 
 * LevelUpManager class handles EnableLevelUpPopup and DisableLevelUpPopup
 * functionality according to user level up.
 * 
 * ***************************************************************** */

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opening the popup pays the reward: OnEnable adds the level's coins and gems and fills the
/// unlocked-item slots, so each activation of this object pays out again.
/// </summary>
public class LevelUpManager : Singleton<LevelUpManager>
{
    [SerializeField]
    Text levelNoText, gemRewardText, coinRewardText;
    /// <summary>
    /// Display slots for unlocked items; each slot's parent holds the image, a name Text as child 1
    /// and a marker object as child 2.
    /// </summary>
    public GameObject[] ItemsUnlocked;

    public GameObject[]     TotalBuildingItems;
    public GameObject[]     TotalDecorItems;
    public GameObject[]     TotalPlantationItems;


    /// <summary>
    /// Set from this object in OnEnable, which Unity runs before Start, so the null check in Start
    /// reports only a missing component.
    /// </summary>
    ItemsUnlockedInfo _ItemsUnlockedInfo;


    [System.Serializable]
    public class UnlockAccToLevels
    {
        public GameObject[] itemsToUnlock;
    }
    /// <summary>
    /// Indexed directly by level number, so entry n lists the items shown on reaching level n and
    /// needs at least UNLOCK_ITEM_QUANTITY[n] items.
    /// </summary>
    public UnlockAccToLevels[] levels;

    void Start()
    {
        if (_ItemsUnlockedInfo == null)
        {
            Debug.Log("_ItemsUnlockedInfo is NULL");
        }
    }

    void Update()
    {

    }

    void OnEnable()
    {
        // This level number indexes the three reward tables and levels, so each needs an entry at
        // that index.
        int levelNo = Singleton<LevelManager>.Instance.LevelNo;
        _ItemsUnlockedInfo = this.transform.GetComponent<ItemsUnlockedInfo>();
        Debug.Log("ItemsUnlockedInfo : " + (FindObjectOfType<ItemsUnlockedInfo>().gameObject).name);
        Debug.Log("LevelNo :" + levelNo);
        levelNoText.text = levelNo.ToString();
        gemRewardText.text = "+" + Constants.GEM_REWARD_FOR_EACH_LEVEL[levelNo].ToString();
        coinRewardText.text = "+" + Constants.COIN_REWARD_FOR_EACH_LEVEL[levelNo].ToString();
        // The reward is added as the popup opens, not on OK, so closing it grants nothing more.
        Singleton<LevelManager>.Instance.AddCoins(Constants.COIN_REWARD_FOR_EACH_LEVEL[levelNo]);
        Singleton<LevelManager>.Instance.AddGems(Constants.GEM_REWARD_FOR_EACH_LEVEL[levelNo]);
        // Only the first UNLOCK_ITEM_QUANTITY[levelNo] slots are filled and activated; later slots
        // are hidden, so none shows an earlier level's item.
        for (int i = 0; i < ItemsUnlocked.Length; i++)
            ItemsUnlocked[i].transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < Constants.UNLOCK_ITEM_QUANTITY[levelNo]; i++)
        {
            Debug.Log("i : " + i + "/ " + levelNo);
            if (ItemsUnlocked[0] == null)
            {
                Debug.Log("ItemsUnlocked [0] is NULL");
            }
            // Copies sprite and scale from the item object, then SetNativeSize resizes the rect to
            // the new sprite's pixel size.
            ItemsUnlocked[i].GetComponent<Image>().sprite = levels[levelNo].itemsToUnlock[i].GetComponent<Image>().sprite;
            ItemsUnlocked[i].GetComponent<RectTransform>().localScale = levels[levelNo].itemsToUnlock[i].GetComponent<RectTransform>().localScale;
            ItemsUnlocked[i].GetComponent<Image>().SetNativeSize();
            ItemsUnlocked[i].transform.parent.gameObject.SetActive(true);
            ItemsUnlocked[i].transform.parent.GetChild(1).GetComponent<Text>().text = levels[levelNo].itemsToUnlock[i].GetComponent<ItemsUnlockedInfo>().name;
            // Only the first slot's child 2 is toggled, and it is shown just when the first
            // unlocked item has id 29.
            if (i == 0)
            {
                if (levels[levelNo].itemsToUnlock[i].GetComponent<ItemsUnlockedInfo>().id == 29)
                {
                    ItemsUnlocked[i].transform.parent.GetChild(2).gameObject.SetActive(true);
                    
                }
                else
                {
                    ItemsUnlocked[i].transform.parent.GetChild(2).gameObject.SetActive(false);
                }

            }
        }
        // Saving right after the rewards keeps the added coins and gems even if the game exits
        // while the popup is still open.
        Singleton<DataControl>.Instance.SaveGame();
        
        Singleton<SoundController>.Instance.FinishSound();


    }
   


    /*----------------------------------------------------------------------------
     * Function Name: EnableLevelUpPopup
     * 
     * Description: Enable LevelUpPopUp.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void EnableLevelUpPopup()
    {
        // Unity runs OnEnable only on the change from inactive to active, so calling this while
        // the popup is already open pays nothing.
        gameObject.SetActive(true);

    }

    /*----------------------------------------------------------------------------
     * Function Name: DisableLevelUpPopup
     * 
     * Description: Disable LevelUpPopUp.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void DisableLevelUpPopup()
    {
        gameObject.SetActive(false);

    }

    /*----------------------------------------------------------------------------
     * Function Name: OkClicked
     * 
     * Description: play sound effect and disables LevelUpPopup.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void OkClicked()
    {
        // Deactivation alone; the next EnableLevelUpPopup runs OnEnable again for the then-current
        // level.
        DisableLevelUpPopup();
        Singleton<SoundController>.Instance.TapSound();

    }
}
