/*
 * Drives one build-menu button from values set in the editor. Start writes the fixed texts once:
 * name, coin cost, coin and XP income, happiness and build time. OnEnable runs each time the
 * button is shown. It checks the player's level against the unlock level, recolours the cost
 * against current coins, and shows or hides the panels for the building's category and tag.
 * SecToString turns a duration in seconds into the short label used for build time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject buildingGO;

    [SerializeField]
    private GameObject coinImgGO;

    [SerializeField]
    private GameObject timeReqGO;

    [SerializeField]
    private GameObject rewardGO;

    [SerializeField]
    private GameObject unlockInfoGO;

    [SerializeField]
    private GameObject buildingFadeGO;

    [SerializeField]
    private GameObject happinessGO;

    [SerializeField]
    private GameObject lockGO;

    [SerializeField]
    private Text buildingNameText;

    [SerializeField]
    private Text coinsReqText;

    [SerializeField]
    private Text timeReqText;

    [SerializeField]
    private Text coinGenText;

    [SerializeField]
    private Text xpRewardText;

    [SerializeField]
    private Text unlockLevelText;

    [SerializeField]
    private Text happinessRewardText;

    public int unlockAtLevel;

    [SerializeField]
    private int categoryType;//for deciding land type eg. for farming its 1,storage 2,decoration3

    [SerializeField]
    private string buildingName;//building Name

    [SerializeField]
    private Vector2 blockSize;//2*2;3*3 and so on

    [SerializeField]
    private GameObject towerPrefab;//game obj of building

    [SerializeField]
    private Sprite sprite;//sprite

    [SerializeField]
    private int coinsRequired;

    [SerializeField]
    private int gemsRequired;

    [SerializeField]
    private int coinsGen;

    [SerializeField]
    private int xpRewardFirstTime;

    [SerializeField]
    private int xpRewardRepetitive;

    [SerializeField]
    private int happinessReward;

    [SerializeField]
    private int timeRequired;

    [SerializeField]
    private int tagNo;

    public int CategoryType
    {
        get
        {
            return categoryType;
        }
    }

    public string BuildingName
    {
        get
        {
            return buildingName;
        }
    }

    public Vector2 BlockSize
    {
        get
        {
            return blockSize;
        }
    }

    public GameObject TowerPrefab
    {
        get
        {
            return towerPrefab;
        }
    }

    public Sprite Sprite
    {
        get
        {
            return sprite;
        }
    }

    public int CoinsRequired
    {
        get
        {
            return coinsRequired;
        }
    }

    public int GemsRequired
    {
        get
        {
            return gemsRequired;
        }
    }

    public int CoinsGen
    {
        get
        {
            return coinsGen;
        }
    }

    public int XpRewardFirstTime
    {
        get
        {
            return xpRewardFirstTime;
        }
    }

    public int XpRewardRepetitive
    {
        get
        {
            return xpRewardRepetitive;
        }
    }

    public int HappinessReward
    {
        get
        {
            return happinessReward;
        }
    }

    public int TimeRequired
    {
        get
        {
            return timeRequired;
        }
    }

    public int TagNo
    {
        get
        {
            return tagNo;
        }
    }

    // Use this for initialization
    private void Start()
    {
        buildingNameText.text = BuildingName;
        coinsReqText.text = CoinsRequired.ToString();

        // A zero or negative value leaves that text as it was set in the editor.
        if (CoinsGen > 0)
        {
            coinGenText.text = "+" + CoinsGen.ToString() + " Coins";
        }

        if (XpRewardRepetitive > 0)
        {
            xpRewardText.text = "+" + XpRewardRepetitive.ToString() + " XP";
        }

        if (HappinessReward > 0)
        {
            happinessRewardText.text = "Happiness: +" + HappinessReward.ToString();
        }

        // With no build time, the parent of the time text is hidden, which removes the whole time
        // row.
        if (TimeRequired > 0)
        {
            timeReqText.text = SecToString(TimeRequired).ToString();
        }
        else
        {
            timeReqText.transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        Debug.Log("GO :" + this.gameObject.name);
        // The button unlocks once the level reaches unlockAtLevel, so unlockAtLevel 5 already
        // unlocks at level 5.
        if (Singleton<LevelManager>.Instance.LevelNo >= this.unlockAtLevel)
        {
            GetComponent<Button>().interactable = true;
            unlockInfoGO.SetActive(false);
            buildingGO.SetActive(true);
            coinImgGO.SetActive(true);
            // The coin cost text is coloured by comparing the current coins with CoinsRequired,
            // with black passed as the base colour.
            Singleton<LevelManager>.Instance.ChangeColorOnCurrencyAvailibility(Singleton<LevelManager>.Instance.Coins, CoinsRequired, Color.black, coinsReqText);
            if (CategoryType == 1)
            {
                // In category 1, tags 2, 29 and 30 get no build-time panel, and only tags 0 and 1
                // also show the reward panel.
                if (TagNo != 2 && TagNo != 29 && TagNo != 30)
                {
                    timeReqGO.SetActive(true);
                    if (TagNo == 0 || TagNo == 1)
                    {
                        rewardGO.SetActive(true);
                    }
                }
                if (TagNo == 29)
                {
                    // Tag 29 stays locked while FarmPlaneCount is above the level. For example, 5
                    // against level 4 fades the button and disables it, while 4 against level 4
                    // shows it as usable.
                    if (Singleton<LevelManager>.Instance.FarmPlaneCount > Singleton<LevelManager>.Instance.LevelNo)
                    {
                        lockGO.SetActive(true);
                        coinImgGO.SetActive(false);
                        buildingGO.SetActive(false);
                        buildingFadeGO.SetActive(true);
                        GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        lockGO.SetActive(false);
                        buildingFadeGO.SetActive(false);
                    }
                }
            }
            else if (CategoryType == 2 || CategoryType == 3)
            {
                happinessGO.SetActive(true);
            }
        }
        else
        {
            // When the button is still locked, only the unlock text is set here. The other panels
            // keep whatever active state they already had.
            unlockLevelText.text = "Unlock at Level " + unlockAtLevel;
        }
    }

    /// <summary>
    /// The value is split into whole days, hours, minutes and seconds, and only the largest
    /// non-zero unit is shown, plus the next smaller one if that is not zero. For example, 3725
    /// gives 0 days, 1 hour, a remainder of 125, 2 minutes and 5 seconds, so the result is "1
    /// hours 2 mins" and the seconds are dropped.
    /// </summary>
    public static string SecToString(int sec)
    {
        int remaining = sec;
        int days = remaining / (24 * 3600);

        if (days > 0)
        {
            // Each step takes away only what the larger unit used, so later divisions work on the
            // remainder.
            remaining -= days * 24 * 3600;
        }

        int hours = remaining / 3600;

        if (hours > 0)
        {
            remaining -= hours * 3600;
        }

        int minutes = remaining / 60;

        if (minutes > 0)
        {
            remaining -= minutes * 60;
        }

        int seconds = remaining;

        if (days > 0)
        {
            // Units are joined with a space, so 90000 seconds gives "1 days 1 hours".
            return days.ToString() + " days" + (hours != 0 ? " " + hours.ToString() + " hours" : string.Empty);
        }
        else if (hours > 0)
        {
            return hours.ToString() + " hours" + (minutes != 0 ? " " + minutes.ToString() + " mins" : string.Empty);
        }
        else if (minutes > 0)
        {
            return minutes.ToString() + " mins" + (seconds != 0 ? " " + seconds.ToString() + " sec" : string.Empty);
        }
        else
        {
            // Zero, and anything under a minute, ends here, so 0 gives "0 sec".
            return string.Format("{0}", seconds + " sec");
        }
    }
}
