/*
 * Opens and closes the profile panel and the happiness popup. The panel only opens outside the
 * tutorial phase, after LevelManager hides every other popup, while the tap sound plays in either
 * case.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProfileManager : Singleton<ProfileManager> {
	/// <summary>
	/// Set in the Inspector; the happiness toggles below act on it directly.
	/// </summary>
	[SerializeField]
	GameObject HappinessPopupGO;

	// Use this for initialization
	void Start ()
	{
		

	}
		
	// Update is called once per frame
	void Update ()
	{

	}

	public void EnableProfilePanel()
	{
		if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase ()) {

			Singleton<LevelManager> .Instance.HideAllPopups ();
			this.gameObject.SetActive(true);
		}
		Singleton<SoundController>.Instance.TapSound ();
	}

	public void DisableProfilePanel()
	{
		this.gameObject.SetActive(false);
		Singleton<SoundController>.Instance.TapSound ();
	}



	public void EnableHappinessPopup()
	{

		HappinessPopupGO.SetActive (true);
		Singleton<SoundController>.Instance.TapSound ();
	}
	public void DisableHappinessPopup()
	{
		HappinessPopupGO.SetActive (false);
		Singleton<SoundController>.Instance.TapSound ();
	}
}
