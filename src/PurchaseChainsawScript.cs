/*
 * Switches from a building's upgrade popup to the chainsaw purchase popup. EnablePopup closes the
 * upgrade popup on the given UIInfo and restores the game UI, canvas order, building picking and
 * camera panning. It then shows the chainsaw popup held by LevelManager.
 */
using UnityEngine;

public class PurchaseChainsawScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}
	//Popup enable Button
	public void EnablePopup(UIInfo ui)
	{
		Singleton<LevelManager>.Instance.shortClick = false;

		ui.UpgradePopup.gameObject.SetActive (false);
		Debug.Log("OYYYYEEE 9");
		Singleton<LevelManager>.Instance.GameUIEnable ();
		ui.SetCanvasOrderOnTop (false);
		Singleton<LevelManager>.Instance._BuildingStatus = LevelManager.BuildingStatus.CanPick;
		Singleton<CameraController>.Instance.camPanningUse = true;
		Singleton<LevelManager>.Instance.chainsawPurchasePopup.SetActive (true);
		Singleton<SoundController>.Instance.TapSound ();
	}
	public void DisablePopup()
	{

		Singleton<LevelManager>.Instance.chainsawPurchasePopup.SetActive (false);
		Singleton<SoundController>.Instance.TapSound ();
	}
}
