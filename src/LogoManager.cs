/*
 * Starts the logo animation after 1 second, fades 3 seconds later, then loads LoadingScene one
 * second after the fade begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoManager : MonoBehaviour {

	public Animator logoAnim;

	void Start () 
	{
		Invoke ("StartLogoAnim", 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void StartLogoAnim()
	{
		logoAnim.enabled = true;
		StartCoroutine (SwitchScene ());
	}

	IEnumerator SwitchScene()
	{
		yield return new WaitForSeconds (3);
		Fade._instance.FadeInFadeOut ();
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene ("LoadingScene");
	}
}
