/*
 * Runs a timed, endless walk for a worker sprite. On each enable it picks the front loop when
 * isFront is set, or else a back loop chosen by isBack1. Each loop moves the sprite to two fixed
 * local positions and sets flipX to face the move. It then starts a new copy of its coroutine, so
 * it repeats until Unity stops it when the object is deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MaintainWorkerAnimationHouse9 : MonoBehaviour
{
	public bool isFront,isBack1;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable ()
	{
		Debug.Log ("StartWorkerMaintenance");

		if (isFront) {
			WorkerFrontAnimation ();
		} else {
			WorkerBackAnimation ();
		}
	}
	void Update ()
	{
		
	}

	public void WorkerFrontAnimation ()
	{
		StartCoroutine (ChangePosition1 ());
	}

	IEnumerator ChangePosition1 ()
	{
		Debug.Log ("ChangePosition1");
		// One front cycle takes 3 + 2 = 5 seconds.
		yield return new WaitForSeconds (3);
		transform.GetComponent<SpriteRenderer> ().flipX = true;
		transform.localPosition = new Vector3 (-1.12f, 0.08f, 0);

		yield return new WaitForSeconds (2);
		transform.GetComponent<SpriteRenderer> ().flipX =false;
		transform.localPosition = new Vector3 (0.258f, 0.129f, 0);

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
	/// Both steps set flipX to true, so the worker shifts position but keeps facing the same way.
	/// One cycle takes 4.5 seconds.
	/// </summary>
	IEnumerator ChangePosition2 ()
	{
		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector3 (-.778f, -.222f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (-.966f, -.12f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		StartCoroutine (ChangePosition2 ());
	}

	IEnumerator ChangePosition3 ()
	{
		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (-0.043f,-.062f , 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		yield return new WaitForSeconds (1.5f);
		transform.localPosition = new Vector3 (-.369f,-.24f , 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		StartCoroutine (ChangePosition3 ());  

	}
}
