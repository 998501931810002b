/*
 * Keeps the state of one placed building on a tile grid: inspector-set costs and durations, plus
 * runtime timers for upgrade, coin generation, decomposition and maintenance. Each frame, Update
 * advances at most one of those timers by TimeController.deltaTime, checking upgrade first, then
 * coin generation, then decomposition, then maintenance. The mouse handlers share LevelManager's
 * longClick, shortClick, _BuildingStatus and _GameState flags to tell a tap under 0.4 seconds from
 * a long press. A long press picks the building up to move it; a tap opens a panel, which
 * PlacePanel, EnablePanel and SetPositionOfPanel place in turn through Invoke delays.
 * SaveBuildings writes one XML element per building, and LoadBuildings reads it back and then
 * re-places the building on its tiles.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using System;

/// <summary>
/// Mixes serialized configuration (costs, rewards, total durations) with runtime state (timers,
/// flags). SaveBuildings and LoadBuildings carry only part of it; totals such as decomposeTotalTime
/// and maintenanceTotalTime are not written to the XML and come from the prefab.
/// </summary>
public class Building : MonoBehaviour {

	[Header("BUILDING INFO")]
	public List<TileScript>baseTiles;
	
	//Preview Object
	public GameObject previewObject;
	
	/// <summary>
	/// Awake fills this only for category 1 or 4; other categories need it set in the inspector,
	/// because Update and UpgradeEnd dereference it.
	/// </summary>
	public UIInfo uiInfo;
	/// <summary>
	/// During upgrade and maintenance, child 0 of this object gets its x scale set to the progress
	/// fraction, from 0 to 1; Init hides the whole bar.
	/// </summary>
	public GameObject bar; 
	/// <summary>
	/// The three path fields are prefixes: BuildingType is appended as text, so type 12 loads the
	/// prefix followed by "12" from Resources.
	/// </summary>
	public string upgradedImgPath;
	public string upgradedImgHintPath;
	public string partiallyDecomposedImgPath;
	public bool rewardInProgress;
	
	[SerializeField] private Vector2 blockSize;
	public Vector2 BlockSize{
		get{return blockSize;}
	}
	
	[SerializeField] private bool isFarming;
	public bool IsFarming{
		get{return isFarming;}
	}
	
	//position block for flip building
	[SerializeField] private Vector2 positionAfterFlip;
	public Vector2 PositionAfterFlip{
		get{return positionAfterFlip;}
	}
	
	[SerializeField] private Vector2 tileSpacePositionAfterFlip;
	public Vector2 TileSpacePositionAfterFlip{
		get{return tileSpacePositionAfterFlip;}
	}
	
	[SerializeField] private float hintPositionXBeforeFlip;
	public float HintPositionXBeforeFlip{
		get{return hintPositionXBeforeFlip;}
	}

	[SerializeField] private float hintPositionXAfterFlip;
	public float HintPositionXAfterFlip{
		get{return hintPositionXAfterFlip;}
	}
	
	/// <summary>
	/// Numeric key tested throughout: 0 and 1 start coin generation after construction, 29 takes
	/// seed sprites and extra saved fields, 50 cannot be long-pressed or flipped, and 2 and 30 skip
	/// the construction visuals.
	/// </summary>
	[SerializeField] private int buildingType;
	public int BuildingType{
		get{return buildingType;}
		set{buildingType = value;}
	}
	
	/// <summary>
	/// Categories 1 and 4 get uiInfo from the child "UIBuilding" and open panels on a tap; only
	/// category 1 gets the construction and decomposition handling.
	/// </summary>
	[SerializeField] private int categoryType;
	public int CategoryType{
		get{return categoryType;}
	}
	
	[SerializeField] private string buildingName;
	public string BuildingName {
		get{return this.buildingName;}
		set{buildingName = value;}
	}
	
	/// <summary>
	/// For category 1, level 0 is the state under construction. UpgradeEnd raises the level by one
	/// through Init, each decomposition stage raises it by one, and finishing maintenance sets it
	/// back to 1.
	/// </summary>
	[SerializeField] private int upgradeLevel;
	public int UpgradeLevel
	{
		get{return this.upgradeLevel;}
		set{upgradeLevel = value;}
	}

	[SerializeField] private int placeItemCost;
	public int PlaceItemCost
	{
		get{return this.placeItemCost;}
		set{placeItemCost = value;}
	}
	
	/// <summary>
	/// SaveBuildings refreshes this from SpriteRenderer.flipX before writing it. LoadBuildings sets
	/// flipX to the opposite of the stored value and then calls RotateBuildingObject(true).
	/// </summary>
	[SerializeField] private bool isFlip;
	public bool IsFlip{
		get{return isFlip;}
		set{isFlip = value;}
	}
	
	[SerializeField] private int seedType;
	public int SeedType
	{
		get{return seedType;}
		set{seedType = value;}
	}
	
	[SerializeField] private bool inUpgrade;
	public bool InUpgrade
	{
		get{return inUpgrade;}
		set{inUpgrade = value;}
	}
	
	/// <summary>
	/// Not serialized by Unity; it survives only through the XML save.
	/// </summary>
	private float upgradeTimeLeft;
	public float UpgradeTimeLeft{
		get{return upgradeTimeLeft;}
		set{upgradeTimeLeft = value;}
	}
	
	[SerializeField] private bool isUpgradeCompleted;
	public bool IsUpgradeCompleted
	{
		get{return isUpgradeCompleted;}
		set{isUpgradeCompleted = value;}
	}
	
	/// <summary>
	/// Divisor in both the progress bar and the sprite stage, so it must be positive while
	/// InUpgrade is set; with 0, the divisions give NaN or infinity.
	/// </summary>
	private float upgradeTimeTotal;
	public float UpgradeTimeTotal 
	{
		get{return upgradeTimeTotal;}
		set{upgradeTimeTotal = value;}
	}
	
	/// <summary>
	/// UpgradeEnd sets this to DateTime.Now. It is saved with ToString and read with
	/// DateTime.Parse, and both use the current culture's format.
	/// </summary>
	[SerializeField] private DateTime createdAt;
	public DateTime CreatedAt 
	{
		get{return createdAt;}
		set{createdAt = value;}
	}
	
	[SerializeField] private float production;
	public float Production
	{
		get{return production;}
		set{production = value;}
	}

	public bool allowPickup;

	[Header("COIN GEN INFO")]
	[SerializeField] private bool coinGenInProgress;
	public bool CoinGenInProgress
	{
		get{return coinGenInProgress;}
		set{coinGenInProgress = value;}
	}
	
	[SerializeField] private bool coinGenCompleted;
	public bool CoinGenCompleted
	{
		get{return coinGenCompleted;}
		set{coinGenCompleted = value;}
	}

	[SerializeField] private bool isCoinsReady;
	public bool IsCoinsReady
	{
		get{return isCoinsReady;}
		set{isCoinsReady = value;}
	}

	[SerializeField] private float coinGenTimeLeft;
	public float CoinGenTimeLeft
	{
		get{return coinGenTimeLeft;}
		set{coinGenTimeLeft = value;}
	}
	
	/// <summary>
	/// Copied into CoinGenTimeLeft whenever UpgradeEnd starts a coin generation cycle.
	/// </summary>
	public float coinGenTotalTime;

	[Header("DECOMPOSITION INFO")]
	[SerializeField] private bool decompositionInProgress;
	public bool DecompositionInProgress
	{
		get{return decompositionInProgress;}
		set{decompositionInProgress = value;}
	}

	[SerializeField] private float decomposeTimeLeft;
	public float DecomposeTimeLeft
	{
		get{return decomposeTimeLeft;}
		set{decomposeTimeLeft = value;}
	}
	
	[SerializeField] private bool decomposeCompleted;
	public bool DecomposeCompleted
	{
		get{return decomposeCompleted;}
		set{decomposeCompleted = value;}
	}
	
	/// <summary>
	/// Sets both the partial stage, which fires at one third of this total, and the restart value
	/// once maintenance ends.
	/// </summary>
	[SerializeField] private float decomposeTotalTime;
	public float DecomposeTotalTime{
		get{return decomposeTotalTime;}
		set{decomposeTotalTime = value;}
	}
	

	[SerializeField] private bool isDecomposedCompletely;
	public bool IsDecomposedCompletely
	{
		get{return isDecomposedCompletely;}
		set{isDecomposedCompletely = value;}
	}
	
	[SerializeField] private bool isDecomposedPartially;
	public bool IsDecomposedPartially
	{
		get{return isDecomposedPartially;}
		set{isDecomposedPartially = value;}
	}
	
	[Header("MAINTENANCE INFO")]
	[SerializeField] private bool inMaintenance;
	public bool InMaintenance
	{
		get{return inMaintenance;}
		set{inMaintenance = value;}
	}

	[SerializeField] private float maintenanceTimeLeft;
	public float MaintenanceTimeLeft
	{
		get{return maintenanceTimeLeft;}
		set{maintenanceTimeLeft = value;}
	}
	
	/// <summary>
	/// Divisor for the maintenance bar fraction; it must be non-zero while InMaintenance is set.
	/// </summary>
	[SerializeField] private float maintenanceTotalTime;
	public float MaintenanceTotalTime
	{
		get{return maintenanceTotalTime;}
	}
	
	[SerializeField] private int upgradeBuildingCost;
	public int UpgradeBuildingCost{
		get{return upgradeBuildingCost;}
	}
	
	[SerializeField] private int speedUpUpgradeCost;
	public int SpeedUpUpgradeCost{
		get{return speedUpUpgradeCost;}
	}
	
	[SerializeField] private int speedUpCoinGenCost;
	public int SpeedUpCoinGenCost{
		get{return speedUpCoinGenCost;}
	}
	
	[SerializeField] private int maintainBuildingCost;
	public int MaintainBuildingCost{
		get{return maintainBuildingCost;}
	}
	
	[SerializeField] private int cleanupBuildingCost;
	public int CleanupBuildingCost{
		get{return cleanupBuildingCost;}
	}
	
	[SerializeField] private int coinGenQuantity;
	public int CoinGenQuantity{
		get{return coinGenQuantity;}
		set{coinGenQuantity = value;}
	}
	
	[SerializeField] private int hapinessReward;
	public int HapinessReward{
		get{return hapinessReward;}
		set{hapinessReward = value;}
	}
	
	[Header("REWARD INFO")]
	[SerializeField] private int sellItemCost;
	public int SellItemCost{
		get{return sellItemCost;}
	}
	
	[SerializeField] private int deleteItemCost;
	public int DeleteItemCost{
		get{return deleteItemCost;}
	}
	
	[SerializeField] private int treeCutCost;
	public int TreeCutCost{
		get{return treeCutCost;}
	}
	public int XpRewardRepetitive;
	[SerializeField] private int xpReward;
	public int XpReward{
		get{return xpReward;}
		set{xpReward = value;}
	}
	
	[SerializeField] private int farmPlaneCost;
	public int FarmPlaneCost{
		get{return farmPlaneCost;}
	}
	
	[SerializeField] private int seedCropCost;
	public int SeedCropCost{
		get{return seedCropCost;}
		set{seedCropCost = value;}
	}
	
	[SerializeField] private int cutCropsRewardCoins;
	public int CutCropsRewardCoins{
		get{return cutCropsRewardCoins;}
		set{cutCropsRewardCoins = value;}
	}
	
	[SerializeField] private int cutCropsRewardXp;
	public int CutCropsRewardXp
	{
		get{return cutCropsRewardXp;}
		set{cutCropsRewardXp = value;}
	}
	
	[SerializeField] private int gemCost;
	public int GemCost{
		get{return gemCost;}
	}

	[Header("FARM PLANE INFO")]
	[SerializeField] private int cropId;
	public int CropId{
		get{return cropId;}
		set{cropId = value;}
	}
	
	[SerializeField] private int farmPlaneDuration;
	public int FarmPlaneDuration{
		get{return farmPlaneDuration;}
		set{farmPlaneDuration = value;}
	}
	
	[SerializeField] private int speedUpHarvestCost;
	public int SpeedUpHarvestCost{
		get{return speedUpHarvestCost;}
		set{speedUpHarvestCost = value;}
	}
	
	[SerializeField] private Image cropImg;
	public Image CropImg{
		get{return cropImg;}
		set{cropImg = value;}
	}
	
	[Space]
	public int Sort;
	/// <summary>
	/// OnMouseDown sets this when a press is allowed to start; OnMouseOver needs it to detect a
	/// long press. OnMouseExit and a tap release clear it.
	/// </summary>
	public bool isPressed;
	SpriteRenderer cropSP;
	
	/// <summary>
	/// Time.time at the last accepted mouse down. OnMouseOver and OnMouseUp compare against it with
	/// a 0.4 second threshold.
	/// </summary>
	float prevTime;
	/// <summary>
	/// The panel chosen by OnMouseUp. It is held in a field because PlacePanel, EnablePanel and
	/// SetPositionOfPanel read it across Invoke delays.
	/// </summary>
	GameObject panel;
	int img = 1;
	/// <summary>
	/// Runs before Start. CategoryType is a serialized field, so it is already set here. If the
	/// "UIBuilding" child is missing, Find returns null and GetComponent throws.
	/// </summary>
	void Awake()
	{
		if (CategoryType == 1 || CategoryType == 4)
			uiInfo = transform.Find("UIBuilding").GetComponent<UIInfo>();
	}
	
	void Start () {
		
		// Instantiated copies get a "(Clone)" suffix; for example, "House(Clone)" becomes "House".
		transform.name = transform.name.Replace("(Clone)", "").Trim();
		prevTime = 0f;
	}

	// Update is called once per frame
	void Update () {
		
		// All four timer branches subtract this same value, and each branch also zeroes
		// TimeController.timeAfterLastRun on every frame it runs.
		float deltaTime = TimeController.deltaTime;
		
		// The branches are chained with else-if, so only one timer moves per frame. A building
		// that is upgrading does not advance coin generation, decomposition or maintenance until
		// InUpgrade clears.
		if(InUpgrade)
		{
			
			if (!IsUpgradeCompleted) {
				UpgradeTimeLeft -= deltaTime;
				TimeController.timeAfterLastRun = 0;
				
				// Splits the upgrade into quarters and then shifts the result up by one. With
				// total 100 and 60 left, ceil(60/25) is 3, so the stage becomes 4. Over the run
				// the stage goes from 5 down to 2. On the final frame, when the time left has
				// dropped just below zero, ceil gives 0 and the stage becomes 1.
				int cropSpriteNo = Mathf.CeilToInt (UpgradeTimeLeft / (UpgradeTimeTotal / 4));
				
				cropSpriteNo++;
				
				
				if (BuildingType == 29) {
					// SeedType must be at least 1; with 0, the index is -1 and the array access
					// throws.
					transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (Singleton<LevelManager>.Instance.seedsLocations [SeedType - 1] + cropSpriteNo.ToString ());			
				} else if (CategoryType == 1 && BuildingType != 2 && BuildingType != 30 && UpgradeLevel == 0) {
					GetComponent<SpriteRenderer> ().enabled = false;
					uiInfo.ConstructionGO.gameObject.SetActive (true);
					if (BuildingType != 0 && BuildingType != 1) {
						DecompositionInProgress = true;
					}
				}
				
				
				
				// Clamps the overshoot to 0 and only sets the completion flag. UpgradeEnd itself
				// runs at the bottom of Update in the same frame.
				if (UpgradeTimeLeft < 0) {
					Debug.Log ("Done");
					UpgradeTimeLeft = 0;
					IsUpgradeCompleted = true;
					uiInfo.timeLeft.text = string.Empty;
				}

				
			}

			// Runs after the time has been clamped, so on the completion frame the label reads
			// "Completed!" and not a negative time.
			uiInfo.timeLeft.text = IsUpgradeCompleted ? "Completed!" : Numbers.SecToString(Mathf.CeilToInt (UpgradeTimeLeft));

			
			// Example: with total 120 and 30 left, the fraction is (120 - 30) / 120 = 0.75, a
			// three-quarters bar.
			float changeInBar = (UpgradeTimeTotal - UpgradeTimeLeft) / UpgradeTimeTotal;
			
			
			bar.transform.GetChild (0).localScale = new Vector3 (changeInBar, 1, 1);
			
			
			
		} else if(CoinGenInProgress) {
			CoinGenTimeLeft -= deltaTime;
			TimeController.timeAfterLastRun = 0;
			uiInfo.coinsTimeLeft.text = CoinGenCompleted ? "Completed!" : Numbers.SecToString(Mathf.CeilToInt(CoinGenTimeLeft));
			
			// On expiry: clear the label, mark the cycle completed, and stop the branch so the
			// next frame does not count further. GenerateCoins is skipped while a long press is
			// active. The coin object is shown, camera panning is re-enabled, and the game is
			// saved through DataControl.
			if(CoinGenTimeLeft <= 0)
			{
				CoinGenTimeLeft = 0;
				uiInfo.coinsTimeLeft.text = string.Empty;
				CoinGenCompleted = true;
				CoinGenInProgress = false;
				if(!Singleton<LevelManager>.Instance.longClick)
					uiInfo.GenerateCoins();
				uiInfo.HidePopup(true);
				IsCoinsReady = true;
				if(IsCoinsReady)
				{
					uiInfo.coinsGO.SetActive(true);
				}	
				uiInfo.IsShowCoinGenTimeText(false);
				Singleton<CameraController>.Instance.camPanningUse = true;
				Singleton<DataControl>.Instance.SaveGame();
			}
		} else if (DecompositionInProgress) {
			DecomposeTimeLeft -= deltaTime;
			TimeController.timeAfterLastRun = 0;
			uiInfo.decomposeTimeLeftTxt.text = DecomposeCompleted ? "Completed!" : Numbers.SecToString(Mathf.CeilToInt(decomposeTimeLeft));
			
			// Full decomposition sets both flags, shows the sprite from upgradedImgPath plus the
			// type on DecomposedGO, and turns on both the clean-up and the maintain buttons. If
			// one frame jumps from above a third straight to zero or below, only this branch runs,
			// so the partial stage and its level increase are skipped.
			if(DecomposeTimeLeft <= 0)
			{
				DecomposeTimeLeft = 0;
				uiInfo.decomposeTimeLeftTxt.text = string.Empty;
				DecompositionInProgress = false;
				IsDecomposedCompletely = true;
				IsDecomposedPartially = true;
				
				uiInfo.DecomposedGO.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(upgradedImgPath+BuildingType);
				uiInfo.EnableCleanUpButton();
				uiInfo.EnableMaintainButton();
				UpgradeLevel++;
				uiInfo.SetLevel();
				Singleton<LevelManager>.Instance.SaveGame();
			}
			else if(DecomposeTimeLeft <= (decomposeTotalTime/3) && !IsDecomposedPartially)
			{
				IsDecomposedPartially = true;
				uiInfo.DecomposedGO.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(partiallyDecomposedImgPath+BuildingType);
				
				uiInfo.DecomposedGO.gameObject.SetActive(true);
				GetComponent<SpriteRenderer>().enabled = false;

				uiInfo.EnableMaintainButton();
				UpgradeLevel++;
				uiInfo.SetLevel();
				Singleton<LevelManager>.Instance.SaveGame();
				
				}	
		} else if(InMaintenance) {
			// When maintenance runs out, it hides the decomposed visuals and buttons and restarts
			// decomposition from DecomposeTotalTime, so the building cycles back into decay.
			MaintenanceTimeLeft -= deltaTime;
			TimeController.timeAfterLastRun = 0;
			if(MaintenanceTimeLeft <= 0)
			{
				MaintenanceTimeLeft = 0;
				InMaintenance = false;
				uiInfo.DecomposedGO.gameObject.SetActive(false);
				uiInfo.ProgressBar.SetActive(false);

				uiInfo.DisableMaintainButton();
				uiInfo.DisableCleanUpButton();
				uiInfo.DecomposedGO.transform.GetChild(0).gameObject.SetActive(false);
				DecomposeTimeLeft = DecomposeTotalTime;
				DecompositionInProgress = true;

				// Both paths clear IsDecomposedPartially; IsDecomposedCompletely is cleared only
				// when both flags were set.
				if(IsDecomposedCompletely && IsDecomposedPartially)
				{
					IsDecomposedCompletely = false;
					IsDecomposedPartially = false;
				}
				else
				{
					IsDecomposedPartially = false;
				}
				UpgradeLevel = 1;

				uiInfo.SetLevel();

				GetComponent<SpriteRenderer>().enabled = true;
			}
		
			// Updated on the completion frame as well; with the time clamped to 0, the fraction is
			// 1, a full bar.
			float changeInBar = (MaintenanceTotalTime - MaintenanceTimeLeft)/MaintenanceTotalTime;
			
			bar.transform.GetChild (0).localScale = new Vector3 (changeInBar, 1, 1);
		}	
		
		// InUpgrade is cleared before UpgradeEnd is called, so the completion work runs once and
		// not on every later frame.
		if(InUpgrade && IsUpgradeCompleted)
		{
			InUpgrade = false;
			Debug.Log("Upgrade End");
			UpgradeEnd();
		}
		
	}

	/// <summary>
	/// Starts press timing only when coins are not waiting, the pointer is not over UI, the game
	/// state is None, and no building is already picked up for moving.
	/// </summary>
	public void OnMouseDown()
	{
		Debug.Log ("longClick1 : " + Singleton<LevelManager>.Instance.longClick);
		if(!IsCoinsReady && !Singleton<LevelManager>.Instance.IsPointerOverUIObject() && Singleton<LevelManager>.Instance._GameState == LevelManager.GameState.None && !Singleton<LevelManager>.Instance.buildingSelectedForPickUp)
		{
			Debug.Log ("IN");
			isPressed = true;
			// pick
			prevTime = Time.time;
		}
	}
	
	public void OnMouseEnter()
	{
	}
	
	/// <summary>
	/// Called each frame while the cursor is over the collider. After 0.4 seconds of press it sets
	/// the shared longClick flag. Type 50 and buildings that are upgrading, fully decomposed or in
	/// maintenance are excluded.
	/// </summary>
	public void OnMouseOver()
	{
		if(!IsCoinsReady)
		{
			if(Singleton<LevelManager>.Instance._BuildingStatus == LevelManager.BuildingStatus.CanPick)
			{
				if(Time.time - prevTime > 0.4f && isPressed && BuildingType != 50 && !InUpgrade && !IsDecomposedCompletely && !InMaintenance)
				{
					Singleton<LevelManager>.Instance.longClick = true;
				}
				// This second check reads the shared LevelManager longClick flag, not this
				// building's isPressed. It disables this collider, switches the game state to
				// Building, and hands the building to LevelManager for moving.
				if(Singleton<LevelManager>.Instance._GameState == LevelManager.GameState.None && !Singleton<LevelManager>.Instance.buildingSelectedForPickUp && Singleton<LevelManager>.Instance.longClick)
				{
					Singleton<CameraController>.Instance.camPanningUse = false;
					
						GetComponent<BoxCollider2D>().enabled = false;
						Singleton<LevelManager>.Instance._GameState = LevelManager.GameState.Building;
						Singleton<LevelManager>.Instance.buildingSelectedForPickUp = true;
						
						Singleton<LevelManager>.Instance.checkPlacement = true;
						Singleton<LevelManager>.Instance.SelectBuildingObject(this);
						Singleton<LevelManager>.Instance.ResettingPositionWhenMovingInGrid();

				}
			}
		}
	}

	/// <summary>
	/// Leaving the collider clears the press, so the next hover cannot reach the 0.4 second
	/// long-press threshold from an old prevTime. This does not happen while coins are waiting.
	/// </summary>
	public void OnMouseExit()
	{
		if(!IsCoinsReady)
		{
			isPressed = false;
			prevTime = 0f;
		}
	}
	
	public void OnMouseUp()
	{
		Debug.Log("IsPointerOverUIObject :" + Singleton<LevelManager>.Instance.IsPointerOverUIObject());
		// When coins are ready, a release always collects them and skips all pick and panel
		// handling.
		if(IsCoinsReady)
		{
			uiInfo.coinsGO.SetActive(true);
			uiInfo.coinsGO.GetComponent<CoinManager>().CollectCoins();
		}
		else if(Singleton<LevelManager>.Instance._BuildingStatus == LevelManager.BuildingStatus.CanPick && !Singleton<LevelManager>.Instance.IsPointerOverUIObject())
		{
			// Classifies a fresh release as a tap only when neither shared click flag is already
			// set. The two branches differ only in the InUpgrade test: the second lets buildings
			// that are upgrading become the selected tap target too. Maintenance blocks both.
			if(!Singleton<LevelManager>.Instance.longClick && !Singleton<LevelManager>.Instance.shortClick)
			{

				Debug.Log("Long Click" + Singleton<LevelManager>.Instance.longClick);
				Debug.Log("Short Click" + Singleton<LevelManager>.Instance.shortClick);
				Debug.Log("InUpgrade : " + InUpgrade);
				if (Time.time - prevTime < 0.4f && !InUpgrade && !InMaintenance) {
					Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CantPick;
					Singleton<LevelManager>.Instance.shortClick = true;
					Singleton<LevelManager>.Instance.selectedBuildingObject = this;
					Debug.Log ("selectedBuildingObject1 :" + Singleton<LevelManager>.Instance.selectedBuildingObject.name);
					Debug.Log("Short Click" + Singleton<LevelManager>.Instance.shortClick);

					Debug.Log ("Main hun DON!");
				} else if (Time.time - prevTime < 0.4f && !InMaintenance) {
					Debug.Log ("Else");
					Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CantPick;
					Singleton<LevelManager>.Instance.shortClick = true;
					Singleton<LevelManager>.Instance.selectedBuildingObject = this;
					Debug.Log ("selectedBuildingObject2 :" + Singleton<LevelManager>.Instance.selectedBuildingObject.name);
					Debug.Log ("Main nai hun DON!");
				}
				
				isPressed = false;

				
			}
			
			Debug.Log("longClick2 : " + Singleton<LevelManager>.Instance.longClick);
			// Releasing a long press drops the carried building with -1, puts the state back to
			// None, and then opens the delete-object panel in screen space through
			// PlacePanel(false, false).
			if(Singleton<LevelManager>.Instance.longClick)
			{
				if(Singleton<LevelManager>.Instance._GameState == LevelManager.GameState.Building)
				{
					Singleton<LevelManager>.Instance._GameState = LevelManager.GameState.None;
					
					Singleton<LevelManager>.Instance.buildingSelectedForPickUp = false;
					Singleton<LevelManager>.Instance.checkPlacement = false;
					
					Debug.Log("MouseUp");
					Singleton<LevelManager>.Instance.DropBuildingObject(-1);
					Singleton<LevelManager>.Instance.longClick = false;
					Debug.Log("LONG : " + Singleton<LevelManager>.Instance.longClick);
					Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CantPick;
					
					//panel
					Singleton<LevelManager>.Instance.SelectBuildingOnShortClick(this);
					panel = Singleton<LevelManager>.Instance.deleteObjectPanel;
					//PlacePanel
					PlacePanel(false, false);
				}
			}
			else if(Singleton<LevelManager>.Instance.shortClick)
			{
				// Farming buildings take one of three paths. Not upgrading and not completed opens
				// the farming panel in farm mode. Completed harvests through ResetPlane and
				// returns to CanPick. Upgrading opens the crop info popup in world-space mode.
				if(IsFarming)
				{
					
					GameObject ui = transform.Find("UIBuilding").gameObject;
					Debug.Log("Oye Huay 1");
					if(!InUpgrade)
					{
						if(!IsUpgradeCompleted)
						{
							Singleton<CameraController>.Instance.camPanningUse = false;
							Singleton<LevelManager>.Instance.SelectBuildingOnShortClick(this);
							GetComponent<BoxCollider2D>().enabled = false;
							panel = Singleton<LevelManager>.Instance.farmingPanel;
							if(Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
							{
								transform.Find("TutorialHint").GetComponent<SpriteRenderer>().enabled = false;
							}
							//PlacePanel
							PlacePanel(false, true);
						}
						else
						{
							ResetPlane(ui);
							Debug.Log("Harvest");
							Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
						}					
					}
					else
					{
						Singleton<CameraController>.Instance.camPanningUse = false;
						UIInfo info = ui.GetComponent<UIInfo>();
						ui.SetActive(true);
						info.building = this;
						info.SetName();
						info.SetLevel();
						
						
						info.SetFarmPanelInfo();
						Singleton<LevelManager>.Instance.GameUIDisable();
						
						panel = info.cropInfoPopup;
						Singleton<LevelManager>.Instance.currentBuildingObj = panel;
						
						//PlacePanel
						PlacePanel(true, false);
						
						
						
						Debug.Log("Oye Huay 2");
					}
					
					
				}
				else if(!IsFarming)
				{
					Debug.Log("CategoryType : " + CategoryType);
					
					// The panel defaults to the construction popup or the upgrade popup here. Type
					// 50 relies on that default, because its branch below opens whatever panel
					// holds.
					if(CategoryType == 1 || CategoryType == 4)
					{
						Singleton<CameraController>.Instance.camPanningUse = false;
						
						uiInfo.gameObject.SetActive(true);
						if(inUpgrade)
						{
							panel = uiInfo.ConstructionPopup;
							Singleton<LevelManager>.Instance.currentBuildingObj = panel;
						}
						else
						{
							panel = uiInfo.UpgradePopup;
							Singleton<LevelManager>.Instance.currentBuildingObj = panel;
						}
						if(uiInfo == null)
						{
							Debug.Log("NUUuuuullllllllaaayyy123");
						}
						uiInfo.building = this;
						uiInfo.SetName();
						uiInfo.SetCanvasOrderOnTop(true);
						// Types 0 and 1 open their panel only while coins are not ready. Otherwise
						// the tap is undone by clearing shortClick and going back to CanPick.
						if(BuildingType == 0 || BuildingType == 1)
						{
							if(!IsCoinsReady)
							{
								//panel
								Singleton<LevelManager>.Instance.GameUIDisable();
									
								Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CantPick;
								
								uiInfo.SetSpeedUpCoinCost();
								uiInfo.SetUpgradeCost();
								uiInfo.SetSpeedUpUpgradeCost();
								//PlacePanel
								PlacePanel(true, false);
							}
							else
							{	
								Singleton<LevelManager>.Instance.shortClick = false;
								Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
							}
						}
						else if(BuildingType > 2 && BuildingType <= 35)
						{

							//panel
							Singleton<LevelManager>.Instance.GameUIDisable();
							
							Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CantPick;
							
							uiInfo.SetSpeedUpUpgradeCost();
							uiInfo.SetMaintainCost();
							uiInfo.SetCleanUpCost();
							
							if(InUpgrade)
							{
								panel = uiInfo.ConstructionPopup;
								Singleton<LevelManager>.Instance.currentBuildingObj = panel;
								//PlacePanel
							PlacePanel(true, false);
							} else {
								Debug.Log("Decompose");
								panel = uiInfo.DecomposePanel;
								Singleton<LevelManager>.Instance.currentBuildingObj = panel;
								PlacePanel(true, false);

							}
							
							
						}
						else if(buildingType == 50)
						{
							//panel
							Debug.Log("tempPanel : " + panel.name);
							PlacePanel(true, false);
						}
						
					}
					else
					{
						// Other categories open no panel; the tap is undone so the next press can
						// start.
						Singleton<LevelManager>.Instance.shortClick = false;
						Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
					}
				}
			}
		}
	}
	/// <summary>
	/// These hold PlacePanel's arguments until SetPositionOfPanel runs after the Invoke delays.
	/// </summary>
	bool isWorldSpaceCanvas = false;
	bool isFarmPanel = false;
	Vector3 screenToWorldPos;
	
	/// <summary>
	/// Records the mode and stores the screen-pixel point of the first base tile, despite the
	/// field's name. It then snaps the panel to local zero and schedules EnablePanel 0.03 seconds
	/// later. Invoke finds methods by name, so renaming EnablePanel or SetPositionOfPanel breaks
	/// this chain.
	/// </summary>
	public void PlacePanel(bool isWorldSpaceCanvas, bool isFarmPanel)
	{
		this.isWorldSpaceCanvas = isWorldSpaceCanvas;
		this.isFarmPanel = isFarmPanel;
		screenToWorldPos = Camera.main.WorldToScreenPoint(baseTiles[0].transform.position);
		Debug.Log("Name : " + baseTiles[0].name);
		
		Debug.Log("screenToWorldPos : " + screenToWorldPos + "B_Name : " + BuildingName);
		
		//Hide Canvas
		panel.transform.localPosition = Vector3.zero;
		
		
		Invoke("EnablePanel", 0.03f);
		
		
		
		Debug.Log("isWorldSpaceCanvas :" + isWorldSpaceCanvas);
		Debug.Log("isFarmPanel :" + isFarmPanel);
		Debug.Log("SHORT : " + Singleton<LevelManager>.Instance.shortClick);
	}
	
	/// <summary>
	/// Assigns the screen-pixel point straight to the panel's position, then schedules the final
	/// placement 0.08 seconds later, about 0.11 seconds after PlacePanel.
	/// </summary>
	public void EnablePanel()
	{
		Debug.Log("tempPanelPos : " + screenToWorldPos);
		panel.transform.position = screenToWorldPos;
		Invoke("SetPositionOfPanel", 0.08f);
	}
	
	/// <summary>
	/// Uses the viewport point of this building's own transform, where 0 to 1 covers the view, and
	/// applies a different layout for each of the three modes. It ends by handing the panel to
	/// LevelManager.PanelEnable.
	/// </summary>
	public void SetPositionOfPanel()
	{
		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		
		Debug.Log("isWorldSpaceCanvas1 :" + isWorldSpaceCanvas);
		Debug.Log("pos :" + pos);
		
		
		// World-space mode splits the view into quadrants at 0.5 and sets absolute offsets from
		// the stored screen point. Example: a viewport point of (0.3, 0.7) is top left, so the
		// panel goes to x + 75, y - 190.
		if(isWorldSpaceCanvas)
		{
			Debug.Log("In World!");
			if (pos.x < 0.5f && pos.y < 0.5f) {
				Debug.Log("I am at bottomLeft of the camera's view.");
				panel.transform.position = new Vector2 (screenToWorldPos.x + 75f, screenToWorldPos.y + 110f);
				
			} else if (pos.x < 0.5f && pos.y >= 0.5f) {
				Debug.Log("I am at topLeft of the camera's view.");
				panel.transform.position = new Vector2 (screenToWorldPos.x + 75f, screenToWorldPos.y - 190f);
			} else if (pos.x >= 0.5f && pos.y < 0.5f) {
				Debug.Log("I am at bottomRight of the camera's view.");
				panel.transform.position = new Vector2 (screenToWorldPos.x - 220f, screenToWorldPos.y + 190f);
			} else if (pos.x >= 0.5f && pos.y >= 0.5f) {
				Debug.Log("I am at topRigth of the camera's view.");
				panel.transform.position = new Vector2 (screenToWorldPos.x - 171f, screenToWorldPos.y - 57f);
			}

		}
		else if(isFarmPanel)
		{					
			// Farm mode uses bands of x below 0.4 or above 0.8 and y below 0.2 or above 0.65, and
			// shifts the panel relative to its current local position. The top-right test uses y
			// above 0.5, so (0.9, 0.6) counts as top right, while (0.3, 0.6) falls to the left
			// case.
			if (pos.x < 0.4f && pos.y < 0.2) {
				Debug.Log("I am bottomLeft of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x + 153f, panel.transform.localPosition.y + 155f, 0);

			} else if (pos.x < 0.4f && pos.y > 0.65) {
				Debug.Log("I am topLeft of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x + 181f, panel.transform.localPosition.y - 153f, 0);
			} else if (pos.x > 0.8f && pos.y < 0.2f) {
				Debug.Log("I am bottomRight of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 173, panel.transform.localPosition.y + 168f, 0);
				
			} else if (pos.x > 0.8f && pos.y > 0.5f) {
				Debug.Log("I am topRight of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 173f, panel.transform.localPosition.y - 153f, 0);
			} else if (pos.x < 0.4f) {
				Debug.Log("I am left of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x + 173f, panel.transform.localPosition.y + 25, 0);
				
			} else if (pos.x > 0.8f) {
				Debug.Log("I am right of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 173, panel.transform.localPosition.y + 100, 0);
				
			} else if (pos.y < 0.2) {
				Debug.Log("I am below the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 189f, panel.transform.localPosition.y + 134f, 0);
			} else if (pos.y > 0.65f) {
				Debug.Log("I am above the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 192, panel.transform.localPosition.y - 198f, 0);
			} else {
				Debug.Log("I am at center of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 191, panel.transform.localPosition.y + 9f, 0);
			}
			
		}
			//object in bottom left corner
			else if (pos.x < 0.5f && pos.y < 0.5f) {
				Debug.Log("I am at bottomLeft of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x + 145, panel.transform.localPosition.y + 50, 0);
				
			} else if (pos.x < 0.5f && pos.y >= 0.5f) { //object in top left corner
				Debug.Log("I am at topLeft of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x + 132, panel.transform.localPosition.y - 78f, 0);
				
			} else if (pos.x >= 0.5f && pos.y < 0.5f) { //object in bottom right corner
				Debug.Log("I am at bottomRight of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 152, panel.transform.localPosition.y + 50, 0);
				
			} else if (pos.x >= 0.5f && pos.y >= 0.5f) { //object in top right corner
				Debug.Log("I am at topRigth of the camera's view.");
				panel.transform.localPosition = new Vector3 (panel.transform.localPosition.x - 127, panel.transform.localPosition.y - 82, 0);
			}
		
		Singleton<LevelManager>.Instance.PanelEnable(panel);
	}
	
	/// <summary>
	/// Init raises the level by one and hides the bar. Type 29 greys out the speed-up harvest
	/// button; other types refresh the popup. The method stamps CreatedAt and then applies the
	/// visuals for the new level. Category 1 buildings other than 2, 29 and 30 start coin
	/// generation at level 1 only for types 0 and 1, but at level 2 for any of those types.
	/// Everything else calls HideFarmPopup.
	/// </summary>
	public void UpgradeEnd()
	{
		Init(BuildingType, UpgradeLevel + 1);
		
		if(BuildingType != 29)
		{
			uiInfo.building = this;
			uiInfo.HidePopup(false);
			uiInfo.SetLevel();
		}
		else
		{
			uiInfo.speedupHarvestBtn.interactable = false;
			uiInfo.speedupHarvestBtn.GetComponent<CanvasGroup>().alpha = 0.4f;
		}
		IsUpgradeCompleted = true;
		UpgradeTimeLeft = 0;
		CreatedAt = DateTime.Now;
		
		Debug.Log("UPGRADE LEVEL : " + UpgradeLevel);
		Debug.Log("TYPE : " + BuildingType);
		Debug.Log("BASE Tile : " + baseTiles[0].name);
		
		if (CategoryType == 1 && BuildingType != 2 && BuildingType != 29 && BuildingType != 30) {
			if (UpgradeLevel == 1) {
				
				GetComponent<SpriteRenderer> ().enabled = true;
				uiInfo.ConstructionGO.gameObject.SetActive (false);
				if (BuildingType == 0 || BuildingType == 1) {
					CoinGenInProgress = true;
					CoinGenTimeLeft = coinGenTotalTime;
					uiInfo.IsShowCoinGenTimeText(true);
				}
			} else if (UpgradeLevel == 2) {
				
				uiInfo.ConstructionGO.gameObject.SetActive (false);
				GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (upgradedImgPath + BuildingType);
				GetComponent<SpriteRenderer> ().enabled = true;
				
				
				transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (upgradedImgHintPath + BuildingType);
				uiInfo.ChangeUpgradeImage ();
				CoinGenInProgress = true;
				CoinGenTimeLeft = coinGenTotalTime;
				uiInfo.IsShowCoinGenTimeText (true);
			}
		} else {
			
			uiInfo.HideFarmPopup();
		}
		
		//save button properties
		Debug.Log("Saved3");
		Singleton<DataControl>.Instance.SaveGame();
	}

	/// <summary>
	/// Also called by UpgradeEnd. For type 29 it resets the seed sprite to stage 1, so SeedType
	/// must be at least 1.
	/// </summary>
	public void Init(int type, int level)
	{
		BuildingType = type;
		UpgradeLevel = level;
		
		bar.SetActive (false);
		if (BuildingType == 29) {
			transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (Singleton<LevelManager>.Instance.seedsLocations [SeedType - 1] + "1");		
		}
	}
	
	public void ResetPlane(GameObject ui)
	{
			// Counts a harvest toward the current objective only when it is of type Other, matches
			// this building type, and its seedType equals CropId. The coming-soon popup appears
			// only when the objective number itself fails the validity check.
			if(Singleton<ObjectivesManager>.Instance.CheckForObjectiveNoValidity())
			{
			if(Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo]._objectType == ObjectivesManager.ObjectivesInEachGoal.ObjectType.Other &&
					Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].buildingType == this.BuildingType)
				{
					Debug.Log("SEED_TYPE " + Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].seedType);
					Debug.Log("CROP_ID " + CropId);
					if(Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].seedType == CropId)
					{
						Singleton<ObjectivesManager>.Instance.CurrentObjectiveCount+=Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].increamenter;
						Singleton<ObjectivesManager>.Instance.CheckObjectiveComplition();
					}
				}
			}
			else
			{
				Singleton<ObjectivesManager>.Instance.ObjectivesComingSoonPopupEnable();
			}
			
			
		UIInfo info = ui.GetComponent<UIInfo>();
		
		// Plays the reward animation, hides the "seed" child, and zeroes every crop field so that
		// SaveBuildings writes an empty plot.
		Singleton<RewardAnimation>.Instance.EnableRewardAnimation(info, 9, false);
		transform.Find ("seed").gameObject.SetActive(false); 
		IsUpgradeCompleted = false;
		BuildingName = string.Empty;
		
		UpgradeLevel = 0;//Level = 0
		SeedType = 0;
		UpgradeTimeLeft = 0;
		UpgradeTimeTotal = 0;
		Sort = 0;
		CropId = 0;
		CutCropsRewardCoins = 0;
		CutCropsRewardXp = 0;
		SeedCropCost = 0;
		FarmPlaneDuration = 0;
		SpeedUpHarvestCost = 0;
		//panel button
		Singleton<LevelManager>.Instance.shortClick = false;
		//save data
		Singleton<DataControl>.Instance.SaveGame();
	}
	
	
	//save mechanism
	public void SaveBuildings(XmlDocument d)
	{
		XmlElement s = d.CreateElement("Building");
		
		s.SetAttribute("Type", BuildingType.ToString());
		s.SetAttribute("BuildingName", BuildingName.ToString());
		s.SetAttribute("UpgradeLevel", UpgradeLevel.ToString());
		
		for(int i = 0; i < baseTiles.Count; i++)
		{
			// Unity objects print as "name (TypeName)", so stripping " (TileScript)" leaves the
			// bare tile name. For example, "T_3_4 (TileScript)" becomes "T_3_4". LoadBuildings
			// finds tiles by this name, so tile names must be unique.
			s.SetAttribute("Tile" + Convert.ToString(i), baseTiles[i].ToString().Replace(" (TileScript)", "").Trim());
		}
		
		IsFlip = GetComponent<SpriteRenderer>().flipX;
		s.SetAttribute("IsFlip", IsFlip.ToString());
		s.SetAttribute("SeedType", SeedType.ToString());
		s.SetAttribute("InUpgrade", InUpgrade.ToString());
		s.SetAttribute("IsUpgradeCompleted", IsUpgradeCompleted.ToString());
		// Float and DateTime values are written with the current culture's format; the Parse calls
		// in LoadBuildings read them back with the same culture.
		s.SetAttribute("UpgradeTimeTotal", UpgradeTimeTotal.ToString());
		s.SetAttribute("UpgradeTimeLeft", UpgradeTimeLeft.ToString());
		s.SetAttribute("CreatedAt", CreatedAt.ToString());
		s.SetAttribute("Production", Production.ToString());
		//coin gen
		s.SetAttribute("CoinGenInProgress", CoinGenInProgress.ToString());
		s.SetAttribute("CoinGenCompleted", CoinGenCompleted.ToString());
		s.SetAttribute("CoinGenTimeLeft", CoinGenTimeLeft.ToString());
		s.SetAttribute("IsCoinsReady", IsCoinsReady.ToString());
		//decompose
		s.SetAttribute("DecompositionInProgress", DecompositionInProgress.ToString());
		s.SetAttribute("IsDecomposedCompletely", IsDecomposedCompletely.ToString());
		s.SetAttribute("IsDecomposedPartially", IsDecomposedPartially.ToString());
		s.SetAttribute("DecomposeTimeLeft", DecomposeTimeLeft.ToString());
		//maintenance
		s.SetAttribute("InMaintenance", InMaintenance.ToString());
		s.SetAttribute("MaintenanceTimeLeft", MaintenanceTimeLeft.ToString());
		
		// The crop attributes are written only for type 29, and LoadBuildings reads them under the
		// same condition.
		if(BuildingType == 29)
		{
			s.SetAttribute("CropId", CropId.ToString());
			s.SetAttribute("EarnCoins", CutCropsRewardCoins.ToString());
			s.SetAttribute("EarnXp", CutCropsRewardXp.ToString());
			s.SetAttribute("Cost", SeedCropCost.ToString());
			s.SetAttribute("Duration", FarmPlaneDuration.ToString());
			s.SetAttribute("SpeedUpHarvestCost", SpeedUpHarvestCost.ToString());
		}
		d.DocumentElement.AppendChild(s);
	}
	
	/// <summary>
	/// Restores the fields first, then places the building through LevelManager, fixes its flip,
	/// restores its status, and marks its tiles occupied. Every attribute that SaveBuildings writes
	/// must be present, because none of the Parse calls has a fallback.
	/// </summary>
	public void LoadBuildings(XmlElement e)
	{
		BuildingType = int.Parse(e.GetAttribute("Type"));
		BuildingName = e.GetAttribute("BuildingName");
		UpgradeLevel = int.Parse(e.GetAttribute("UpgradeLevel"));
		
		IsFlip = bool.Parse(e.GetAttribute("IsFlip"));
		SeedType = int.Parse(e.GetAttribute("SeedType"));
		InUpgrade = bool.Parse(e.GetAttribute("InUpgrade"));
		IsUpgradeCompleted = bool.Parse(e.GetAttribute("IsUpgradeCompleted"));
		UpgradeTimeTotal = float.Parse(e.GetAttribute("UpgradeTimeTotal"));
		UpgradeTimeLeft = float.Parse(e.GetAttribute("UpgradeTimeLeft"));
		CreatedAt = DateTime.Parse(e.GetAttribute("CreatedAt"));
		Production = float.Parse(e.GetAttribute("Production"));
		//Coin Gen
		CoinGenInProgress = bool.Parse(e.GetAttribute("CoinGenInProgress"));
		CoinGenCompleted = bool.Parse(e.GetAttribute("CoinGenCompleted"));
		CoinGenTimeLeft = float.Parse(e.GetAttribute("CoinGenTimeLeft"));
		IsCoinsReady = bool.Parse(e.GetAttribute("IsCoinsReady"));
		
		//decompose
		DecompositionInProgress = bool.Parse(e.GetAttribute("DecompositionInProgress"));
		IsDecomposedCompletely = bool.Parse(e.GetAttribute("IsDecomposedCompletely"));
		IsDecomposedPartially = bool.Parse(e.GetAttribute("IsDecomposedPartially"));
		DecomposeTimeLeft = float.Parse(e.GetAttribute("DecomposeTimeLeft"));
		
		//maintenance
		InMaintenance = bool.Parse(e.GetAttribute("InMaintenance"));
		MaintenanceTimeLeft = float.Parse(e.GetAttribute("MaintenanceTimeLeft"));
		
		if(BuildingType == 29)
		{
			CropId = int.Parse(e.GetAttribute("CropId"));
			CutCropsRewardCoins = int.Parse(e.GetAttribute("EarnCoins"));
			CutCropsRewardXp = int.Parse(e.GetAttribute("EarnXp"));
			SeedCropCost = int.Parse(e.GetAttribute("Cost"));
			FarmPlaneDuration = int.Parse(e.GetAttribute("Duration"));
			SpeedUpHarvestCost = int.Parse(e.GetAttribute("SpeedUpHarvestCost"));
			
		}
		
		// GameObject.Find sees only active objects and returns null when no name matches, in which
		// case the GetComponent call throws.
		GameObject tile = GameObject.Find(e.GetAttribute("Tile0"));
		if(tile.GetComponent<TileScript>() == null)
		{
			Debug.Log("Ts is Null of ->" + BuildingType);
		}
		// The space check and the drop use only Tile0 as the anchor; the other tile attributes are
		// used only by the loop at the end.
		Singleton<LevelManager>.Instance.CheckForSpaceAvailibility(tile.GetComponent<TileScript>(), BuildingType);
		
		Singleton<LevelManager>.Instance.DropBuildingObject(BuildingType);
		
		if(BuildingType != 50)
		{
			// The flip is set opposite to the saved value on both the main renderer and child 1
			// before LevelManager.RotateBuildingObject(true) is called.
			if(IsFlip)
			{
				GetComponent<SpriteRenderer>().flipX = false;
				transform.GetChild(1).GetComponent<SpriteRenderer>().flipX = false;
			}
			else
			{
				GetComponent<SpriteRenderer>().flipX = true;
				transform.GetChild(1).GetComponent<SpriteRenderer>().flipX = true;
			}
			Debug.Log("BuildingType :" + BuildingType);
			Singleton<LevelManager>.Instance.RotateBuildingObject(true);
		}
		
		// Type 29 restores its plot through LoadFarmPlanes; category 1 buildings other than 2 and
		// 30 restore theirs through LoadBuildingStatus.
		if(BuildingType == 29)
		{
			if(uiInfo == null)
			{
				Debug.Log("NUUuuuullllllllaaayyy");
			}
			Singleton<LevelManager>.Instance.LoadFarmPlanes(this.gameObject, SeedType);
		} 
		else if(CategoryType == 1 && BuildingType != 2 && BuildingType != 30)
		{
			uiInfo.building = this;
			uiInfo.SetLevel();
			Singleton<LevelManager>.Instance.LoadBuildingStatus(this.gameObject, BuildingType);
		}
		
		
		//tiles under it
		foreach(XmlAttribute a in e.Attributes)
		{
			// Of the attribute names SaveBuildings writes, only the TileN entries contain "Tile".
			// Each matching tile is marked not empty and reserved, and its PolygonCollider2D is
			// disabled.
			if(a.Name.Contains("Tile"))
			{
				GameObject.Find(a.Value).GetComponent<TileScript>().IsEmpty = false;
				GameObject.Find(a.Value).GetComponent<TileScript>().isReserved = true;
				
				GameObject.Find(a.Value).GetComponent<TileScript>().GetComponent<PolygonCollider2D>().enabled = false;
			}
			
		}
	}
}
