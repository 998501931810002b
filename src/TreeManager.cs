/*
 * Stores the trees under LevelManager's TreesRoot in TreeStorage.dat, an XML file in the documents
 * folder. SaveGame makes a document with an empty root element and lets each child Building write
 * itself into it. LoadGame reads the file and rebuilds each Building element through
 * LevelManager.BuildingAdd. IsTreeStorageLoading stops saves from running while a load is in
 * progress.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TreeManager : Singleton<TreeManager>
{
    public bool IsTreeStorageLoading;

    private string configFilename = "TreeStorage.dat";

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Pressing X reloads the tree file on demand, in place of the trees there are.
        if (Input.GetKeyDown(KeyCode.X))
        {
            foreach (Transform tr in LevelManager.Instance.TreesRoot.transform)
                Destroy(tr.gameObject);
            LoadGame();
        }
    }

    //saves in last session
    public void SaveGame()
    {
        Debug.Log("IsTreeStorageLoading " + IsTreeStorageLoading);
        if (IsTreeStorageLoading) return;

        string path = MyUtils.pathForDocumentsFile(configFilename);
        XmlDocument doc = new XmlDocument();

        // Parsing and then clearing the root leaves an empty item element for the Buildings to add
        // to.
        doc.LoadXml("<item><name>trees</name></item>");
        doc.DocumentElement.RemoveAll();

        Transform root = LevelManager.Instance.TreesRoot.transform;

        foreach (Transform tr in root)
        {
            if (tr.GetComponent<Building>() != null)
            {
                Building b = tr.GetComponent<Building>();
                b.SaveBuildings(doc);
            }
        }
        doc.Save(path);
    }

    public void LoadGame()
    {
        string path = MyUtils.pathForDocumentsFile(configFilename);

        // On the first run there is no file yet, so an empty one is saved first and the load then
        // finds no buildings.
        if (!File.Exists(path)) SaveGame();
        IsTreeStorageLoading = true;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(path);
        // This sets the flag that stops TileScript clicks from opening the placement panel.
        Singleton<LevelManager>.Instance.placingExistingBuilding = true;

        if (doc != null)
        {
            XmlElement root = doc.DocumentElement;
            XmlNodeList nodelist = root.ChildNodes;

            foreach (XmlElement node in nodelist)
            {
                // Only child elements named Building are rebuilt. Type and UpgradeLevel must parse
                // as integers, and the rest of the element is read by the new building's
                // LoadBuildings.
                if (node.Name == "Building")
                {
                    int type = int.Parse(node.GetAttribute("Type"));
                    int upgradeLevel = int.Parse(node.GetAttribute("UpgradeLevel"));
                    Building tower = Singleton<LevelManager>.Instance.BuildingAdd(type, upgradeLevel);
                    tower.LoadBuildings(node);
                }
            }
        }
        IsTreeStorageLoading = false;
    }
}
