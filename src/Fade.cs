/*
 * Drives a UI Image used as a fade overlay, animating its alpha with CrossFadeAlpha and disabling
 * the image once it has faded fully out so it no longer covers anything. Start makes the image
 * transparent and publishes the instance through _instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	public float delayAmount = 1.0f;
	private Image imgOfFade;
	public static Fade _instance;
	public bool delayFadeInStart;
	
	// Use this for initialization
	void Start () {

		_instance = this;
		imgOfFade = this.GetComponent<Image>();
		imgOfFade.CrossFadeAlpha(0, 0, true);
		
	}
	
	
	void Update()
	{

	}
    
	public void ScreenLoad()
	{
		// Snaps to opaque and fades out over 2 seconds; the coroutine disables the image when that
		// fade ends.
		imgOfFade.CrossFadeAlpha(1, 0, true);
		imgOfFade.CrossFadeAlpha(0, 2, true);
		StartCoroutine(DisableFadeImage());
	}

	private IEnumerator DisableFadeImage()
	{
		yield return new WaitForSeconds(2);
		imgOfFade.enabled = false;
	}

	public void FadeIn()
	{
		imgOfFade.enabled = true;
		// Alpha is reset to 0 first so the fade always starts from clear; afterwards the image
		// stays enabled and opaque.
		imgOfFade.CrossFadeAlpha(0, 0, true);
		imgOfFade.CrossFadeAlpha(1, 1, true);
	}
	
	public void FadeInFast()
	{
		imgOfFade.enabled = true;
		imgOfFade.CrossFadeAlpha(0, 0, true);
		imgOfFade.CrossFadeAlpha(1, 0.5f, true);
	}

	public void FadeOut()
	{
		imgOfFade.CrossFadeAlpha(1, 0, true);
		imgOfFade.CrossFadeAlpha(0, 1, true);
		StartCoroutine(FadeOutE());
	}
	
	IEnumerator FadeOutE()
	{
		yield return new WaitForSeconds(1.0f);
		imgOfFade.enabled = false;
	}

	public void FadeInFadeOut()
	{
		imgOfFade.enabled = true;
		StartCoroutine(FadeInThenFadeOutAnimE());
	}

	IEnumerator FadeInThenFadeOutAnimE()
	{
		// Fades in over 1 second, holds for about 0.2 seconds, fades out over 1 second, then
		// disables the image.
		imgOfFade.CrossFadeAlpha(0, 0, true);
		imgOfFade.CrossFadeAlpha(1, 1, true);
		yield return new WaitForSeconds(1.2f);
		imgOfFade.CrossFadeAlpha(0, 1, true);
		yield return new WaitForSeconds(1.0f);
		imgOfFade.enabled = false;
	}  
}
