/*
 * Moves a worker sprite back and forth between two fixed local positions on a timer, flipping it
 * to face each way, for as long as the object stays active. OnEnable chooses one of three loops:
 * the front loop when isFront is set, otherwise a back loop chosen by isBack1. Each loop starts a
 * fresh copy of itself after its second step. Unity stops these coroutines when the object is
 * deactivated, so every enable begins a new loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MaintainWorkerAnimationHouse7 : MonoBehaviour
{
	public bool isFront, isBack1;
	public GameObject parent;
	/// <summary>
	/// Filled in Start, which runs after the first OnEnable but about six seconds before the front
	/// loop first reads them.
	/// </summary>
	SpriteRenderer spParent,sp;

	// Use this for initialization
	void Start ()
	{
		spParent=parent.GetComponent<SpriteRenderer> ();
		sp = gameObject.GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update ()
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

	public void WorkerFrontAnimation ()
	{
		StartCoroutine (ChangePosition1 ());
	}

	IEnumerator ChangePosition1 ()
	{
		Debug.Log ("ChangePosition1");
		yield return new WaitForSeconds (3);
		transform.GetComponent<SpriteRenderer> ().flipX = true;
		transform.localPosition = new Vector3 (-1.11f, 0.196f, 0);

		yield return new WaitForSeconds (3);
		// Draws the worker one order behind the parent, e.g. parent 5 gives 4, and nothing here
		// ever raises it again.
		sp.sortingOrder=spParent.sortingOrder-1;
		transform.GetComponent<SpriteRenderer> ().flipX =false;
		transform.localPosition = new Vector3 (0.263f, .16f, 0);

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

	IEnumerator ChangePosition2 ()
	{
		
		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector3 (-.89f, -.076f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (-.58f, -.024f, 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		StartCoroutine (ChangePosition2 ());
	}

	IEnumerator ChangePosition3 ()
	{
		yield return new WaitForSeconds (2.5f);
		transform.localPosition = new Vector3 (-.256f,0 , 0);
		transform.GetComponent<SpriteRenderer> ().flipX = true;

		yield return new WaitForSeconds (1.5f);
		transform.localPosition = new Vector3 (.043f,-.094f , 0);
		transform.GetComponent<SpriteRenderer> ().flipX = false;

		StartCoroutine (ChangePosition3 ());  

	}
}
