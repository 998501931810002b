/*
 * Sends a worker sprite on an endless two-step walk that starts once, from Start. isFront selects
 * the front loop; otherwise isBack1 picks one of two back loops. Each step waits, moves the sprite
 * to a fixed local position and sets flipX, then the coroutine starts a fresh copy of itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class WorkerAnimation2x2 : MonoBehaviour
{
	public bool isFront, isBack1;

	// Use this for initialization
	void Start ()
	{
		if (isFront) {
			WorkerFrontAnimation ();
		} else {
			WorkerBackAnimation ();
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void WorkerFrontAnimation ()
	{
		StartCoroutine (ChangePosition1 ());
	}

	IEnumerator ChangePosition1 ()
	{
		yield return new WaitForSeconds (3);
		transform.GetComponent<SpriteRenderer> ().flipX = true;
		transform.localPosition = new Vector3 (-.44f, .195f, 0);

		yield return new WaitForSeconds (2);
		transform.GetComponent<SpriteRenderer> ().flipX =false;
		transform.localPosition = new Vector3 (.3f, .29f, 0);

		StartCoroutine (ChangePosition1 ());
	}

	public void WorkerBackAnimation ()
	{
		if (isBack1) {
			StartCoroutine (ChangePosition2 ());
		} else {
			StartCoroutine (ChangePosition3 ());
		}
	}

	/// <summary>
	/// This cycle lasts 4.5 seconds, facing flipped on the way out and unflipped on the way back.
	/// </summary>
	IEnumerator ChangePosition2 ()
	{
		
		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector3 (.086f, -0.007f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;
		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (.65f, -.006f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		StartCoroutine (ChangePosition2 ());
	}

	/// <summary>
	/// This cycle lasts 4 seconds, and the facing flips the opposite way to the first back loop.
	/// </summary>
	IEnumerator ChangePosition3 ()
	{
		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (-.21f,-.094f , 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		yield return new WaitForSeconds (1.5f);
		transform.localPosition = new Vector3 (-.22f,.169f,0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		StartCoroutine (ChangePosition3 ());  

	}
}
