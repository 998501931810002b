/*
 * Saves and restores game progress as an XML file in the documents folder. SaveGame reads counters
 * from LevelManager and ObjectivesManager and writes each one as an element with a value
 * attribute. It then lets every Building under BuildingsRoot append its own element. LoadGame
 * parses that file back into the same singletons by element name, recreates buildings through
 * LevelManager.BuildingAdd, and finally hands off to TreeManager. InLoading is raised during the
 * parse, so any SaveGame call made in that window returns without writing.
 */
using UnityEngine;
using System.Xml;
using System;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.IO;


public class DataControl : Singleton<DataControl>
{

	/// <summary>
	/// True only while LoadGame is parsing the file; SaveGame returns immediately while it is set.
	/// </summary>
	public bool InLoading;
	public Text LoadText;
	public Text SaveText;
	/// <summary>
	/// Both SaveGame and LoadGame turn this name into a full path through
	/// MyUtils.pathForDocumentsFile, so they always read and write the same file.
	/// </summary>
	private string configFilename = "Config.dat";

	void Start()
	{


	}
	

	void Awake()
	{
        //***Dummy Data for Production Build.
        if (PlayerPrefs.GetInt("SetVirtualCurrency") == 0)
        {
            // GetInt returns 0 for a key that has never been set, so this block runs only on the
            // first launch; setting the flag to 1 keeps it from running again.
            PlayerPrefs.SetInt("SetVirtualCurrency", 1);
            Debug.Log("Hello! I m Awake");
            // These starting values live only in memory until SaveGame writes them; LoadGame
            // overwrites each one whose element is present in the file.
            Singleton<LevelManager>.Instance.Coins = 2500;
            Singleton<LevelManager>.Instance.Gems = 10;
            Singleton<LevelManager>.Instance.ChainsawCount = 20;
            Singleton<LevelManager>.Instance.ProfileName = "NONAME";
            Singleton<ObjectivesManager>.Instance.ObjectiveNo = 0;
            Singleton<ObjectivesManager>.Instance.CurrentObjectiveCount = 0;
            Singleton<LevelManager>.Instance.CastleUpgradeLevel = 1;
            Singleton<LevelManager>.Instance.LevelNo = 1;
        }
	}
	/// <summary>
	/// Saves Game Data to XML.
	/// </summary>
	public void SaveGame()
	{
		// Skipping the save while loading keeps a half-restored state from being written over the
		// file being read.
		if (InLoading)
			return;
		string xmlFilePath = MyUtils.pathForDocumentsFile(configFilename);

		SaveText.text = "Saved to : " + xmlFilePath;

		XmlDocument xmlDoc = new XmlDocument();
		// The seed content is replaced straight away: RemoveAll clears the root's children and
		// attributes, leaving an empty root element named item to hold the save elements.
		xmlDoc.LoadXml("<item><name>wrench</name></item>");

		//***Tutorial
		xmlDoc.DocumentElement.RemoveAll();
		XmlElement elmData_IsTutorial = xmlDoc.CreateElement("IsTutorial");
		// Every field follows the same pattern: a tag named after the field, with the value stored
		// as a string in its value attribute. LoadGame matches on that tag name and parses value
		// back, so renaming a tag here stops that field from loading.
		elmData_IsTutorial.SetAttribute("value", Singleton<LevelManager>.Instance.IsTutorial.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_IsTutorial);

		//***Time
		XmlElement elmData_TimeSave = xmlDoc.CreateElement("Time");
		// Stored as local time in the default string form; LoadGame parses it back to work out how
		// long the game was closed.
		elmData_TimeSave.SetAttribute("value", DateTime.Now.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_TimeSave);
        
        //***ProfileName
		XmlElement elmData_ProfileName = xmlDoc.CreateElement("ProfileName");
		elmData_ProfileName.SetAttribute("value", Singleton<LevelManager>.Instance.ProfileName.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_ProfileName);
        
        //***Level
		XmlElement elmData_LevelNo = xmlDoc.CreateElement("LevelNo");
		elmData_LevelNo.SetAttribute("value", Singleton<LevelManager>.Instance.LevelNo.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_LevelNo);

		XmlElement elmData_CurrentXP = xmlDoc.CreateElement("CurrentXP");
		elmData_CurrentXP.SetAttribute("value", Singleton<LevelManager>.Instance.CurrentXP.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_CurrentXP);
        
        //***Resources
		XmlElement elmData_Coins = xmlDoc.CreateElement("Coins");
		elmData_Coins.SetAttribute("value", Singleton<LevelManager>.Instance.Coins.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_Coins);	
		
		XmlElement elmData_Gems = xmlDoc.CreateElement("Gems");
		elmData_Gems.SetAttribute("value", Singleton<LevelManager>.Instance.Gems.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_Gems);
        
        //***CitySatisfaction
		XmlElement elmData_SatisfactionLevel = xmlDoc.CreateElement("SatisfactionLevel");
		// SatisfactionLevel is the only field LoadGame reads back as a float; the others are
		// parsed as int, except IsTutorial, Time and ProfileName.
		elmData_SatisfactionLevel.SetAttribute("value", Singleton<LevelManager>.Instance.SatisfactionLevel.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_SatisfactionLevel);
        
        //***Happiness
		XmlElement elmData_Happiness = xmlDoc.CreateElement("Happiness");
		elmData_Happiness.SetAttribute("value", Singleton<LevelManager>.Instance.Happiness.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_Happiness);

		XmlElement elmData_Production = xmlDoc.CreateElement("Production");
		elmData_Production.SetAttribute("value", Singleton<LevelManager>.Instance.Production.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_Production);
        
        //***Plotsinfo
		XmlElement elmData_FarmPlaneCount = xmlDoc.CreateElement("FarmPlaneCount");
		elmData_FarmPlaneCount.SetAttribute("value", Singleton<LevelManager>.Instance.FarmPlaneCount.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_FarmPlaneCount);

		XmlElement elmData_BuildingTotalHappiness = xmlDoc.CreateElement("BuildingTotalHappiness");
		elmData_BuildingTotalHappiness.SetAttribute("value", Singleton<LevelManager>.Instance.BuildingTotalHappiness.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_BuildingTotalHappiness);	
		
		XmlElement elmData_DecorationTotalHappiness = xmlDoc.CreateElement("DecorationTotalHappiness");
		elmData_DecorationTotalHappiness.SetAttribute("value", Singleton<LevelManager>.Instance.DecorationTotalHappiness.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_DecorationTotalHappiness);	
		
		XmlElement elmData_PlantationTotalHappiness = xmlDoc.CreateElement("PlantationTotalHappiness");
		elmData_PlantationTotalHappiness.SetAttribute("value", Singleton<LevelManager>.Instance.PlantationTotalHappiness.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_PlantationTotalHappiness);

		XmlElement elmData_ObjectiveNo = xmlDoc.CreateElement("ObjectiveNo");
		elmData_ObjectiveNo.SetAttribute("value", Singleton<ObjectivesManager>.Instance.ObjectiveNo.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_ObjectiveNo);		

		XmlElement elmData_CurrentObjectiveCount = xmlDoc.CreateElement("CurrentObjectiveCount");
		elmData_CurrentObjectiveCount.SetAttribute("value", Singleton<ObjectivesManager>.Instance.CurrentObjectiveCount.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_CurrentObjectiveCount);	
		
		XmlElement elmData_CastleUpgradeLevel = xmlDoc.CreateElement("CastleUpgradeLevel");
		elmData_CastleUpgradeLevel.SetAttribute("value",  Singleton<LevelManager>.Instance.CastleUpgradeLevel.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_CastleUpgradeLevel);

		XmlElement elmData_ChainsawCount = xmlDoc.CreateElement("ChainsawCount");
		elmData_ChainsawCount.SetAttribute("value", Singleton<LevelManager>.Instance.ChainsawCount.ToString());
		xmlDoc.DocumentElement.AppendChild(elmData_ChainsawCount);
        
        //***Buildings Plot Status
		Transform childTr = Singleton<LevelManager>.Instance.BuildingsRoot.transform;

		// Building elements are written after all the single-value fields. Each Building component
		// writes itself through SaveBuildings. LoadGame expects elements named Building with Type
		// and UpgradeLevel attributes in order to rebuild them. Children without a Building
		// component are skipped.
		foreach (Transform child in childTr)
		{
			if (child.GetComponent<Building>() != null)
			{
				Building building = child.GetComponent<Building>();
				building.SaveBuildings(xmlDoc);
			}
		}
		// Save replaces any existing file at this path.
		xmlDoc.Save(xmlFilePath);
	}

	/// <summary>
	/// Loads Game.
	/// </summary>
	public void LoadGame()
	{
		string xmlFilePath = MyUtils.pathForDocumentsFile(configFilename);
		
		LoadText.text = "Loaded from : " + xmlFilePath;
		
		Debug.Log("xmlFilePath :" + xmlFilePath);
		
		//***Create a dummy file if it dosent exist.
		if (!File.Exists(xmlFilePath))
		{
			// When no file exists, the current in-memory state (the Awake defaults on a first run)
			// is written first, so the load below always has a file. InLoading is still false
			// here, so this save is not skipped.
			SaveGame();
		}
		
		// Raised only after that save so the initial file still gets written; from here until
		// parsing ends, SaveGame calls return without writing.
		InLoading = true;
        
        //***Parsing Data Into XML Node.
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs or entities referenced by the file are not fetched while
		// loading.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(xmlFilePath);
		// Set before any Building element is handled, so every BuildingAdd call below runs with
		// this flag already on.
		Singleton<LevelManager>.Instance.placingExistingBuilding = true;
		if (xmlDoc != null)
		{                
			XmlElement xmlItem = xmlDoc.DocumentElement;
			XmlNodeList nodeList = xmlItem.ChildNodes;        

			// Elements are applied in document order, and any name not listed below is ignored. A
			// field with no element in the file keeps its current value. Parse throws on a missing
			// or malformed value, which stops the load at that element.
			foreach (XmlElement el in nodeList)
			{

				if (el.Name == "IsTutorial")
				{
					Singleton<LevelManager>.Instance.IsTutorial = bool.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "Time")
				{
					DateTime timeNow = DateTime.Now;
					DateTime oldTimeSave = DateTime.Parse(el.GetAttribute("value"));

					// Seconds elapsed since the save: for example, saved at 10:00:00 and loaded at
					// 10:05:00 gives 300.
					TimeController.timeAfterLastRun = timeNow.Subtract(oldTimeSave).TotalSeconds;
				}
                
				else if (el.Name == "ProfileName")
				{
					Singleton<LevelManager>.Instance.ProfileName = (el.GetAttribute("value"));
				}
				else if (el.Name == "LevelNo")
				{
					Singleton<LevelManager>.Instance.LevelNo = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "CurrentXP")
				{
					Singleton<LevelManager>.Instance.CurrentXP = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "Coins")
				{
					Singleton<LevelManager>.Instance.Coins = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "Gems")
				{
					Singleton<LevelManager>.Instance.Gems = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "SatisfactionLevel")
				{
					Singleton<LevelManager>.Instance.SatisfactionLevel = float.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "Happiness")
				{
					Singleton<LevelManager>.Instance.Happiness = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "Production")
				{
					Singleton<LevelManager>.Instance.Production = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "FarmPlaneCount")
				{
					Singleton<LevelManager>.Instance.FarmPlaneCount = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "BuildingTotalHappiness")
				{
					Singleton<LevelManager>.Instance.BuildingTotalHappiness = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "DecorationTotalHappiness")
				{
					Singleton<LevelManager>.Instance.DecorationTotalHappiness = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "PlantationTotalHappiness")
				{
					Singleton<LevelManager>.Instance.PlantationTotalHappiness = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "ObjectiveNo")
				{
					Singleton<ObjectivesManager>.Instance.ObjectiveNo = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "CurrentObjectiveCount")
				{
					Singleton<ObjectivesManager>.Instance.CurrentObjectiveCount = int.Parse(el.GetAttribute("value"));
				}
				else if (el.Name == "CastleUpgradeLevel")
				{
                    // The level is logged before and after the assignment, so the overwrite from
                    // the file shows in the console.
                    Debug.Log("CastleUpgradeLevelPreLoad :" + Singleton<LevelManager>.Instance.CastleUpgradeLevel);
					Singleton<LevelManager>.Instance.CastleUpgradeLevel = int.Parse(el.GetAttribute("value"));
                    Debug.Log("CastleUpgradeLevelPostLoad :" + Singleton<LevelManager>.Instance.CastleUpgradeLevel);
				}
				else if (el.Name == "ChainsawCount")
				{
					Singleton<LevelManager>.Instance.ChainsawCount = int.Parse(el.GetAttribute("value"));
				}

				else if (el.Name == "Building")
				{
					// Type and UpgradeLevel decide which building BuildingAdd creates;
					// LoadBuildings then reads the rest of the element into it.
					int type = int.Parse(el.GetAttribute("Type"));
					int upgradeLevel = int.Parse(el.GetAttribute("UpgradeLevel"));
					Building building = Singleton<LevelManager>.Instance.BuildingAdd(type, upgradeLevel);
					building.LoadBuildings(el);
				}

			}
		}
		
		// Cleared before the trees load, so SaveGame writes again from this point on.
		InLoading = false;
		LoadTreesFromXml();
	}

	/// <summary>
	/// Tree data is loaded after all buildings and single-value fields, through TreeManager's own
	/// LoadGame.
	/// </summary>
	public void LoadTreesFromXml()
	{
		Debug.Log("Treeeeeeas");
		Singleton<TreeManager>.Instance.LoadGame();
	}
}
