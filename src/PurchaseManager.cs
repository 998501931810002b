/*
 * Shows or hides any popup passed in. Showing is refused during the tutorial and first hides all
 * other popups through LevelManager, while hiding always works; both play the tap sound.
 */
using UnityEngine;

public class PurchaseManager : Singleton<PurchaseManager> {

	// Use this for initialization
	void Start ()
	{
		
	}
		
	// Update is called once per frame
	void Update ()
	{

	}
	//Popup enable Button
	public void EnablePopup(GameObject obj)
	{
		if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase ()) {

			Singleton<LevelManager> .Instance.HideAllPopups ();
			obj.SetActive (true);
		}
		Singleton<SoundController>.Instance.TapSound ();
	}
	public void DisablePopup(GameObject obj)
	{

		obj.SetActive (false);
		Singleton<SoundController>.Instance.TapSound ();
	}
}
