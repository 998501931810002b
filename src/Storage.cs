/*
 * Keeps the player's stored buildings, decorations and plants. StorageItemsList holds StorageItem
 * components of prefabs in StorageBuildingsPrefabs, and a UI copy of each is instantiated under
 * one of three category parents. Start creates the list, and LoadStorage runs a second later to
 * rebuild the list and UI from Storage.dat; count changes are written back through SaveStorage.
 * Selling goes from an item's sell button to EnableConfirmationPopup, then AddCount moves a
 * quantity spinner and Confirm pays coins, lowers the count and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using UnityEngine.UI;

public class Storage : Singleton<Storage>
{
    string configFilename = "Storage.dat";
    /// <summary>
    /// True only while LoadStorage reads the file; during that time SaveStorage returns without
    /// writing, so loading cannot overwrite the file it is reading.
    /// </summary>
    public bool IsStorageLoading = false;
    public GameObject[] StorageBuildingsPrefabs;
    public GameObject BuildingStorageParent;
    public GameObject DecorStorageParent;
    public GameObject PlantStorageParent;
    /// <summary>
    /// Entries are prefab components, not the UI copies, so quantities set here live on the
    /// prefabs; an entry's ItemType is its index in StorageBuildingsPrefabs.
    /// </summary>
    public List<StorageItem> StorageItemsList { get; set; }

    public StorageItem si;
    public GameObject ConfirmationPopup;
    public Text description;
    public Button ConfirmSellButton;
    public Dropdown dropDown;
    /// <summary>
    /// count is the number of units picked in the sell spinner and price is count times the unit
    /// sell price; _si and index remember the item and list position that Confirm updates.
    /// </summary>
    int count, price;
    StorageItem _si;
    int index;

    public Text spinnerQtyText;
    public Text spinnerCoinText;


    // Use this for initialization
    void Start()
    {
        StorageItemsList = new List<StorageItem>();
        StorageItemsList.Clear();
        Debug.Log("start");
        Invoke("LoadStorage", 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing C discards the list and all UI entries and rebuilds both from the saved file.
        if (Input.GetKeyDown(KeyCode.C))
        {
            StorageItemsList.Clear();
            foreach (GameObject parent in new GameObject[] { BuildingStorageParent, DecorStorageParent, PlantStorageParent })
                foreach (Transform t in parent.transform)
                    Destroy(t.gameObject);
            LoadStorage();
        }
    }


    /// <summary>
    /// Adds one unit of a placed building to storage, matched by BuildingType and UpgradeLevel: a
    /// matching list entry gets its count raised, otherwise a matching prefab is added as a new
    /// entry with a new UI copy, and the file is saved.
    /// </summary>
    public void AddItemsToStorageList(GameObject gObj)
    {
        int type = gObj.GetComponent<Building>().BuildingType;
        int level = gObj.GetComponent<Building>().UpgradeLevel;
        Debug.Log("type :" + type);
        Debug.Log("upgradeLevel :" + level);
        if (StorageItemsList.Count <= 0)
        {
            Debug.Log("StorageBuildingsPrefabs Length : " + StorageBuildingsPrefabs.Length);
            for (int i = 0; i < StorageBuildingsPrefabs.Length; i++)
            {
                Debug.Log("ItemType : " + StorageBuildingsPrefabs[i].GetComponent<StorageItem>().ItemType + " type :" + type);
                Debug.Log("UpgradeLevel : " + StorageBuildingsPrefabs[i].GetComponent<StorageItem>().UpgradeLevel + " level :" + level);
                Debug.Log("I : " + i);

                // With an empty list, the first prefab whose ItemType and UpgradeLevel match
                // becomes the only entry; its ItemType becomes its index i, and
                // StorageItemsList[0] is that same component, so its count goes up by one.
                if (StorageBuildingsPrefabs[i].GetComponent<StorageItem>().ItemType == type && StorageBuildingsPrefabs[i].GetComponent<StorageItem>().UpgradeLevel == level)
                {

                    StorageItem si = StorageBuildingsPrefabs[i].GetComponent<StorageItem>();
                    StorageItemsList.Add(si);
                    si.ItemType = i;
                    StorageItemsList[0].GetComponent<StorageItem>().QuantityCount++;
                    BuildingAdd(i, si.UpgradeLevel, si.QuantityCount, si.CategoryType);
                    Debug.Log("Count2 : " + Singleton<Storage>.Instance.StorageItemsList.Count);
                    SaveStorage();
                    break;
                }
            }
        }
        else if (StorageItemsList.Count > 0)
        {
            Debug.Log("ListCount :" + StorageItemsList.Count);
            for (int i = 0; i < StorageItemsList.Count; i++)
            {
                StorageItem si = StorageItemsList[i].GetComponent<StorageItem>();

                // List entries carry prefab indices, so level-2 buildings of type 0 and 1 are
                // compared as 36 and 37.
                if (type == 0 && level == 2)
                {
                    type = 36;
                }
                else if (type == 1 && level == 2)
                {
                    type = 37;
                }

                Debug.Log("type2 : " + type);

                if (StorageItemsList[i].ItemType == type && StorageItemsList[i].UpgradeLevel == level)
                {
                    si.QuantityCount++;
                    Debug.Log("Quantity : " + si.QuantityCount);
                    Debug.Log("StorageItemsList II : " + StorageItemsList[i].name);
                    // The UI copy is found by the list entry's name, which matches because
                    // BuildingAdd strips (Clone) from the copy's name.
                    UpdateCountIfAlreadyAdded(StorageItemsList[i].name, si.QuantityCount, StorageItemsList[i].ItemType, si.CategoryType);
                    SaveStorage();
                    return;
                }
            }
            for (int i = 0; i < StorageBuildingsPrefabs.Length; i++)
            {
                Debug.Log("ItemType : " + StorageBuildingsPrefabs[i].GetComponent<StorageItem>().ItemType + " type :" + type);
                Debug.Log("UpgradeLevel : " + StorageBuildingsPrefabs[i].GetComponent<StorageItem>().UpgradeLevel + " level :" + level);
                Debug.Log("J : " + i);


                StorageItem si = StorageBuildingsPrefabs[i].GetComponent<StorageItem>();

                // The prefab search maps 36 and 37 back to 0 and 1; this loop does not break, so
                // each matching prefab is added with its own UI copy.
                if (type == 36 && level == 2)
                {
                    type = 0;
                }
                else if (type == 37 && level == 2)
                {
                    type = 1;
                }

                Debug.Log("type : " + type);
                Debug.Log("si.ItemType : " + si.ItemType);


                if (si.ItemType == type && si.UpgradeLevel == level)
                {
                    StorageItemsList.Add(si);
                    si.ItemType = i;
                    si.QuantityCount++;
                    BuildingAdd(i, si.UpgradeLevel, si.QuantityCount, si.CategoryType);
                }
            }
            Debug.Log("Count3 : " + Singleton<Storage>.Instance.StorageItemsList.Count);
            SaveStorage();
        }
    }

    
    /// <summary>
    /// Writes a fresh document each time: a root item element with a name child, then one
    /// StorageItem element per list entry, appended by SaveStorageItems.
    /// </summary>
    public void SaveStorage()
    {
        Debug.Log("IsStorageLoading "+IsStorageLoading);
        if (IsStorageLoading)
        {
                return;
        }
        string filePath = MyUtils.pathForDocumentsFile(configFilename);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<item><name>player</name></item>");
        
        Debug.Log("Count1 : " + Singleton<Storage>.Instance.StorageItemsList.Count);
        for (int i = 0; i < Singleton<Storage>.Instance.StorageItemsList.Count; i++)
        {
                Singleton<Storage>.Instance.StorageItemsList[i].SaveStorageItems(doc);
        }

        doc.Save(filePath);

    }

    public void LoadStorage()
    {
        string filePath = MyUtils.pathForDocumentsFile(configFilename);

        // With no file yet, the current list is written first so the Load call below has a
        // document; at Start that list is empty.
        if (!File.Exists(filePath))
        {
            SaveStorage();
        }
        IsStorageLoading = true;
        XmlDocument d = new XmlDocument();
        d.XmlResolver = null;
        d.Load(filePath);
        Singleton<LevelManager>.Instance.placingExistingBuilding = true;
        if (d != null)
        {
            XmlElement root = d.DocumentElement;
            XmlNodeList children = root.ChildNodes;

            foreach (XmlElement e in children)
            {
                if (e.Name == "StorageItem")
                {
                    int type = int.Parse(e.GetAttribute("ItemType"));
                    int level = int.Parse(e.GetAttribute("UpgradedLevel"));

                    int quantity = int.Parse(e.GetAttribute("Quantitiy"));
                    int category = int.Parse(e.GetAttribute("CategoryType"));
                    // ItemType indexes StorageBuildingsPrefabs directly, so reordering that array
                    // changes which item each saved entry loads as.
                    BuildingAdd(type, level, quantity, category);
                    StorageItemsList.Add(StorageBuildingsPrefabs[type].GetComponent<StorageItem>());
                    StorageBuildingsPrefabs[type].GetComponent<StorageItem>().QuantityCount = quantity;
                }
            }
        }
        IsStorageLoading = false;
    }

    /// <summary>
    /// Instantiates the UI copy of the prefab at index type, parents it by categoryType (1
    /// buildings, 2 decor, 3 plants) and shows the quantity; level-2 types 0 and 1 use prefab
    /// indices 35 and 36 instead.
    /// </summary>
    public void BuildingAdd(int type, int level, int quantity, int categoryType)
    {
        if (type == 0 && level == 2)
        {
            type = 35;
        }
        else if (type == 1 && level == 2)
        {
            type = 36;
        }
        GameObject go = Instantiate(StorageBuildingsPrefabs[type], Vector2.zero, Quaternion.identity);
        go.name = go.name.Replace("(Clone)", string.Empty).Trim();
        if (categoryType == 1)
        {
            go.transform.SetParent(BuildingStorageParent.transform);
        }
        else if (categoryType == 2)
        {
            go.transform.SetParent(DecorStorageParent.transform);
        }
        else if (categoryType == 3)
        {
            go.transform.SetParent(PlantStorageParent.transform);
        }
        // SetParent keeps world scale by default, so local scale is reset to one after parenting.
        go.transform.localScale = Vector2.one;
        StorageItem si = go.GetComponent<StorageItem>();
        si.QuantityCount = quantity;
        si.QuantityText.text = quantity.ToString();

    }

    /// <summary>
    /// Updates the count shown on the UI copy called name under the category's parent; that child
    /// must exist, because Find's result is used directly.
    /// </summary>
    public void UpdateCountIfAlreadyAdded(string name, int quantity, int type, int categoryType)
    {
        Debug.Log("ITEM : " + name);
        Debug.Log("Update Quantity : " + quantity);
        StorageItem si;
         if (categoryType == 1)
         {
              si = BuildingStorageParent.transform.Find(name).GetComponent<StorageItem>();
              si.QuantityCount = quantity;
              si.QuantityText.text = quantity.ToString();
         }
         else if (categoryType == 2)
         {
              si = DecorStorageParent.transform.Find(name).GetComponent<StorageItem>();
              si.QuantityCount = quantity;
             si.QuantityText.text = quantity.ToString();
         }
         else if (categoryType == 3)
         {
             si = PlantStorageParent.transform.Find(name).GetComponent<StorageItem>();
             si.QuantityCount = quantity;
            si.QuantityText.text = quantity.ToString();
         }
    }

    public void EnableSellButton()
    {
        ConfirmSellButton.interactable = true;
    }

    public void DisableSellButton()
    {
        ConfirmSellButton.interactable = false;
    }

    public void EnableConfirmationPopup(StorageItem si)
    {
        this.si = si;
        description.text = "Sell " + si.ItemName;
        ConfirmationPopup.SetActive(true);
    }

    public void CloseConfirmationPopup()
    {
        ConfirmationPopup.SetActive(false);
        ResetValues();
    }
    
    /// <summary>
    /// Moves the sell spinner up or down once for each list entry that matches the selected item's
    /// ItemType and UpgradeLevel; nothing happens when the selected item has no units left.
    /// </summary>
    public void AddCount(bool isAdd)
    {
        if (si.QuantityCount > 0)
        {
            for (int i = 0; i < Singleton<Storage>.Instance.StorageItemsList.Count; i++)
            {
                StorageItem listedItem = Singleton<Storage>.Instance.StorageItemsList[i];

                if (listedItem.ItemType == si.ItemType && listedItem.UpgradeLevel == si.UpgradeLevel)
                {
                    if (isAdd)
                    {
                        IncrementSpinner(si, i);
                    }
                    else
                    {
                        DicrementSpinner(si, i);
                    }


                    Debug.Log("Quantityy : " + si.QuantityCount + "/ " + si.name);

                }
            }
        }
    }
    
    public void IncrementSpinner(StorageItem si, int i)
    {
        _si = si;
        index = i;
        Debug.Log("Quant :" + si.QuantityCount);

        // Capped at the units owned; for example, with SellBuildingPrice 50, going from 2 to 3
        // shows 3 and 150 and enables selling.
        if (count < _si.QuantityCount)
        {
            count++;
            price = count * _si.SellBuildingPrice;
            spinnerQtyText.text = count.ToString();
            spinnerCoinText.text = price.ToString();
            EnableSellButton();
        }
    }

    public void DicrementSpinner(StorageItem si, int i)
    {
        _si = si;
        index = i;
        if (count > 0)
        {
            count--;
            price = count * _si.SellBuildingPrice;
            spinnerQtyText.text = count.ToString();
            spinnerCoinText.text = price.ToString();

            if (count == 0)
            {
                DisableSellButton();
            }
        }
    }

    /// <summary>
    /// Pays price before ResetValues sets it to zero, writes the reduced count to both the UI item
    /// and its list entry so the save holds it, and removes both when none remain; for example, 5
    /// owned and 3 sold leaves 2.
    /// </summary>
    public void Confirm()
    {
        _si.QuantityCount -= count;
        StorageItemsList[index].QuantityCount = _si.QuantityCount;
        Singleton<LevelManager>.Instance.AddCoins(price);
        ResetValues();
        if (_si.QuantityCount <= 0)
        {
            StorageItemsList.Remove(Singleton<Storage>.Instance.StorageItemsList[index]);
            Destroy(si.gameObject);
            if (StorageItemsList.Count <= 0)
            {
                StorageItemsList.Clear();
            }
        }
        si.QuantityText.text = _si.QuantityCount.ToString();
        Debug.Log("Quantityy : " + si.QuantityCount + "/ " + si.name);
        CloseConfirmationPopup();
        SaveStorage();
        Singleton<DataControl>.Instance.SaveGame();
    }

    public void ResetValues()
    {
        count = 0;
        price = 0;
        spinnerQtyText.text = count.ToString();
        spinnerCoinText.text = price.ToString();
        DisableSellButton();
    }

    public void PlaceObjectFromStorage(StorageItem towerBtn)
    {
    }
}
