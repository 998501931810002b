/*
 * Moves the first guard along a fixed, endlessly repeating route, starting from Start. Animate
 * issues each linear iTween move to a local position and then waits that move's duration before
 * the next step. Between steps it mirrors the sprite with FlipImageX and uses SetAnimationFlag to
 * make one Animator bool true and the rest false. Around the trip to (0.15, 1.18), it also lowers
 * objectRenderer's sorting order and then restores it. Each 64-second pass ends by starting a new
 * Animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** This class handles the animation of the guard 1.
 * it move the character forward and backward with an endless loop
 */ 
public class GuardAnimationController : Singleton<GuardAnimationController> {

	public Animator objectAnimator;
	public string[] AnimationFlags;
	/// <summary>
	/// Only its sortingOrder is changed: it drops to 14953 for the trip to (0.15, 1.18) and returns
	/// to 14957 once the guard is back at (-3.4, -1.2).
	/// </summary>
	public SpriteRenderer objectRenderer;

	void Start () {
		StartAnimation ();
	}

	//starts the animation coroutine
	public void StartAnimation()
	{
		// Calling this again while a loop runs starts a second loop on the same object.
		StartCoroutine(Animate ());
	}
	// this will loop character position and responding animation flags it also renderer object over or behind the background
	IEnumerator Animate()
	{
		// The first pass starts from the placed position with no flag set. Later passes start at
		// (-3.4, -1.2), with FrontAnimationFlag4 still on from the end of the loop.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);

		SetAnimationFlag ("FrontAnimationFlag");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-2.5f, -1.7f, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);

		// There is no move here, so the guard flips and changes flag in place during the 2-second
		// wait.
		FlipImageX (gameObject);
		SetAnimationFlag ("FrontAnimationFlag3");
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("FrontAnimationFlag4");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);

		SetAnimationFlag ("FrontAnimationFlag");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (3.2f, -0.54f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (1.575f, -1.41f, 0), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("FrontAnimationFlag3");
		FlipImageX (gameObject);
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("FrontAnimationFlag4");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("FrontAnimationFlag3");
		yield return new WaitForSeconds (2f);
		SetAnimationFlag ("BackAnimationFlag2");

		// BackAnimationFlag2 stays on for this whole 6-second leg.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);
		FlipImageX (gameObject);
		// A lower sortingOrder draws beneath renderers with a higher order in the same sorting
		// layer until the restore after the return leg.
		objectRenderer.sortingOrder = 14953;
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.15f, 1.18f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);
		objectRenderer.sortingOrder = 14957;

		SetAnimationFlag ("FrontAnimationFlag3");
		yield return new WaitForSeconds (2f);
		SetAnimationFlag ("FrontAnimationFlag4");
		FlipImageX (gameObject);

		// Ten flips per pass, an even count, so the facing repeats each loop. The new coroutine
		// runs to its first yield at once, so the next move starts without a gap.
		StartCoroutine (Animate ());
	}

	private void FlipImageX(GameObject image)
	{
		SpriteRenderer sr = image.GetComponent<SpriteRenderer> ();
		if (sr.flipX) {
			sr.flipX = false;
		} else {
			sr.flipX = true;
		}
	}

	/// <summary>
	/// Every listed flag is written on each call. Entries equal to key become true, all others
	/// false, so a missing key clears them all.
	/// </summary>
	private void SetAnimationFlag(string key)
	{
		for (int i = 0; i < AnimationFlags.Length; i++)
		{
			if (AnimationFlags [i] == key) {
				objectAnimator.SetBool (AnimationFlags [i], true);
			} else {
				objectAnimator.SetBool (AnimationFlags [i], false);
			}
		}
	}
}
