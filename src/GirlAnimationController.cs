/*
 * Walks the attached sprite around a fixed loop of local positions, starting from Start. Animate
 * issues each linear iTween move and then waits exactly that move's duration, so the legs run one
 * after another. Between legs it mirrors the sprite with FlipImageX and picks one Animator bool
 * through SetAnimationFlag. Each 32-second pass ends by starting a fresh Animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GirlAnimationController : Singleton<GirlAnimationController> {

	public Animator objectAnimator;
	/// <summary>
	/// Animator bool names handled as one exclusive set, and SetAnimationFlag writes every entry on
	/// each call.
	/// </summary>
	public string[] AnimationFlags;
	void Start () {
		StartAnimation ();
	}

	/// <summary>
	/// Each call starts another independent loop on this object.
	/// </summary>
	public void StartAnimation()
	{
		StartCoroutine(Animate ());
	}
	IEnumerator Animate()
	{
		// On the first pass no flag has been set yet. On later passes, FrontAnimationFlag3 from
		// the end of the loop stays on through these first 11 seconds.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-1.48f, -0.85f, 0), "time", 7f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (7f);

		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.46f, -1.39f, 0), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("FrontAnimationFlag");

		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.193f, -1.124f, 0), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);

		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-1.147f, -0.554f, 0), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("BackAnimationFlag");
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("BackAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.665f, -0.216f, 0), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("FrontAnimationFlag2");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.314f, -0.855f, 0), "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("FrontAnimationFlag");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (1.069f, -0.345f, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);

		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.266f, 0.152f, 0), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("BackAnimationFlag");
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("FrontAnimationFlag3");

		// FlipImageX runs four times per pass, an even count, so every pass starts facing the same
		// way. The new coroutine runs up to its first yield at once, so the next move starts
		// without a gap.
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
	/// With flags {FrontAnimationFlag, BackAnimationFlag} and key BackAnimationFlag, Front is set
	/// false and Back true. A key not in the array turns every flag off.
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
