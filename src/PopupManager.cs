/*
 * Plays bounce animations for popups. Scaling in overshoots to 1.1 and settles at 1. Scaling out
 * grows to 1.1, shrinks to 0 and then deactivates the object. The public Start methods toggle the
 * backdrop at once and run the scaling as a coroutine on this singleton. Each phase adds a fresh
 * TweenScale and destroys it once its duration has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct Point
{
	/// <summary>
	/// Chaining to this() zero-initialises the auto-property backing fields, which C# requires in a
	/// struct constructor before the property setters can run.
	/// </summary>
	public Point(float x, float y) : this()
	{
		X = x;
		Y = y;
	}

	public float X { get; set; }

	public float Y { get; set; }
}

public struct Index
{
	public Index(int indexX, int indexY) : this()
	{
		this.indexX = indexX;
		this.indexY = indexY;
	}

	public int indexX { get; set; }

	public int indexY { get; set; }
}

public class PopupManager : Singleton<PopupManager> {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PopupScaleInStart(GameObject bg, GameObject obj)
	{
		bg.SetActive (true);
		StartCoroutine (PopupScaleIn (obj));

	}
	IEnumerator PopupScaleIn(GameObject obj)
	{
		obj.SetActive (true);
		yield return new WaitForSeconds (0.01f);

		obj.AddComponent<TweenScale> ();
		TweenScale tween = obj.GetComponent<TweenScale> ();
		tween.from = obj.transform.localScale;
		tween.to = new Vector2(1.1f, 1.1f );
		tween.duration =  0.20f;
		tween.enabled = true;
		yield return new WaitForSeconds (0.20f);
		// Removing each tween before the next phase makes GetComponent return the newly added one
		// rather than this finished one.
		Destroy (tween);


		yield return new WaitForSeconds (0.001f);

		obj.AddComponent<TweenScale> ();
	    tween = obj.GetComponent<TweenScale> ();
		tween.from = obj.transform.localScale;
		tween.to = new Vector2(1f, 1f );
		tween.duration =  0.08f;
		tween.enabled = true;
		yield return new WaitForSeconds (0.08f);
		Destroy (tween);

	}		
	public void PopupScaleOutStart(GameObject bg, GameObject obj)
	{
		bg.SetActive (false);
		StartCoroutine (PopupScaleOut (obj));

	}
	IEnumerator PopupScaleOut(GameObject obj)
	{
		yield return new WaitForSeconds (0.10f);


		obj.AddComponent<TweenScale> ();
		TweenScale tween = obj.GetComponent<TweenScale> ();
		tween.from = obj.transform.localScale;
		tween.to = new Vector2(1.1f, 1.1f );
		tween.duration =  0.12f;
		tween.enabled = true;
		yield return new WaitForSeconds (0.12f);
		Destroy (tween);


		yield return new WaitForSeconds (0.01f);

		obj.AddComponent<TweenScale> ();
		tween = obj.GetComponent<TweenScale> ();
		tween.from = obj.transform.localScale;
		tween.to = new Vector2(0f, 0f );
		tween.duration =  0.35f;
		tween.enabled = true;
		yield return new WaitForSeconds (0.35f);
		Destroy (tween);
		// The object stays at scale 0 while inactive, so the next PopupScaleIn tweens it up from
		// 0.
		obj.SetActive (false);

	}		
}
