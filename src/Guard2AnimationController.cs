/*
 * Drives the second guard's endless patrol from Start. Animate chains linear iTween moves to fixed
 * local positions, and each wait equals the move's time, so a leg starts only when the last one
 * ends. Between legs it toggles the sprite's flipX and selects one Animator bool through
 * SetAnimationFlag. For one out-and-back leg it lowers objectRenderer's sorting order and restores
 * it afterwards. It then restarts itself, giving a pass of about 64 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// this is the animator for the second guard
public class Guard2AnimationController : Singleton<Guard2AnimationController> {

	public Animator objectAnimator;
	public string[] AnimationFlags;
	/// <summary>
	/// Only sortingOrder is changed on this renderer; FlipImageX looks up the SpriteRenderer
	/// separately with GetComponent on each call.
	/// </summary>
	public SpriteRenderer objectRenderer;
	void Start () {
		StartAnimation ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void StartAnimation()
	{
		StartCoroutine(Animate ());
	}

	IEnumerator Animate()
	{
		// Because of this short wait, the first flag change happens after the coroutine's first
		// yield rather than at the moment it is started.
		yield return new WaitForSeconds (0.001f);

		SetAnimationFlag ("FrontAnimationFlag");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);

		SetAnimationFlag ("FrontAnimationFlag");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-1.72f, -2.13f, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);

		SetAnimationFlag ("BackAnimationFlag");
		yield return new WaitForSeconds (2f);

		SetAnimationFlag ("BackAnimationFlag2");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);
		FlipImageX (gameObject);
		// A lower sortingOrder draws this renderer beneath renderers with a higher order in the
		// same sorting layer, for the 8-second trip to (0.15, 1.18).
		objectRenderer.sortingOrder = 14953;
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.15f, 1.18f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-3.4f, -1.2f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);
		// Restored only after the return leg, so the lower order covers both the outbound and the
		// inbound 8 seconds.
		objectRenderer.sortingOrder = 14957;

		SetAnimationFlag ("FrontAnimationFlag3");
		yield return new WaitForSeconds (4f);

		SetAnimationFlag ("FrontAnimationFlag4");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);

		SetAnimationFlag ("FrontAnimationFlag");
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (3.2f, -0.54f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);

		SetAnimationFlag ("FrontAnimationFlag2");
		FlipImageX (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.83f, -2.7f, 0), "time", 8f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (8f);

		SetAnimationFlag ("FrontAnimationFlag3");
		yield return new WaitForSeconds (2f);
		SetAnimationFlag ("BackAnimationFlag2");

		// Six flips per pass keep the facing the same at each restart. The last move ends at
		// (-0.83, -2.7), and the next pass heads from there to (-3.4, -1.2).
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
	/// Sets only the bool named by key to true and every other listed bool to false; an unknown key
	/// leaves them all false.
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
