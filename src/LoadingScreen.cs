/*
 * Starts background loading of the Main scene after 0.1 s with activation held, and shows the next
 * saved hint after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour {

	bool isLoadingStart;
	public Image bar;
	public GameObject barGO;

	float barProgress;
	AsyncOperation async;

	public TweenPosition tween;

	public int speed;
	public Text hintText;
	public string[] hints;

	void Start () 
	{
		Invoke("StartLoading",0.1f);
		Invoke ("EnableHint", 0.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isLoadingStart==true) 
		{
			// The bar slides right each frame until its x reaches -4, and the scene is activated 4
			// seconds after that.
			if (bar.transform.localPosition.x < -4) 
			{
				bar.transform.Translate(Vector3.right*Time.deltaTime*speed);
			}
			else
			{
				isLoadingStart=false;
				Invoke("EnableAsync", 4);
			}
		}		
	}
	public void EnableLoading()
	{
		isLoadingStart = true;
	}

	IEnumerator LoadScene(string Level)
	{
		async = SceneManager.LoadSceneAsync (Level);
		yield return null;
	}

	public void StartLoading()
	{
		StartCoroutine (EnableLoadingScreen ());
	}

	IEnumerator EnableLoadingScreen()
	{
		async = SceneManager.LoadSceneAsync ("Main");
		async.allowSceneActivation = false;

		while (! async.isDone)
		{
			// While activation is held, Unity stops progress at 0.9 and isDone stays false, so
			// this exact value marks the point where only activation remains.
			if(async.progress == 0.9f)
			{
				isLoadingStart=true;
			}
			yield return null;
		}
	}

	public void EnableAsync()
	{
		async.allowSceneActivation = true;
	}
	public void EnableHint()
	{
		hintText.enabled = true;
		LoadHints ();
	}
	public void LoadHints()
	{
		 Debug.Log ("Length : " + PlayerPrefs.GetInt ("HintNo"));
		int hintNo = PlayerPrefs.GetInt ("HintNo");
		// HintNo is stored one ahead and wraps to 0 at the array length, so each run shows the
		// next hint in turn.
		hintText.text = hints [hintNo];
		hintNo++;
		Debug.Log ("num :" + hintNo);
		PlayerPrefs.SetInt ("HintNo", hintNo);
		if (hintNo >= hints.Length) 
		{
			PlayerPrefs.SetInt("HintNo",0);
		}
	}
}
