/*
 * Fills the profile panel from LevelManager each time it is enabled and runs a two-step rename.
 * OnChange unlocks the name field. Update then fakes a blinking cursor by appending and removing a
 * '|' on enteredName every half second while the field is unfocused. OnOk strips the cursor,
 * stores the name in LevelManager and saves. changeBtnInputField holds the text that
 * DisableProfilePanel restores when the panel closes without confirming.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CharacterCreator : MonoBehaviour
{
	public GameObject changeGO, okGO;
	public InputField changeBtnInputField,nameField;

	public Text levelText, expText,happinessText,productionText;
	private string enteredName;
	private float m_TimeStamp ;
	private bool cursor ;

	public Image happinessImg;
	string cursorChar = string.Empty;
	private int maxStringLength = 24;
	private bool isAllowBlinking ;

	private void OnEnable()
	{
		Debug.Log ("OnEnable");
		nameField.text = Singleton<LevelManager>.Instance.ProfileName;
		changeBtnInputField.text = Singleton<LevelManager>.Instance.ProfileName;

		// When CheckForMaxLevel returns false, the label shows the level below LevelNo with a MAX
		// suffix, so LevelNo 30 gives "LV 29 MAX".
		if (Singleton<LevelManager> .Instance.CheckForMaxLevel ()) {
			levelText.text = "" + Singleton<LevelManager> .Instance.LevelNo;
			expText.text = "" + Singleton<LevelManager>.Instance.CurrentXP.ToString ();
		} else {
			levelText.text = "LV " + (Singleton<LevelManager> .Instance.LevelNo - 1) + " MAX";
			expText.text = Singleton<LevelManager>.Instance.CurrentXP.ToString ();
		}

		// The shown happiness is the sum of the building, decoration and plantation totals, while
		// the smiley is chosen from the separate Happiness value.
		happinessText.text = (Singleton<LevelManager>.Instance.BuildingTotalHappiness + Singleton<LevelManager>.Instance.DecorationTotalHappiness + Singleton<LevelManager>.Instance.PlantationTotalHappiness).ToString ();

		productionText.text = "Production " + Singleton<LevelManager>.Instance.Production + "%";
		Singleton<LevelManager>.Instance.SetSmileys(Singleton<LevelManager>.Instance.Happiness,happinessImg);
	}
		
	// Update is called once per frame
	void Update ()
	{
		
		// While the player types, any cursor left in the text is removed by dropping the last
		// character, so the real caret takes over.
		if (nameField.isFocused == true) {
			isAllowBlinking = false;
			Debug.Log (enteredName);
			if (enteredName.Contains ("|")) {
				Debug.Log ("has |");
				enteredName = enteredName.Substring (0, enteredName.Length - 1);
				nameField.text = enteredName;
			}
		}

		else {
			if (enteredName != null) {
				if (isAllowBlinking) {

					// Each half-second tick flips the cursor: "Sam" becomes "Sam|", then "Sam"
					// again. A name already at maxStringLength (24) never gets one.
					if (Time.time - m_TimeStamp >= 0.5) {
						m_TimeStamp = Time.time;
						if (!cursor) {
							cursor = true;
							if (enteredName.Length < maxStringLength) {
								Debug.Log ("update1 : " + enteredName);
								enteredName = enteredName + "|";
								Debug.Log ("update2 : " + enteredName);
								nameField.text = enteredName;
							}
						} else {
							cursor = false;
							Debug.Log ("enteredName1 : " + enteredName);
							if (enteredName.Length > 0) {
								if (enteredName.Contains ("|")) {
									enteredName = enteredName.Substring (0, enteredName.Length - 1);
								}
								nameField.text = enteredName;
								Debug.Log ("enteredName2 : " + enteredName);
							}
						}

					}

				}
			}
		}

	}

	public void OnChange()
	{
		enteredName = changeBtnInputField.text;
		nameField.text = enteredName;
		nameField.interactable = true;

		changeGO.SetActive (false);
		okGO.SetActive (true);
		// An empty name leaves blinking off until OnChange1 reports an edit.
		if (enteredName.Length > 0) {
			isAllowBlinking = true;
		}
		Singleton<SoundController>.Instance.TapSound ();


	}
	public void OnChange1()
	{
		enteredName = nameField.text;
		Debug.Log ("OnChange1 : " + enteredName);
		changeBtnInputField.text = nameField.text;
		isAllowBlinking = true;
	}

	public void OnOk()
	{
		Debug.Log ("You Selected Again : " + enteredName);

		changeGO.SetActive (true);
		okGO.SetActive (false);
		Debug.Log ("nameField " + nameField.name);
		nameField.interactable = false;
		isAllowBlinking = false;
		// Each pass drops the last character while any '|' remains in the name.
		for (int i = 0; i < enteredName.Length; i++) {
			if (enteredName.Contains ("|")) {
				Debug.Log ("has |");
				enteredName = enteredName.Substring (0, enteredName.Length - 1);
				nameField.text = enteredName;
			}
		}

		Singleton<LevelManager>.Instance.ProfileName = enteredName;
		Singleton<DataControl>.Instance.SaveGame ();
		Singleton<SoundController>.Instance.TapSound ();
	}

	public void EnableProfilePanel()
	{
		this.gameObject.SetActive(true);
		Singleton<SoundController>.Instance.TapSound ();
	}

	public void DisableProfilePanel()
	{
		isAllowBlinking = false;
		changeGO.SetActive (true);
		okGO.SetActive (false);
		nameField.interactable = false;
		// Closing reverts both the field and enteredName to changeBtnInputField and stops the
		// blinking.
		nameField.text = changeBtnInputField.text;
		enteredName = changeBtnInputField.text;
		Debug.Log ("CLOSE : " + enteredName);

		this.gameObject.SetActive(false);
		Singleton<SoundController>.Instance.TapSound ();
	}
}
