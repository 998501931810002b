/*
 * Drives one crop entry in a menu. Inspector-set values are exposed through read-only properties,
 * and only CropImg has a setter. Start writes these values into the labels. Each OnEnable greys
 * out and locks the entry when the player's level is below UnlockAtLevel. It also has LevelManager
 * color the cost text by comparing the current coins with Cost.
 */
using UnityEngine.UI;
using UnityEngine;

public class CropScript : MonoBehaviour
{
    public CanvasGroup cg;
    [SerializeField]
    private int cropId;
    public string Name;
    public Text costText;
    [SerializeField]
    private int cost;
    [SerializeField]
    private int speedUpCost;
    public Text spendText;
    [SerializeField]
    private int spend;
    [SerializeField]
    private int earnCoins;
    [SerializeField]
    private int earnsXp;
    [SerializeField]
    private Sprite cropImg;
    public Text unlockLevelText;
    [SerializeField]
    private int unlockAtLevel;
    public GameObject CostGO;
    public Text earnText;
    private void Start()
    {
        // Unity runs Start once, after the first OnEnable, so these labels are set a single time
        // and are not refreshed on later enables.
        earnText.text = "Earns:    +" + EarnCoins+ " Coins , " +  EarnsXp+"XP";
        spendText.text = "Spend:   " + Numbers.SecToString(Spend);
        costText.text = Cost.ToString();
        unlockLevelText.text = "Availible at Level " + unlockAtLevel;
    }

    private void Update()
    {

    }

    private void OnEnable()
    {
        // A level equal to UnlockAtLevel counts as unlocked. The check runs again on every enable,
        // so a level gained meanwhile takes effect the next time this object is enabled.
        if(Singleton<LevelManager>.Instance.LevelNo >= UnlockAtLevel)
        {
            EnableCropInMenu();
        }
        else
        {
            DisabeCropInMenu();
        }

        Debug.Log("Coins :" + Singleton<LevelManager>.Instance.Coins + "Cost :" + Cost);
        Singleton<LevelManager>.Instance.ChangeColorOnCurrencyAvailibility(Singleton<LevelManager>.Instance.Coins, Cost, new Color32(120, 69, 32, 255), costText);
    }

    public int CropId
    {
        get
        {
            return cropId;
        }
    }

    public int Cost
    {
        get
        {
            return cost;
        }
    }

    public int SpeedUpCost
    {
        get
        {
            return speedUpCost;
        }
    }

    public int Spend
    {
        get
        {
            return spend;
        }
    }
    public int EarnCoins
    {
        get
        {
            return earnCoins;
        }
    }

    public int EarnsXp
    {
        get
        {
            return earnsXp;
        }
    }

    public Sprite CropImg
    {
        get
        {
            return cropImg;
        }
        set
        {
            cropImg = value;
        }
    }

    public int UnlockAtLevel
    {
        get
        {
            return unlockAtLevel;
        }
    }

    /// <summary>
    /// EnableCropInMenu and DisabeCropInMenu set the same six things to opposite states: button
    /// interactability, alpha, the earn, spend and unlock labels, and the cost group.
    /// </summary>
    public void EnableCropInMenu()
    {
        GetComponent<Button>().interactable = true;
        cg.alpha = 1.0f;
        earnText.gameObject.SetActive(true);
        spendText.gameObject.SetActive(true);
        unlockLevelText.gameObject.SetActive(false);
        CostGO.SetActive(true);
    }

    public void  DisabeCropInMenu()
    {
        GetComponent<Button>().interactable = false;
        // Alpha 0.44 dims the locked entry, and the unlock-level label takes the place of the
        // earn, spend and cost display.
        cg.alpha = 0.44f;
        earnText.gameObject.SetActive(false);
        spendText.gameObject.SetActive(false);
        unlockLevelText.gameObject.SetActive(true);
        CostGO.SetActive(false);
    }
}
