/*
 * Loops a worker sprite between two local positions on a timer. The front loop never flips the
 * sprite, and the back loop flips it to face each move. The loop is started from Start rather than
 * OnEnable, so it runs only once per object and does not restart after the object is deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class WorkerAnimation1x1 : MonoBehaviour
{
	public Building building;

	public bool isFront;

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
		transform.localPosition = new Vector3 (-.2f, .21f, 0);

		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector3 (-.42f, .05f, 0);

		// Restarting as a new coroutine repeats the 5-second cycle with no end.
		StartCoroutine (ChangePosition1 ());
	}

	public void WorkerBackAnimation ()
	{
		StartCoroutine (ChangePosition2 ());
	}

	IEnumerator ChangePosition2 ()
	{
		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector3 (-.07f, -.31f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (.28f, -.02f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		StartCoroutine (ChangePosition2 ());
	}
}
