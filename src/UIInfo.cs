/*
 * Drives the info panel for the Building assigned to building: fills its texts and images and
 * handles its buttons for upgrading, coins, harvesting, maintenance, cleanup and tree cutting.
 * Paid actions first ask LevelManager whether coins, gems or chainsaws are available, then start a
 * reward animation, change the building's state and usually save. Closing a panel follows a shared
 * sequence that re-enables the game UI, lowers the canvas order and returns LevelManager to
 * CanPick with camera panning on. Tree cutting spans frames: CutTree schedules a fade that Update
 * runs, and the fade then schedules DisableTree.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIInfo : Singleton<UIInfo> {

	public UnityEngine.UI.Text buildingName;
	public UnityEngine.UI.Text buildingLevel;
	public UnityEngine.UI.Text farmPlaneDuration;
	public UnityEngine.UI.Text farmPlaneCoinsReward;
	public UnityEngine.UI.Image cropImage;
	public UnityEngine.UI.Text timeLeft;
	public UnityEngine.UI.Text coinsTimeLeft;
	public UnityEngine.UI.Image satisfactionImg;
	public UnityEngine.UI.Text decomposedBuildingNameTxt;
	public UnityEngine.UI.Text decomposeTimeLeftTxt;
	public UnityEngine.UI.Text decomposePanelLevTxt;

	public Building building;
	public GameObject buildingCanvas;
	public GameObject cropInfoPopup;
	public GameObject upgradeGO;
	private Image upgradeImg;
	public Sprite upgradedSprite;
	public GameObject UpgradePopup;
	public GameObject ConstructionPopup;
	public GameObject FarmPopup;
	public GameObject DecomposePanel;
	public GameObject coinsGO;
	public GameObject maintenanceGO;
	public GameObject cleanUpGO;
	public GameObject arrowGO;
	public GameObject ProgressBar;
	public GameObject ConstructionGO;
	public GameObject DecomposedGO;
	public GameObject RewardImages;
	public GameObject xpReward;
	public GameObject coinReward;
	public GameObject hapiness;
	public GameObject gems;
	public GameObject chainsaw;

	public MeshRenderer xpMeshR;
	public MeshRenderer coinMeshR;
	public MeshRenderer hapinessMeshR;
	public MeshRenderer gemsMeshR;
	public MeshRenderer chainsawMeshR;

	public TextMesh xpTextMesh;
	public TextMesh coinTextMesh;
	public TextMesh hapinessTextMesh;
	public TextMesh gemsTextMesh;
	public TextMesh chainsawTextMesh;

	public UnityEngine.UI.Text speedUpCoinCostText;
	public UnityEngine.UI.Text speedUpUpgradeCostText;
	public UnityEngine.UI.Text speedUpHarvestCostText;
	public UnityEngine.UI.Text upgradeCostText;
	public UnityEngine.UI.Text maintainCostText;
	public UnityEngine.UI.Text cleanUpCostText;
	public UnityEngine.UI.Text treeCutCostText;

	public Button speedupHarvestBtn;

	//FadeOut
	private bool fadeStart;
	private int cost = 2;
	/// <summary>
	/// Opacity applied to the tree during the fade; it starts at 1 and Update lowers it.
	/// </summary>
	private float alpha = 1f;


	void Start(){
		
	}

	/// <summary>
	/// The fade drops alpha by 2 per second, so it takes about half a second. At 60 frames per
	/// second each frame removes about 0.033, reaching zero in roughly 30 frames.
	/// </summary>
	void Update(){

		//FadeOut
		if(fadeStart){

			float fadeSpeed = Time.deltaTime * 2f;
			alpha -= fadeSpeed;

			if (alpha > 0) {
				building.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
				// Child index 3 fades together with the main sprite, so the building's child order
				// must keep that sprite at index 3.
				building.transform.GetChild (3).GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
			} else {
				// Clearing the flag first stops later frames from starting DisableTree again.
				fadeStart = false;
				StartCoroutine (DisableTree ());
			}
		}

		//Save game: 
		if (Input.GetKey (KeyCode.P)) {
			// GetKey is true on every frame the key is held, so holding P saves once per frame.
			SaveTreeStorage ();
		}
	}

	public void SetName(){
		buildingName.text = building.BuildingName;

		//Decompose
		if (building.CategoryType == 1 && building.BuildingType > 2 && building.BuildingType <= 35 && building.BuildingType != 29) {
			decomposedBuildingNameTxt.text = building.BuildingName.ToString ();
		}
	}

	public void SetLevel(){
		if (building.CategoryType == 1) {
			buildingLevel.text = "Lev : " + building.UpgradeLevel.ToString ();

			//Decompose
			if (building.BuildingType > 2 && building.BuildingType <= 35 && building.BuildingType != 29) {
				decomposePanelLevTxt.text = "Lev: " + building.UpgradeLevel.ToString ();

				//Satisfaction image
				int x = building.UpgradeLevel > 0 ? 1 : 0;
				satisfactionImg.sprite = Singleton<LevelManager>.Instance.SatisfactoryLevImg [building.UpgradeLevel - x];
			}
		}
	}

	public void SetFarmPanelInfo(){ 
		farmPlaneDuration.text = Numbers.SecToString (building.FarmPlaneDuration);
		farmPlaneCoinsReward.text = "+" + building.CutCropsRewardCoins + "Coins";
		cropImage.sprite = building.CropImg.sprite;
		// The button is made usable and fully visible again every time the panel is filled.
		speedupHarvestBtn.interactable = true; //use for disable /enable button
		speedupHarvestBtn.GetComponent<CanvasGroup>().alpha = 1f;        //use for button visibility     
		SetSpeedUpHarvestCost ();
	}

	public void SetSpeedUpCoinCost(){
		speedUpCoinCostText.text = building.SpeedUpCoinGenCost.ToString ();
	}

	public void SetSpeedUpUpgradeCost(){
		speedUpUpgradeCostText.text = building.SpeedUpUpgradeCost.ToString ();
	}

	public void SetSpeedUpHarvestCost(){
		speedUpHarvestCostText.text = building.SpeedUpHarvestCost.ToString ();
	}

	public void SetUpgradeCost(){
		upgradeCostText.text = building.UpgradeBuildingCost.ToString();
	}

	public void SetMaintainCost(){
		maintainCostText.text = building.MaintainBuildingCost.ToString();
	}

	public void SetCleanUpCost(){
		cleanUpCostText.text = building.CleanupBuildingCost.ToString();
	}

	public void SetTreeCutCost(){
		treeCutCostText.text = building.TreeCutCost.ToString();
	}


	/// <summary>
	/// Runs only when LevelManager reports enough chainsaws for TreeCutCost; otherwise nothing
	/// changes. Removing the tree takes three stages: a 2.2 s wait while the upperTree animator
	/// plays, the fade in Update, then DisableTree 0.5 s later.
	/// </summary>
	public void CutTree(UIInfo ui){

		if (Singleton<LevelManager>.Instance.CheckChainsawAvailibility (building.TreeCutCost)) {

			RewardAnimation.Instance.EnableRewardAnimation (ui, 10, true);
			if (building == null) {
				Debug.Log ("NULLA");
			} else {
				Debug.Log ("childCount :" + building.transform.childCount);
			}
			GameObject upperTree = building.transform.Find ("upperTree").gameObject;
			upperTree.GetComponent<Animator> ().enabled = true;
			// Hides the building's own canvas, so its buttons cannot be used while the tree is
			// being removed.
			building.transform.Find ("UIBuilding").GetComponent<Canvas> ().enabled = false;
			Singleton<CameraController>.Instance.camPanningUse = true;
			StartCoroutine (FadeOutTree ());
			SoundController.Instance.TapSound ();
		} 
	}

	private IEnumerator FadeOutTree(){
		yield return new WaitForSeconds (2.2f);
		fadeStart = true;
	}

	/// <summary>
	/// Runs after the fade reaches zero; it resets the tile that held the tree and returns the game
	/// to normal picking.
	/// </summary>
	private IEnumerator DisableTree(){

		yield return new WaitForSeconds (0.5f);

		Singleton<LevelManager>.Instance.ResetTile (building);
		Singleton<LevelManager>.Instance.shortClick = false;
		Debug.Log ("OYYYYEEE 8");
		Singleton<LevelManager>.Instance.GameUIEnable ();
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Debug.Log ("Can Pick 9");
	}

	public void EnablePickUp(){
		Debug.Log ("Can Pick 8");
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
	}

	public void SaveTreeStorage(){
		Debug.Log ("SAVE");
		Singleton<TreeManager>.Instance.SaveGame ();
	}

	/// <summary>
	/// Closing a panel means: clear shortClick, hide the popup, re-enable the game UI, set the
	/// canvas order back to 100, allow picking and camera panning, and play the tap sound. The
	/// other Close methods repeat these steps for their own panel.
	/// </summary>
	public void CloseFarmPanel(){
		Singleton<LevelManager>.Instance.shortClick = false;
		FarmPopup.SetActive(false);
		cropInfoPopup.SetActive(false);
		Singleton<LevelManager>.Instance.GameUIEnable ();
		SetCanvasOrderOnTop (false);
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Singleton<CameraController>.Instance.camPanningUse = true;
		SoundController.Instance.TapSound();
	}

	public void CloseDecomposePanel(){
		Singleton<LevelManager>.Instance.shortClick = false;
		DecomposePanel.SetActive(false);
		Singleton<LevelManager>.Instance.GameUIEnable ();
		SetCanvasOrderOnTop (false);
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Singleton<CameraController>.Instance.camPanningUse = true;
		SoundController.Instance.TapSound();
	}

	public void CloseUpgradeInfoPanel(bool isEnableGUI){		
		Singleton<LevelManager>.Instance.shortClick = false;
		UpgradePopup.gameObject.SetActive (false);
		Debug.Log ("OYYYYEEE 9");
		Singleton<LevelManager>.Instance.GameUIEnable ();
		SetCanvasOrderOnTop (false);
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Singleton<CameraController>.Instance.camPanningUse = true;
		SoundController.Instance.TapSound();
	}

	public void CloseConstructionPanel(bool isEnableGUI){		
		Debug.Log ("OYYYYEEE 10");
		Singleton<LevelManager>.Instance.shortClick = false;
		ConstructionPopup.gameObject.SetActive (false);
		Singleton<LevelManager>.Instance.GameUIEnable ();
		SetCanvasOrderOnTop (false);
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Singleton<CameraController>.Instance.camPanningUse = true;
		SoundController.Instance.TapSound();
	}

	/// <summary>
	/// Unlike the Close methods, this does not call GameUIEnable. It restores picking and panning
	/// only while LevelManager's delete panel is inactive, so that panel keeps control while it is
	/// open.
	/// </summary>
	public void HidePopup(bool isUpgradePopup){
		if (isUpgradePopup) {
			UpgradePopup.SetActive (false);
		} else {
			ConstructionPopup.SetActive (false);
		}

		Singleton<LevelManager>.Instance.shortClick = false;
		SetCanvasOrderOnTop (false);

		if (Singleton<LevelManager>.Instance.deleteObjectPanel.activeInHierarchy == false) {
			Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
			Singleton<CameraController>.Instance.camPanningUse = true;
		}
	}

	/// <summary>
	/// Hides nothing itself; it only resets the click and picking state, with the same delete-panel
	/// guard as HidePopup.
	/// </summary>
	public void HideFarmPopup(){
		Singleton<LevelManager>.Instance.shortClick = false;
		SetCanvasOrderOnTop (false);

		if (Singleton<LevelManager>.Instance.deleteObjectPanel.activeInHierarchy == false) {
			Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
			Singleton<CameraController>.Instance.camPanningUse = true;
		}
	}

	/// <summary>
	/// Charged in coins, not gems. On success the timer restarts from UpgradeTimeTotal, and the
	/// building sprite is hidden while the construction sprite and both progress bars are shown.
	/// </summary>
	public void UpgradeBuilding(UIInfo ui){

		Debug.Log ("Gems :" + Singleton<LevelManager>.Instance.Gems);
		bool isOKUpgrade = Singleton<LevelManager>.Instance.CheckCoinsAvailibility(building.UpgradeBuildingCost);
		if(isOKUpgrade){
			RewardAnimation.Instance.EnableRewardAnimation (ui, 2, false);
			building.UpgradeTimeLeft = building.UpgradeTimeTotal;
			building.InUpgrade = true;
			building.IsUpgradeCompleted = false;
			building.GetComponent<SpriteRenderer>().enabled = false;
			building.transform.Find ("constructionSpr").gameObject.SetActive(true);
			UpgradePopup.transform.Find ("Progress").gameObject.SetActive (true);
			building.transform.Find ("ProgressBar").gameObject.SetActive (true);
			HidePopup (true);
			Singleton<LevelManager>.Instance.GameUIEnable ();
			Singleton<LevelManager>.Instance.SaveGame();
		}
	}

	public void ChangeUpgradeImage(){
		upgradeGO.GetComponent<Button> ().interactable = false;
		upgradeGO.GetComponent<Image> ().sprite = upgradedSprite;
		upgradeCostText.enabled = false;
	}

	public void GenerateCoins(){
		gameObject.SetActive (true);
		coinsGO.GetComponent<SpriteRenderer> ().enabled = true;
	}

	public void CollectCoins(){

		// Ignored while LevelManager reports an object as picked.
		if (Singleton<LevelManager>.Instance.objectPicked == false) {

			coinsGO.SetActive (false);
			// Adds a flat 5 coins and restarts generation with a 30-second timer, whatever the
			// building's level.
			Singleton<LevelManager>.Instance.Coins += 5;
			building.CoinGenInProgress = true;
			building.CoinGenCompleted = false;
			building.CoinGenTimeLeft = 30f;
			building.IsCoinsReady = false;
			building.allowPickup = true;
			IsShowCoinGenTimeText (true);

			Singleton<LevelManager>.Instance.SaveGame ();
		}
	}

	public void SpeedUpConstruction(UIInfo ui){

		// Finishes by setting IsUpgradeCompleted rather than zeroing UpgradeTimeLeft, leaving the
		// completion work to code that reads that flag.
		bool isOkSpeedupUpgrade = Singleton<LevelManager>.Instance.CheckGemsAvailibility (building.SpeedUpUpgradeCost);
		if (isOkSpeedupUpgrade) {
			RewardAnimation.Instance.EnableRewardAnimation (ui, 11, false);
			building.IsUpgradeCompleted = true;
			Singleton<CameraController>.Instance.camPanningUse = true;
			Singleton<LevelManager>.Instance.GameUIEnable ();
			SoundController.Instance.TapSound ();
		}
	}

	public void SpeedUpCoins(UIInfo ui){

		bool isOkSpeedupCoins = Singleton<LevelManager>.Instance.CheckGemsAvailibility (building.SpeedUpCoinGenCost);

		if (isOkSpeedupCoins) {
			RewardAnimation.Instance.EnableRewardAnimation (ui, 12, false);
			// Only the remaining time is cleared; CoinGenInProgress and the other flags are left
			// as they are.
			building.CoinGenTimeLeft = 0;

			Singleton<LevelManager>.Instance.GameUIEnable ();
			SoundController.Instance.TapSound ();

		}
	}

	public void SpeedUpHarvesting(UIInfo ui){

		bool isOkHarvest = Singleton<LevelManager>.Instance.CheckGemsAvailibility (building.SpeedUpHarvestCost);
		if (isOkHarvest) {
			RewardAnimation.Instance.EnableRewardAnimation (ui, 15, false);
			// The harvest speed-up reuses the IsUpgradeCompleted flag, then closes the farm panel
			// with the same steps as CloseFarmPanel.
			building.IsUpgradeCompleted = true;
			Singleton<LevelManager>.Instance.GameUIEnable ();
			Singleton<LevelManager>.Instance.shortClick = false;
			cropInfoPopup.SetActive(false);
			FarmPopup.SetActive(false);
			SetCanvasOrderOnTop (false);
			Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
			Singleton<CameraController>.Instance.camPanningUse = true;
			SoundController.Instance.TapSound ();

		}
	}

	public void IsShowCoinGenTimeText(bool isShow){
		if (isShow) {
			coinsTimeLeft.gameObject.SetActive (true);
		} else {
			coinsTimeLeft.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Sets the panel's canvas to order 110 while a popup is open and back to 100 otherwise.
	/// </summary>
	public void SetCanvasOrderOnTop(bool layer){
		if (layer) {
			GetComponent<Canvas> ().sortingOrder = 110;
		} else {
			GetComponent<Canvas> ().sortingOrder = 100;
		}
	}

	public void EnableMaintainButton(){ maintenanceGO.GetComponent<Button> ().interactable = true; }

	public void EnableCleanUpButton(){ cleanUpGO.GetComponent<Button> ().interactable = true; }

	public void DisableMaintainButton(){ maintenanceGO.GetComponent<Button> ().interactable = false; }

	public void DisableCleanUpButton(){ cleanUpGO.GetComponent<Button> ().interactable = false; }

	public void MaintainButtonClick(UIInfo ui){

		// Maintenance is paid in gems. On success decomposition stops, the maintenance timer
		// restarts at its full total, and the bar's fill child is scaled to zero width.
		bool isOKMaintain = Singleton<LevelManager>.Instance.CheckGemsAvailibility (building.MaintainBuildingCost);
		if(isOKMaintain){
			RewardAnimation.Instance.EnableRewardAnimation (ui, 5, false);
			building.DecompositionInProgress = false;
			building.InMaintenance = true;
			building.MaintenanceTimeLeft = building.MaintenanceTotalTime;

			building.bar.transform.GetChild(0).localScale = new Vector3 (0f, 1f, 1f);

			// The sprite path is a prefix plus the building type. For example, type 7 loads
			// partiallyDecomposedImgPath + "7" when the building is only partly decomposed, and
			// upgradedImgPath + "7" when it is completely decomposed. If it is not partly
			// decomposed, the sprite is left unchanged.
			if (building.IsDecomposedPartially && !building.IsDecomposedCompletely) {
				DecomposedGO.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (building.partiallyDecomposedImgPath + building.BuildingType);
			} else if (building.IsDecomposedPartially && building.IsDecomposedCompletely) {
				DecomposedGO.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (building.upgradedImgPath + building.BuildingType);
			}

			decomposeTimeLeftTxt.text = string.Empty;
			DecomposedGO.transform.GetChild (0).gameObject.SetActive(true);
			ProgressBar.gameObject.SetActive(true);
			// CloseDecomposePanel hides the panel and restores picking and panning before the game
			// is saved.
			CloseDecomposePanel ();

			Singleton<LevelManager>.Instance.SaveGame();
			SoundController.Instance.TapSound ();

		}

	}

	public void CleanUpButtonClick(UIInfo ui){

		// The check uses this instance's building, while the happiness reward and the gem
		// deduction use the building of the ui argument. These are the same object when a panel
		// passes itself.
		bool isOKCleanup = Singleton<LevelManager>.Instance.CheckGemsAvailibility (building.CleanupBuildingCost);
		if (isOKCleanup) {
			Singleton<LevelManager>.Instance.AddHappiness (ui.building.HapinessReward, ui.building.CategoryType);
			Singleton<LevelManager>.Instance.SubstractGems(ui.building.CleanupBuildingCost);
			Singleton<LevelManager>.Instance.DeleteBuildingObject (true);
			SoundController.Instance.TapSound ();
		}
	}
}
