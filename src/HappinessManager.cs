/*
 * Fills a happiness panel each time it is enabled. It sums the building, decoration and plantation
 * happiness held by LevelManager into Happiness, derives Production from that total, and shows the
 * numbers and a smiley for each part. The computed Happiness and Production are written back into
 * LevelManager, so a later SaveGame stores the values from the last time the panel opened.
 */
using UnityEngine;
using UnityEngine.UI;


//**Happiness and Productivity System.
public class HappinessManager : Singleton<HappinessManager>
{

	[SerializeField]
	private Text overAllHappinessText, productionText, buildingHappinessText, decorHappinessText, plantationHappinessText;

	[SerializeField]
	private Image overAllHappinessImage, buildingHappinessImage, decorHappinessImage, plantationHappinessImage;

	private int production, totalHappiness;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnEnable()
	{
		buildingHappinessText.text = Singleton<LevelManager>.Instance.BuildingTotalHappiness.ToString();
		decorHappinessText.text = Singleton<LevelManager>.Instance.DecorationTotalHappiness.ToString();
		plantationHappinessText.text = Singleton<LevelManager>.Instance.PlantationTotalHappiness.ToString();
        
		Singleton<LevelManager>.Instance.Happiness = Singleton<LevelManager>.Instance.BuildingTotalHappiness + Singleton<LevelManager>.Instance.DecorationTotalHappiness + Singleton<LevelManager>.Instance.PlantationTotalHappiness;
		overAllHappinessText.text = Singleton<LevelManager>.Instance.Happiness.ToString();
		
		// Production uses integer division of Happiness. At 0 or above it is Happiness / 15, so 40
		// gives 2. From -1 to -30 it is fixed at -1. Below -30 it is Happiness / 30, truncated
		// toward zero, so -75 gives -2.
		if (Singleton<LevelManager>.Instance.Happiness >= 0)
		{
			Singleton<LevelManager>.Instance.Production = Singleton<LevelManager>.Instance.Happiness / 15;
			Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.Happiness, overAllHappinessImage);
		}
		else
		{
            
			if (Singleton<LevelManager>.Instance.Happiness >= -30)
			{
				Singleton<LevelManager>.Instance.Production = -1;
			}
			else
			{
				Singleton<LevelManager>.Instance.Production = Singleton<LevelManager>.Instance.Happiness /30;
			}
			Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.Happiness, overAllHappinessImage);

		}
        
		// Shown with a percent sign, for example "Production  2%".
		productionText.text = "Production  " + Singleton<LevelManager>.Instance.Production + "%";
		Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.BuildingTotalHappiness, buildingHappinessImage);
		Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.DecorationTotalHappiness, decorHappinessImage);
		Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.PlantationTotalHappiness, plantationHappinessImage);
		Debug.Log("Production : " + Singleton<LevelManager>.Instance.Production);
	}

	/// <summary>
	/// Sets the top bar smiley from the stored Happiness without recomputing it.
	/// </summary>
	public void SetTopBarSmiley()
	{
		Singleton<LevelManager>.Instance.SetSmileys (Singleton<LevelManager>.Instance.Happiness, Singleton<LevelManager>.Instance.overallHappinessTopBarImage);



	}

}
