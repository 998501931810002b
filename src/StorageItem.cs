/*
 * Serves as the data component on both storage prefabs and their UI copies: fields set in the
 * inspector are exposed through properties, read-only for block size, prefab, sprite, quantity
 * text and sell price. An item writes itself as one StorageItem XML element under the document
 * root and can read the same attributes back, and its sell button hands the item to the Storage
 * confirmation popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class StorageItem : MonoBehaviour
{
    [SerializeField]
    private Vector2 blockSize = default(Vector2);
    [SerializeField]
    private GameObject towerPrefab=default(GameObject);
    [SerializeField]
    private Sprite sprite= default(Sprite);
    [SerializeField]
    private Text quantityText= default(Text);
    [SerializeField]
    private int itemType= default(int);
    [SerializeField]
    private int categoryType= default(int);
    [SerializeField]
    private int quantityCount= default(int);
    [SerializeField]
    private int upgradeLevel= default(int);
    [SerializeField]
    private int seedType = default(int);
    [SerializeField]
    private int itemPrice= default(int);
    [SerializeField]
    private string itemName= default(string);
    [SerializeField]
    private int sellBuildingPrice= default(int);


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

    public Text QuantityText
    {
        get
        {
            return quantityText;
        }
    }

    /// <summary>
    /// Storage replaces this with the item's index in StorageBuildingsPrefabs once it is stored,
    /// and LoadStorage uses the saved value as that index.
    /// </summary>
    public int ItemType
    {
        get
        {
            return itemType;
        }
        set
        {
            itemType = value;
        }
    }

    /// <summary>
    /// Picks the UI parent in Storage: 1 buildings, 2 decor, 3 plants.
    /// </summary>
    public int CategoryType
    {
        get
        {
            return categoryType;
        }
        set
        {
            categoryType = value;
        }
    }

    /// <summary>
    /// On prefab components this is the stored count that gets saved; on UI copies it is the count
    /// shown and sold.
    /// </summary>
    public int QuantityCount
    {
        get
        {
            return quantityCount;
        }
        set
        {
            quantityCount = value;
        }
    }

    public int UpgradeLevel
    {
        get
        {
            return upgradeLevel;
        }
        set
        {
            upgradeLevel = value;
        }
    }

    public int SeedType
    {
        get
        {
            return seedType;
        }
        set
        {
            seedType = value;
        }
    }

    public int ItemPrice
    {
        get
        {
            return itemPrice;
        }
        set
        {
            itemPrice = value;
        }
    }

    public string ItemName
    {
        get
        {
            return itemName;
        }
        set
        {
            itemName = value;
        }
    }

    /// <summary>
    /// Coins per unit, used by the sell spinner to compute price.
    /// </summary>
    public int SellBuildingPrice
    {
        get
        {
            return sellBuildingPrice;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
    }

    

    /// <summary>
    /// Attribute names here, including UpgradedLevel and Quantitiy, must match the names
    /// LoadStorage and LoadStorageItems read.
    /// </summary>
    public void SaveStorageItems(XmlDocument d)
    {
        XmlElement e = d.CreateElement("StorageItem");
        e.SetAttribute("ItemType", ItemType.ToString());
        e.SetAttribute("CategoryType", CategoryType.ToString());


        e.SetAttribute("UpgradedLevel", UpgradeLevel.ToString());
        Debug.Log("QuantityCount :" + QuantityCount + "// " + name);
        e.SetAttribute("Quantitiy", QuantityCount.ToString());

        e.SetAttribute("SeedType", SeedType.ToString());
        d.DocumentElement.AppendChild(e);
    }

    /// <summary>
    /// int.Parse throws if an attribute is missing or not numeric.
    /// </summary>
    public void LoadStorageItems(XmlElement e)
    {
        ItemType = int.Parse(e.GetAttribute("ItemType"));
        CategoryType = int.Parse(e.GetAttribute("CategoryType"));
        UpgradeLevel = int.Parse(e.GetAttribute("UpgradedLevel"));
        QuantityCount = int.Parse(e.GetAttribute("Quantitiy"));
        SeedType = int.Parse(e.GetAttribute("SeedType"));
    }

    /// <summary>
    /// Makes this item the one being sold and opens the confirmation popup.
    /// </summary>
    public void SellButtonClick()
    {
        Singleton<Storage>.Instance.EnableConfirmationPopup(this);
    }
}
